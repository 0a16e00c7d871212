/*
 * Backs the last wizard page, which is always valid and shows a localized summary naming the
 * chosen web server.
 */
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    public class ConfigFinishViewModel : WizardViewModelBase
    {
        public ConfigFinishViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {
           
        }

        public override string DisplayName
        {
            get { return Strings.WizardView_SubTitle_Finish; }
        }

        internal override bool IsValid()
        {
            return true;
        }

        public string FinishDesc
        {
            get
            {
                // Cassini mode shows "Cassini"; every other mode shows "IIS".
                return string.Format(Strings.WizardView_Finish_Desc, SysConfig.WebServerMode == WebServerMode.Cassini? "Cassini":"IIS");
            } 
        }
    }
}
