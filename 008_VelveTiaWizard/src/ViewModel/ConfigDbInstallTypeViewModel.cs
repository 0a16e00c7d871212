/*
 * Backs the wizard page where the user picks the database type and install mode and edits
 * connection settings held in the shared SysConfig. Changing the type or testing the connection
 * re-runs SysConfig.CheckDbConnect and passes the result to the write-only DbServerExist. That
 * setter sets DbExist, which in turn selects New or Update install mode. The page is valid only
 * while the last connection check succeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using VelveTia.Wizard.Command;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{
    public class ConfigDbInstallTypeViewModel : WizardViewModelBase
    {
        private ReadOnlyCollection<OptionViewModel<DataBaseType>> _availableDbTypes;
        private OptionViewModel<DataBaseType> _selectDbType;
        private bool _dbServerExist;
        private bool _dbExist;

        public ConfigDbInstallTypeViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {
            // Checks the connection at construction, so DbExist and the install mode match the
            // settings already in SysConfig.
            DbServerExist = SysConfig.CheckDbConnect();
        }

        public override string DisplayName
        {
            get { return Strings.WizardView_SubTitle_DbType; }
        }

        public ReadOnlyCollection<OptionViewModel<DataBaseType>> AvailableDbTypes
        {
            get
            {
                if (_availableDbTypes == null)
                {
                    CreateAvailableDbTypes();
                }
                return _availableDbTypes;
            }
        }

        public OptionViewModel<DataBaseType> SelectDbType
        {
            // When nothing is chosen, the first option (SQL Server, by list order) is reported but
            // not written to SysConfig.DataBaseType.
            get { return _selectDbType ?? AvailableDbTypes[0]; }
            set
            {
                // Options are compared by reference, so choosing the same option again skips the
                // connection check.
                if (_selectDbType == value) return;

                _selectDbType = value;
                // The type is stored before the check so that CheckDbConnect tests the newly
                // chosen type.
                SysConfig.DataBaseType = value.GetValue();
                DbServerExist = SysConfig.CheckDbConnect();

                OnPropertyChanged("SelectDbType");
            }
        }

        public bool CreateDb
        {
            get { return SysConfig.DataBaseInstallMode == DataBaseInstallMode.New; }
            set
            {
                // A false value is ignored: the mode changes only when a true arrives, as when a
                // radio button is selected, and the other option's true sets the mode.
                if (value) SysConfig.DataBaseInstallMode = DataBaseInstallMode.New;

                OnPropertyChanged("CreateDb");
            }
        }

        public bool UpdateDb
        {
            get { return SysConfig.DataBaseInstallMode == DataBaseInstallMode.Update; }
            set
            {
                if (value) SysConfig.DataBaseInstallMode = DataBaseInstallMode.Update;
                
                OnPropertyChanged("UpdateDb");
            }
        }

        /// <summary>
        /// No database selects New mode and an existing one selects Update, raising CreateDb and
        /// UpdateDb change events along the way.
        /// </summary>
        public bool DbExist
        {
            get { return _dbExist; }
            set
            {
                if (!value)
                {
                    CreateDb = true;
                    UpdateDb = false;
                }
                else
                {
                    CreateDb = false;
                    UpdateDb = true;
                }

                _dbExist = value;
                OnPropertyChanged("DbExist");
            }
        }

        public bool DbServerExist 
        {
            // This property has no getter. IsDbExist is only asked when the server was reachable,
            // so an unreachable server always means New mode.
            set
            {
                _dbServerExist = value;
                if (_dbServerExist && SysConfig.IsDbExist())
                {
                    DbExist = true;
                }
                else
                {
                    DbExist = false;
                }               
            }
        }

        public string ServerName
        {
            get { return SysConfig.DataBaseServerName; }
            set { SysConfig.DataBaseServerName = value; }
        }

        public string UserName
        {
            get { return SysConfig.DataBaseUserName; }
            set { SysConfig.DataBaseUserName = value; }
        }

        public string Password
        {
            get { return SysConfig.DataBasePassword; }
            set { SysConfig.DataBasePassword = value; }
        }

        public string Driver
        {
            get
            {
                // An empty driver is replaced by the MySQL ODBC default and written back. The
                // value is shown without braces, and the setter adds them again for the connection
                // string.
                if (String.IsNullOrEmpty(SysConfig.DataBaseDriver)) 
                {
                    SysConfig.DataBaseDriver = "{MySQL ODBC 5.1 Driver}";                    
                    return "MySQL ODBC 5.1 Driver";
                }
                return SysConfig.DataBaseDriver.Trim('{', '}');
            }
            set { SysConfig.DataBaseDriver = "{" + value + "}"; }
        }
        
        public int Port
        {
            get
            {
                // Port 0 counts as unset, and 3306 is stored and returned whatever database type
                // is selected.
                if (SysConfig.DataBasePort == 0)
                {
                    SysConfig.DataBasePort = 3306;
                    return 3306;                    
                }
                return SysConfig.DataBasePort;
            }
            set { SysConfig.DataBasePort = value; }
        }

        internal override bool IsValid()
        {
            // Reflects only the latest connection check, not whether the database itself exists.
            return _dbServerExist;    
        }

        private void CreateAvailableDbTypes()
        {
            // Never empty, so AvailableDbTypes[0] in SelectDbType always exists.
            var dbTypes = new List<OptionViewModel<DataBaseType>>
                              {
                                  new OptionViewModel<DataBaseType>(Strings.WizardView_DbType_MsSql, DataBaseType.SqlServer),
                                  new OptionViewModel<DataBaseType>(Strings.WizardView_DbType_MySql, DataBaseType.MySql)
                              };

            _availableDbTypes = new ReadOnlyCollection<OptionViewModel<DataBaseType>>(dbTypes);
        }

        public ICommand TestConnectionCommand
        {
            get
            {
                if (_testConnectionCommand == null)
                {
                    // The command is created on first use, and its can-execute check always allows
                    // it.
                    _testConnectionCommand = new RelayCommand(() => TestConnection(), () => CanTestConnection());
                }
                return _testConnectionCommand;
            }
        }

        private RelayCommand _testConnectionCommand;
        
        private void TestConnection()
        {
            // The setter on the right refreshes DbExist and the install mode, and the same result
            // is kept in _dbServerExist for IsValid.
            _dbServerExist = DbServerExist = SysConfig.CheckDbConnect();
            if (!_dbServerExist)
            {
                // After a failure the page stays invalid until a later check succeeds.
                MessageBox.Show(Strings.TestConnectionError);
                return;
            }
            MessageBox.Show(Strings.TestConnectionSuccess);
        }

        private bool CanTestConnection()
        {
            return true;
        }
    }
}
