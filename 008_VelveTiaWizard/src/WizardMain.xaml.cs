/*
 * Main wizard window. It creates the WizardViewModel as its DataContext and shuts the application
 * down when the model cancels or finishes. It titles itself from the product name plus a localized
 * suffix, and records a first-install date when none can be read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VelveTia.Wizard.ViewModel;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard
{
    /// <summary>
    /// Interaction logic for WizardMain.xaml
    /// </summary>
    public partial class WizardMain : Window
    {
        #region Fields

        readonly WizardViewModel _wizardViewModel;
        #endregion // Fields

        #region Constructor

        public WizardMain()
        {
            this.InitializeComponent();

            _wizardViewModel = new WizardViewModel();
            // Both events are wired before the DataContext is set, so no command from the bound UI
            // can fire before the window listens.
            _wizardViewModel.RequestClose += this.OnViewModelRequestClose;
            _wizardViewModel.ConfigFinish += this.OnViewModelConfigFinish;
            this.DataContext = _wizardViewModel;
            Utility utility = new Utility();
            this.Title = utility.ProductName + " " + Strings.Wizard_Title;

            try
            {
                string v = Utility.GetFirstInstallTime();
                // Empty means either no stored date or a failed read or decryption; in each case a
                // fresh date is written.
                if(string.IsNullOrEmpty(v))
                {
                    Utility.WriteFirstInstallTime();
                }
            }
            catch(Exception)
            {
                
            }
        
        }

        #endregion // Constructor

        #region Wizard ViewModel

        void OnViewModelRequestClose(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        void OnViewModelConfigFinish(object sender, EventArgs e)
        {
            // By now WizardViewModel has already called SysConfig.Save, so the message only
            // confirms the finish before exiting.
            MessageBox.Show(Strings.WizardView_Finish_Msg,"Success", MessageBoxButton.OK, MessageBoxImage.Information);
            Application.Current.Shutdown();
        }
        #endregion // Wizard ViewModel
    }
}
