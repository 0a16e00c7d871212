/*
 * Backs the content-path page. PrintContentPath reads and writes SysConfig directly, so edits
 * reach the shared configuration at once. IsValid returns true for any path, an empty one
 * included.
 */
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    /// <summary>
    /// Content-path page: the folder where print content is kept.
    /// </summary>
    public class ConfigContentPathViewModel : WizardViewModelBase
    {
        public ConfigContentPathViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {
        }

        public override string DisplayName
        {
            get { return Strings.WizardView_SubTitle_ContentPath; }
        }

        internal override bool IsValid()
        {
            return true;
        }

        public string PrintContentPath
        {
            get { return SysConfig.PrintContentPath; }
            set { SysConfig.PrintContentPath = value; }
        }
    }
}
