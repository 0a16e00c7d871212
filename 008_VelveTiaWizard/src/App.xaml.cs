/*
 * Sets the UI culture from the language code in the installation's INI file and makes it the
 * default WPF language. Then it requires administrator rights: an unelevated process relaunches
 * itself elevated and exits before the wizard window is ever set as the startup page.
 */
using System;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Markup;
using VelveTia.Wizard.Properties;

namespace VelveTia.Wizard
{
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Creating the first Utility runs its static constructor, which reads the registry and
            // INI file once; every instance shares that data.
            Utility utility = new Utility();
            
            string lang = utility.Language;
            
            // Codes are compared case-sensitively, and any other value, including the empty string
            // from a missing INI file or key, keeps the system culture.
            if (lang == "Chs")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            }
            else if (lang == "Cht")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-TW");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-TW");
            }
            else if (lang == "Eng")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            }

            // Changes the default Language of every element created later, so bindings format in
            // the chosen culture; it must run before any window exists, and WPF throws if this
            // type's metadata is overridden twice.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                                                               new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(
                                                                   System.Globalization.CultureInfo.CurrentCulture.
                                                                       IetfLanguageTag)));
            base.OnStartup(e);
            
            this.CheckAdministrator();
            
            this.StartupUri = new Uri("WizardMain.xaml", UriKind.RelativeOrAbsolute);
        }

        private void CheckAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool admin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (!admin)
            {
                var info =
                    new System.Diagnostics.ProcessStartInfo(
                        Assembly.GetExecutingAssembly().CodeBase);
                info.UseShellExecute = true;
                // The runas verb, which needs UseShellExecute, starts the new process elevated
                // through the UAC prompt.
                info.Verb = "runas";
                try
                {
                    System.Diagnostics.Process.Start(info);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // Runs whether the relaunch succeeded or threw, so only an elevated copy ever
                // shows the wizard.
                Environment.Exit(0);
            }
        }
    }

}
