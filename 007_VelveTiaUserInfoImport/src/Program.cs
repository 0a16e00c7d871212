using System;
using System.Globalization;
using System.Windows.Forms;

namespace VelveTia.UserInfoImport
{
    static class Program
    {
        /// <summary>
        /// UI language of the texts: 1028 Traditional Chinese, 2052 Simplified Chinese, anything else English.
        /// </summary>
        internal static int cultureCode = CultureInfo.CurrentUICulture.LCID;

        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmModeSel());
        }
    }
}
