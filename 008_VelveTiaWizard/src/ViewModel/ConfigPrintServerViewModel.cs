/*
 * Backs the print server page. Ports are shown as strings for text boxes and parsed back into
 * SysConfig integers, and each port falls back to its own default when the input is not a number.
 * IsCenter and IsServer show or hide sections based on the install mode string from Utility. The
 * page is always valid.
 */
using System.Windows;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    public class ConfigPrintServerViewModel : WizardViewModelBase
    {
        public ConfigPrintServerViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {           
        }

        public override string DisplayName
        {
            get { return Strings.WizardView_SubTitle_PrintServer; }
        }

        internal override bool IsValid()
        {
            return true;
        }

        public string CenterPort
        {
            get { return SysConfig.CenterPort.ToString(); }
            set
            {
                int port;
                // Text that does not parse stores 8300 rather than keeping the previous value, so
                // "abc" gives 8300.
                SysConfig.CenterPort = int.TryParse(value, out port) ? port : 8300;                
            }
        }

        public string CenterIP
        {
            get { return SysConfig.CenterIP; }
            set { SysConfig.CenterIP = value; }
        }

        public string UservicePort
        {
            get { return SysConfig.UServicePort.ToString(); }
            set
            {
                int port;
                // Text that does not parse stores 8082.
                SysConfig.UServicePort = int.TryParse(value, out port) ? port : 8082;
            }
        }

        public string LpdServerPort
        {
            get { return SysConfig.LpdServerPort.ToString(); }
            set
            {
                int port;
                // Text that does not parse stores 8081.
                SysConfig.LpdServerPort = int.TryParse(value, out port) ? port : 8081;
                
            }
        }

        public string HttpServerPort
        {
            get { return SysConfig.HttpServerPort.ToString(); }
            set
            {
                int port;
                // Text that does not parse stores 8100.
                SysConfig.HttpServerPort = int.TryParse(value, out port) ? port : 8100;                
            }
        }

        public Visibility IsCenter
        {
            get
            {
                var utility = new Utility();
                string installMode = utility.InstallMode;
                // A mode string containing "0" or "1" shows the center section, so "0" shows both
                // sections and "2" shows only the server section.
                if (installMode.Contains("0") || installMode.Contains("1"))
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }

        public Visibility IsServer
        {
            get
            {
                var utility = new Utility();
                string installMode = utility.InstallMode;
                // A mode string containing "0" or "2" shows the server section.
                if (installMode.Contains("0") || installMode.Contains("2"))
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }
    }
}
