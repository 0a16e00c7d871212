using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    /// <summary>
    /// Web-server page: Cassini or IIS, the IIS virtual directory and the Cassini port.
    /// </summary>
    public class ConfigWebServerViewModel : WizardViewModelBase
    {
        public ConfigWebServerViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {
            // Start from the install's settings, so Finish keeps its IIS choice and Cassini port.
            var utility = new Utility();
            if (utility.IISEnable == "Y") SysConfig.WebServerMode = WebServerMode.IIS;
            int port;
            if (int.TryParse(utility.Cassiniport, out port)) SysConfig.CassiniPort = port;
        }

        public override string DisplayName
        {
            get { return Strings.WizardView_SubTitle_WebServer; }
        }

        internal override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Only true is acted on; the two options form one radio group.
        /// </summary>
        public bool IsCassini
        {
            get { return SysConfig.WebServerMode == WebServerMode.Cassini; }
            set
            {
                if (value) SysConfig.WebServerMode = WebServerMode.Cassini;
                OnPropertyChanged("IsCassini");
            }
        }

        public bool IsIIS
        {
            get { return SysConfig.WebServerMode == WebServerMode.IIS; }
            set
            {
                if (value) SysConfig.WebServerMode = WebServerMode.IIS;
                OnPropertyChanged("IsIIS");
            }
        }

        public string IISVirtualDirectory
        {
            get { return SysConfig.IISVirtualDirectory; }
            set { SysConfig.IISVirtualDirectory = value; }
        }

        public string CassiniPort
        {
            get { return SysConfig.CassiniPort.ToString(); }
            set
            {
                int port;
                // Text that is not a number falls back to the default, as on the print-server page.
                SysConfig.CassiniPort = int.TryParse(value, out port) ? port : 8090;
            }
        }
    }
}
