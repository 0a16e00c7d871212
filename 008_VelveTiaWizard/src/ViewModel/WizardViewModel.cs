using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using VelveTia.Wizard.Command;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    /// <summary>
    /// Drives the page sequence of the setup wizard. Every page gets the same SysConfig, so values
    /// entered on any page go into the single Save at the end.
    /// </summary>
    public class WizardViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly SysConfig _sysConfig;

        private RelayCommand _cancelCommand;

        private WizardViewModelBase _currentPage;

        private RelayCommand _nextCommand;

        private ReadOnlyCollection<WizardViewModelBase> _pages;

        private RelayCommand _previousCommand;
        #endregion // Fields
        #region Constructor
        public WizardViewModel()
        {
            // Must exist before Pages is first read, because CreatePages passes this instance to
            // every page.
            _sysConfig = new SysConfig();

            // Reading Pages builds the list lazily. The first page is always the licence page.
            this.CurrentPage = this.Pages[0];
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Returns the wizard's 'current page' in the wizard. 
        /// </summary>
        public WizardViewModelBase CurrentPage
        {
            get { return _currentPage; }
            // Private, so only the navigation commands change the page. The flag is cleared on the
            // old page before it is set on the new one, so at most one page has IsCurrentPage
            // true.
            private set
            {
                if (value == _currentPage) return;

                if (_currentPage != null)
                {
                    _currentPage.IsCurrentPage = false;
                }

                _currentPage = value;

                if (_currentPage != null)
                {
                    _currentPage.IsCurrentPage = true;
                }

                OnPropertyChanged("CurrentPage");
                // IsOnLastPage is derived from CurrentPage, so it needs its own notification.
                // Without it, a binding on IsOnLastPage would keep its old value.
                OnPropertyChanged("IsOnLastPage");
            }
        }

        /// <summary>
        /// Returns a read-only list of wizard pages. 
        /// </summary>
        public ReadOnlyCollection<WizardViewModelBase> Pages
        {
            get
            {
                // Built once. The page set, including whether the content-path page is present,
                // stays fixed for the life of this view model.
                if (_pages == null)
                    this.CreatePages();
                return _pages;
            }
        }

        public SysConfig SysConfig
        {
            get { return _sysConfig; }
        }

        /// <summary>
        /// Returns true if the CurrentPage is the wizard's last page. 
        /// </summary> 
        public bool IsOnLastPage
        {
            // With all six pages this means index 5. Without the content-path page it means index
            // 4.
            get { return this.CurrentPageIndex == this.Pages.Count - 1; }
        }

        /// <summary>
        /// Returns the wizard's current page index, relative to the Pages list. 
        /// </summary>
        private int CurrentPageIndex
        {
            get
            {
                // Returning -1 keeps both IsOnLastPage and CanMoveToPreviousPage false before any
                // page is set.
                if (this.CurrentPage == null)
                    return -1;

                // Each page instance is added only once, so IndexOf gives a single position.
                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        #endregion // Properties

        #region Commands

        #region CancelCommand

        /// <summary>
        /// Returns the command that, when invoked, causes the wizard to be cancelled.
        /// </summary> 
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(CancelWizard);

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Cancelling only raises RequestClose. Nothing is saved.
        /// </summary>
        void CancelWizard()
        {
            this.OnRequestClose();
        }
        #endregion // CancelCommand
        #region OnRequestClose [event]
        /// <summary>
        /// Raised when the wizard should be closed.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        void OnRequestClose()
        {
            var handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion // OnRequestClose [event]

        #region NextCommand 

        /// <summary>
        ///  Returns the command that, when invoked, attempts to move the wizard to the next page in the workflow. 
        /// </summary> 
        public ICommand NextCommand
        {
            get
            {
                // The can-execute check calls IsValid on the current page. The Next button is
                // enabled only once that page's input passes.
                return this._nextCommand = this._nextCommand ?? new RelayCommand(
                    () => MoveToNextPage(), () => this.CanMoveToNextPage
                );
            }
        }

        /// <summary>
        /// Returns true if the wizard can move to the next page. 
        /// </summary> 
        bool CanMoveToNextPage
        {
            get { return this.CurrentPage != null && this.CurrentPage.IsValid(); }
        }


        void MoveToNextPage()
        {
            // Checked again because Execute can be invoked without asking CanExecute first.
            if (this.CanMoveToNextPage)
            {

                // On any page but the last, Next moves forward. On the last page it saves instead.
                if (this.CurrentPageIndex < this.Pages.Count - 1)
                {
                    this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
                }
                else
                {
                    // Save runs before the finish event because that event's handler shuts the
                    // application down. If Save throws, ConfigFinish is not raised.
                    this.SysConfig.Save();
                    this.OnConfigFinish();
                }
            }
        }
        #endregion // NextCommand

        #region PreviousCommand 

        ///
        /// Returns the command that, when invoked, attempts to move the wizard to the previous page in the workflow. 
        /// 
        public ICommand PreviousCommand
        {
            get
            {
                if (_previousCommand == null)
                    _previousCommand = new RelayCommand(() => this.MoveToPreviousPage(), () => this.CanMoveToPreviousPage);

                return (ICommand)_previousCommand;
            }
        }

        ///
        /// Returns true if the wizard can move to the previous page. 
        /// 
        bool CanMoveToPreviousPage
        {
            // False on the first page (index 0) and when no page is set (-1).
            get { return 0 < this.CurrentPageIndex; }
        }


        ///
        /// Moves the wizard to the previous page, as long as there is a previous page. 
        /// 
        void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];
        }
        #endregion // PreviousCommand

        #endregion // Commands


        #region INotifyPropertyChanged
        /// 
        /// Raised when a property on this object has a new value. 
        /// 
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // INotifyPropertyChanged


        #region Private Helpers

        /// <summary>
        /// The order of pages added here is the order the user walks through. The finish page must
        /// stay last, since reaching the last index is what triggers Save.
        /// </summary>
        private void CreatePages()
        {
            ConfigLisenseViewModel lisense = new ConfigLisenseViewModel(this.SysConfig);
            ConfigDbInstallTypeViewModel dbInstallType = new ConfigDbInstallTypeViewModel(this.SysConfig);
            ConfigFinishViewModel ConfigsFinish = new ConfigFinishViewModel(this.SysConfig);
            ConfigWebServerViewModel webServer = new ConfigWebServerViewModel(this.SysConfig);
            ConfigPrintServerViewModel printServer = new ConfigPrintServerViewModel(this.SysConfig);
            ConfigContentPathViewModel contentPath = new ConfigContentPathViewModel(this.SysConfig);

            List<WizardViewModelBase> pages = new List<WizardViewModelBase>();
            pages.Add(lisense);
            pages.Add(dbInstallType);
            pages.Add(webServer);
            pages.Add(printServer);
            Utility utility = new Utility();
            String installMode = utility.InstallMode;
            // This is a substring test on the install mode read from the INI file: any mode
            // containing the character 0 or 2 adds the page. A missing key gives an empty string,
            // which leaves the page out.
            if (installMode.Contains("0") || installMode.Contains("2"))
            {
                pages.Add(contentPath);
            }
            pages.Add(ConfigsFinish);

            _pages = new ReadOnlyCollection<WizardViewModelBase>(pages);
        }

        void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));

        }
        #endregion //
        #region Completing Event [event]
        /// <summary>
        /// Config Completing
        /// </summary>
        public event EventHandler ConfigFinish;

        void OnConfigFinish()
        {
            var handler = this.ConfigFinish;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion
    }
}
