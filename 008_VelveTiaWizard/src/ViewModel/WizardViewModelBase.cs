/*
 * Base class for wizard page models. It keeps the SysConfig passed in at construction, so pages
 * built with the same object see each other's settings. It also declares each page's title and
 * validity, tracks whether the page is current, and raises PropertyChanged for derived pages.
 */
using System;
using System.ComponentModel;

namespace VelveTia.Wizard.ViewModel
{
    public abstract class WizardViewModelBase : INotifyPropertyChanged
    {
        private readonly SysConfig _sysConfig;
        private bool _isCurrentPage;

        public abstract String DisplayName { get; }
              
        internal abstract bool IsValid();

        protected WizardViewModelBase(SysConfig sysConfig)
        {            
            _sysConfig = sysConfig;
        }

        public SysConfig SysConfig { get { return _sysConfig; } }

        public bool IsCurrentPage 
        {
            get { return _isCurrentPage; }
            set
            {
                // Setting the same value raises no event.
                if (value == _isCurrentPage) return;

                _isCurrentPage = value;
                OnPropertyChanged("IsCurrentPage");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The handler is copied first so that a subscriber leaving between the null check and
            // the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
