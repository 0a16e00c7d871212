/*
 * Pairs a changeable display label with a fixed value of any type. Changing the label raises
 * PropertyChanged so bound controls refresh. The value is set once in the constructor and read
 * back only through the internal GetValue.
 */
using System.ComponentModel;

namespace VelveTia.Wizard.ViewModel
{
    public class OptionViewModel<TValue> : INotifyPropertyChanged
    {
        private string _displayName;

        private readonly TValue _value;

        public OptionViewModel(string displayName, TValue value)
        {
            _displayName = displayName;
            _value = value;
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // An equal string raises no notification, so repeated assignments do not refresh
                // bindings.
                if (value == _displayName)
                    return;

                _displayName = value;
                this.OnPropertyChanged("DisplayName");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps a subscriber that leaves between the null check and
            // the call from causing a null reference.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Value

        internal TValue GetValue()
        {
            return _value;
        }

        #endregion
    }
}
