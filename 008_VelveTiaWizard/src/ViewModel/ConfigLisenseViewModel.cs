/*
 * Backs the license page, where the user chooses trial, a typed registration code, or a code read
 * from a hardware device (RegDog). The choice is stored in SysConfig.LisenseMode. Codes are
 * checked by CheckRegCode through Utility, which sets the LicenseTo message and the private
 * _lisenseOK flag. IsValid accepts trial mode outright and otherwise requires that flag.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard.ViewModel
{    
    public class ConfigLisenseViewModel : WizardViewModelBase
    {
        private bool _lisenseOK;

        public ConfigLisenseViewModel(SysConfig sysConfig)
            : base(sysConfig)
        {
        }

        public override string DisplayName 
        {
            get { return Strings.WizardView_SubTitle_Lisense; }
        }
      
        public bool IsTrail
        {
            get { return SysConfig.LisenseMode == LisenseMode.Trial; }
            set
            {
                if (value)
                {
                    SysConfig.LisenseMode = LisenseMode.Trial;
                    // Raises only LicenseTo, not IsTrail itself.
                    LicenseTo = "";
                    OnPropertyChanged("LicenseTo");
                }
            }
        }      

        public bool IsRegCode
        {
            get { return SysConfig.LisenseMode == LisenseMode.RegCode; }
            set
            {
                if (value)
                {
                    SysConfig.LisenseMode = LisenseMode.RegCode;
                    // IsRegCode is already true here, so the RegCode setter checks the empty code,
                    // which clears LicenseTo and the flag.
                    RegCode = String.Empty;
                    OnPropertyChanged("RegCode");
                }
                 
                 OnPropertyChanged("IsRegCode");
            }
        }

        public bool IsRegDog
        {
            get { return SysConfig.LisenseMode == LisenseMode.RegDog; }
            set
            {
                if(value)
                {
                    SysConfig.LisenseMode = LisenseMode.RegDog;
                    // Utility.GetRegCode fills a buffer of 500 characters. Any exception leaves it
                    // empty, which CheckRegCode treats as no license.
                    var regCode = new StringBuilder(500);
                    try
                    {
                        Utility.GetRegCode(ref regCode);
                    }
                    catch
                    {
                    }
                    // The RegCode setter skips the check outside RegCode mode, so the check is
                    // called directly next.
                    RegCode = regCode.ToString();
                    CheckRegCode(regCode.ToString());
                }
            }
        }

        public Visibility ShowRegDog
        {
            get
            {
                var utility = new Utility();
                // The device option is hidden when the product name is "PrintUsagePro".
                if (utility.ProductName == "PrintUsagePro")
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }       

        public string RegCode
        {
            get { return SysConfig.RegCode; }
            set
            {
                SysConfig.RegCode = value;
                // In RegDog mode the IsRegDog setter runs the check instead.
                if(IsRegCode)
                    CheckRegCode(value);
            }
        }

        public string LicenseTo
        {
            get;
            set;
        }

        public string MachineCode
        {
            get
            {
                var machineCode = Utility.GenMachineCode();
                return machineCode ?? "";
            }
            // Any written value is discarded, and the machine code is generated again on every
            // read.
            set { }
        }

        internal override bool IsValid()
        {
            // A set flag counts only in the two registration modes.
            return IsTrail || ((IsRegCode || IsRegDog) && _lisenseOK);
        }

        /// <summary>
        /// An empty code fails at once, and a code Utility cannot decode gives "License Error.". A
        /// code carrying a machine code must pass CheckMachineCode and have an end date that parses
        /// and is not before today; a code without one skips both checks. On success the company
        /// name is stored in SysConfig.
        /// </summary>
        private void CheckRegCode(String regCode)
        {
            if (String.IsNullOrEmpty(regCode))
            {
                LicenseTo = "";
                _lisenseOK = false;
                OnPropertyChanged("LicenseTo");
                return;
            }

            String companyName, endDate, machineCode;

            if (Utility.CheckRegCode(regCode, out companyName, out endDate, out machineCode))
            {
                if (!String.IsNullOrEmpty(machineCode))
                {
                    var isValid = Utility.CheckMachineCode(machineCode);
                    // A result of "1" rejects the license.
                    if (isValid == "1")
                    {
                        LicenseTo = String.Format("Invalid license. Invalid machine code: {0}", machineCode);
                        _lisenseOK = false;
                        OnPropertyChanged("LicenseTo");
                        return;
                    }

                    DateTime dt;
                    if (DateTime.TryParse(endDate, out dt))
                    {
                        // Dates are compared by day, so a code ending today is still accepted.
                        if (dt < System.DateTime.Now.Date)
                        {
                            LicenseTo = String.Format("Lisense Expried Date:{0}.", endDate);
                            _lisenseOK = false;
                            OnPropertyChanged("LicenseTo");
                            return;
                        }
                    }
                    else
                    {
                        LicenseTo = String.Format("Invalid Expried Date:{0}.",endDate);
                        _lisenseOK = false;
                        OnPropertyChanged("LicenseTo");
                        return;
                    }                    
                }

                LicenseTo = String.Format("License To:{0}", companyName);
                SysConfig.CompanyName = companyName;
                _lisenseOK = true;
            }
            else
            {
                LicenseTo = "License Error.";
                _lisenseOK = false;
            }
            OnPropertyChanged("LicenseTo");
        }
    }
}
