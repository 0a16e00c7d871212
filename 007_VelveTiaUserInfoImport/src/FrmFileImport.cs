namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// The wizard's file step (CSV/TXT/XLS): FrmImportUserWizard opened on its file page.
    /// </summary>
    public class FrmFileImport : FrmImportUserWizard
    {
        public FrmFileImport()
        {
            Load += (sender, e) => ShowFilePage();
        }
    }
}
