/*
 * Loads installation settings once, in the static constructor. It finds the install folder in
 * HKLM, choosing the 32-bit or Wow6432Node view by process bitness, and then reads
 * bin\SysConfig.ini through the kernel32 profile functions. Instance properties only expose these
 * shared static values. Separate static helpers late-bind a COM object by ProgID to encrypt or
 * decrypt the first-install date kept under the printers key, decode registration codes, and
 * produce or check machine codes. Those helpers absorb their exceptions and return empty, null or
 * false instead.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows;
using VelveTia.Wizard.Resources;

namespace VelveTia.Wizard
{
    public class Utility
    {
        /// <summary>
        /// Every field is static readonly and assigned once in the static constructor; an
        /// unreadable setting becomes an empty string, not null.
        /// </summary>
        private static readonly string _installPath;

        private static readonly string _installMode;

        private static readonly string _productName;

        private static readonly string _version;

        private static readonly string _language;

        private static readonly string _dbName;

        private static readonly string _contentPath;

        private static readonly string _buildDate;

        private static readonly string _iisEnable;

        private static readonly string _iisVirtualPath;

        private static readonly string _cassiniPort;

        #region DllImports

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
                                                             string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
                                                          string def, StringBuilder retVal,
                                                          int size, string filePath);

        [DllImport("DogDll.dll", CallingConvention = CallingConvention.StdCall,
             CharSet = CharSet.Ansi)]
        public static extern int GetRegCode(ref StringBuilder regCode);

        #endregion

        #region   Protperty

        /// <summary>
        /// Although these are instance properties, they return static data, so every Utility
        /// instance reports the same values for the life of the process.
        /// </summary>
        public string InstallPath
        {
            get { return _installPath; }
        }

        public string InstallMode
        {
            get { return _installMode; }
        }

        public string BuildDate
        {
            get { return _buildDate; }
        }

        public string ProductName
        {
            get { return _productName; }
        }

        public string Version
        {
            get { return _version; }
        }

        public string Language
        {
            get { return _language; }
        }

        public string DbName
        {
            get { return _dbName; }
        }

        public string ContentPath
        {
            get { return _contentPath; }
        }

        public string IISEnable
        {
            get { return _iisEnable; }
        }

        public string IISVirtualPath
        {
            get { return _iisVirtualPath; }
        }

        public string Cassiniport
        {
            get { return _cassiniPort; }
        }

        #endregion

        #region Local Method

        /// <summary>
        /// The install path must be assigned first, because each INI getter builds its path from
        /// _installPath. When the path is empty, that path becomes the root-relative
        /// "\bin\SysConfig.ini" on the current drive, and the reads usually come back empty.
        /// </summary>
        static Utility()
        {
            _installPath = GetInstallPath();
            _installMode = GetInstallMode();
            _buildDate = GetBuildDate();
            _productName = GetProductName();
            _version = GetVersion();
            _language = GetLanguage();
            _contentPath = GetContentPath();
            // The database name equals the product name except for one product, which maps to a
            // shorter name; an empty product name gives an empty database name.
            _dbName = _productName == "PrintUsagePro" ? "PrintUsage" : _productName;
            _iisEnable = GetIISEnable();
            _iisVirtualPath = GetIISVirtualPath();
            _cassiniPort = GetCassiniPort();
        }

        /// <summary>
        /// 获取产品安装路径
        /// </summary>
        /// <returns></returns>
        private static string GetInstallPath()
        {
            RegistryKey regKey;
            // A 4-byte pointer means a 32-bit process, which the registry redirects on its own. A
            // 64-bit process must name Wow6432Node explicitly to see what a 32-bit installer
            // wrote. In both cases the second key is tried only when the first is missing.
            if (IntPtr.Size == 4)
            {
                regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintQuatelin", false);
            }
            else
            {
                regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintQuatelin", false);
            }
            if (regKey != null)
            {
                // A key without an InstallPath value yields the empty default rather than null.
                return regKey.GetValue("InstallPath", string.Empty).ToString();
            }
            return string.Empty;
        }

        private static string GetBuildDate()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "Sys", "BuildDate");
        }

        private static string GetInstallMode()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "Sys", "InstallMode");
        }


        /// <summary>
        /// Returns the decrypted first-install date stored as SpoolData under the printers key. A
        /// missing key or value, an unregistered ProgID or a failed decryption all end in the catch
        /// and give an empty string, which the caller treats as not yet recorded.
        /// </summary>
        public static string GetFirstInstallTime()
        {
            try
            {
                RegistryKey regKey =
                    Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers", false);
                string insTimeStr = regKey.GetValue("SpoolData").ToString();

                // Passing true makes an unregistered ProgID throw instead of returning null, so
                // the catch below handles it.
                Type getDataClass = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object getDataClassInstance = Activator.CreateInstance(getDataClass);
                // InvokeMember with GetProperty and one argument calls the COM member through late
                // binding; Convert.ToString turns a null result into an empty string.
                string insTime = Convert.ToString(getDataClass.InvokeMember("Decrypt", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { insTimeStr }));
                return insTime;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static void WriteFirstInstallTime()
        {
            try
            {
                string currInstallTime = DateTime.Now.ToString("yyyy-MM-dd");
                // CreateSubKey opens or creates the key for writing under HKLM, which needs the
                // elevated rights that App.OnStartup enforces.
                RegistryKey regKey =
                    Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\");

                Type getDataClass = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object getDataClassInstance = Activator.CreateInstance(getDataClass);
                string pwd = Convert.ToString(getDataClass.InvokeMember("Encrypt", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { currInstallTime }));
                // Any failure is silently dropped, so nothing is written and the next launch tries
                // again.
                regKey.SetValue("SpoolData", pwd);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 过滤Hasp得到的注册信息为正式版注册信息
        /// </summary>
        /// <param name="regCode"></param>
        /// <param name="companyName"></param>
        /// <param name="expDate"></param>
        /// <param name="machineCode"></param>
        /// <returns></returns>
        public static bool CheckRegCode(string regCode, out string companyName, out string expDate, out string machineCode)
        {
            // The COM object decrypts the embedded key and takes it as PublicKey. It then takes
            // the registration code and reads the company, expiry and machine fields by the letter
            // keys C, E and M. All three out values are set on both the success and the exception
            // path.
            try
            {
                // The literal is only passed to Decrypt; its decrypted result becomes the public
                // key.
                string regCodeKey = "TP5nWU1RjsAU27h4lt+vzHR8AMLJnk/1GXUwyBh6p6Uftp3tnMSVlJ+mYyNRCr8rOyzFUJUQKpqMpBPuyLEgxd+Icmz1wygFHqLDBNwICHAJiW2wB/Egc3c=";
                Type getDataClass = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object getDataClassInstance = Activator.CreateInstance(getDataClass);
                string pwd = Convert.ToString(getDataClass.InvokeMember("Decrypt", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { regCodeKey }));
                getDataClass.InvokeMember("PublicKey", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.SetProperty, null, getDataClassInstance, new object[] { pwd });
                getDataClass.InvokeMember("RegCode", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.SetProperty, null, getDataClassInstance, new object[] { regCode });
                companyName = Convert.ToString(getDataClass.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { "C" }));
                expDate = Convert.ToString(getDataClass.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { "E" }));
                machineCode = Convert.ToString(getDataClass.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { "M" }));
                // Success depends on the company field alone. The literal text NULL means
                // rejection, and the expiry date and machine code are returned but not checked
                // here.
                if (companyName != "NULL")
                {
                    return true;
                }
                return false;
            }
            catch
            {
                expDate = companyName = machineCode = string.Empty;
                return false;
            }
        }

        public static string CheckMachineCode(string machineCode)
        {
            try
            {
                // The COM result is returned as text; null means the COM call itself failed.
                Type getDataClass = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object getDataClassInstance = Activator.CreateInstance(getDataClass);

                string result = Convert.ToString(getDataClass.InvokeMember("CheckMachineCode", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, new object[] { machineCode }));

                return result;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取站点机器码
        /// </summary>
        /// <returns></returns>
        public static string GenMachineCode()
        {
            try
            {
                Type getDataClass = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object getDataClassInstance = Activator.CreateInstance(getDataClass);
                // MachineCode is read as a property with no arguments; null on any failure, so
                // callers can tell failure from an empty code.
                string machineCode = Convert.ToString(getDataClass.InvokeMember("MachineCode", System.Reflection.BindingFlags.GetProperty, null, getDataClassInstance, null));

                return machineCode;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string GetProductName()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "Sys", "ProductName");
        }

        private static string GetVersion()
        {
            try
            {
                RegistryKey regKey;
                if (IntPtr.Size == 4)
                {
                    regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintQuatelin", false);
                }
                else
                {
                    regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintQuatelin", false);
                }

                if ((regKey == null))
                {
                    return string.Empty;
                }

                // The value must hold at least two space-separated parts: "5.2 1234" becomes "V5.2
                // Build1234". Extra parts are ignored. A missing value (null) or a single part
                // (index out of range) is caught, and the method returns empty.
                string ver = regKey.GetValue("Version").ToString();

                string[] str = ver.Split(' ');
                return ("V" + str[0] + " Build" + str[1]);
            }
            catch
            {
                return string.Empty;
            }
        }

        private static string GetLanguage()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            // Returns the code that App.OnStartup compares against its three known languages.
            return IniReadValue(iniPath, "Language", "Language");
        }

        private static string GetContentPath()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "Content", "PrintContentPath");
        }

        private static string GetIISEnable()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "IIS", "IISEnable");
        }
        private static string GetIISVirtualPath()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "IIS", "IISVirtualPath");
        }

        private static string GetCassiniPort()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "IIS", "CassiniPort");
        }

        /// <summary>
        /// Read Data Value From Ini
        /// </summary>
        /// <param name="path"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string IniReadValue(string path, string section, string key)
        {
            try
            {
                // The 500-character buffer truncates longer values. A missing file, section or key
                // returns the empty default, so the catch only covers marshaling failures, and the
                // returned count is ignored.
                StringBuilder temp = new StringBuilder(500);
                GetPrivateProfileString(section, key, "", temp, 500, path);
                return temp.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion

        #region Public Method

        public void IniWriteValue(string path, string section, string key, string value)
        {
            // Writes go straight to the file, creating it, the section or the key as needed. The
            // static fields are not refreshed, so properties keep showing the old value until the
            // process restarts.
            WritePrivateProfileString(section, key, value, path);
        }

        #endregion
    }
}
