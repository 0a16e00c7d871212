using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using VelveTia.Common.DataStructure;

namespace VelveTia.Common
{
    /// <summary>
    /// Install path, SysConfig.ini settings and other helpers shared by every part.
    /// </summary>
    public static class Utility
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The install folder from HKLM\SOFTWARE[\Wow6432Node]\PrintUsage (or PrintQuatelin) InstallPath, "" when missing.
        /// </summary>
        public static string GetInstallPath()
        {
            string root = IntPtr.Size == 4 ? "SOFTWARE\\" : "SOFTWARE\\Wow6432Node\\";
            lock (_registryLock) // Mono's registry gives "" when read by several threads at once
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(root + "PrintUsage") ?? Registry.LocalMachine.OpenSubKey(root + "PrintQuatelin"))
            {
                object value = key == null ? null : key.GetValue("InstallPath");
                return value == null ? "" : value.ToString();
            }
        }

        /// <summary>
        /// The path of SysConfig.ini in the install's bin folder.
        /// </summary>
        public static string GetSysConfigPath()
        {
            return GetInstallPath() + "\\bin\\SysConfig.ini";
        }

        public static string IniReadValue(string section, string key)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", temp, 500, GetSysConfigPath());
            return temp.ToString();
        }

        public static void IniWriteValue(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, GetSysConfigPath());
        }

        /// <summary>
        /// The ODBC connection string of the product database ([DataBase] ConnectString).
        /// </summary>
        public static string GetConnectionString()
        {
            return IniReadValue("DataBase", "ConnectString");
        }

        /// <summary>
        /// Whether the Solvimex integration is on ([Solvimex] Enable = Y).
        /// </summary>
        public static bool EnableSolvimex()
        {
            return IniReadValue("Solvimex", "Enable").Equals("Y", StringComparison.OrdinalIgnoreCase);
        }

        private static readonly object _registryLock = new object();

        /// <summary>
        /// The data server's HTTP port ([PrintCenter] MasterServerPort, as the wizard writes it; 8300 when missing).
        /// </summary>
        public static int GetDataServerPort()
        {
            int port;
            return int.TryParse(IniReadValue("PrintCenter", "MasterServerPort"), out port) ? port : 8300;
        }

        /// <summary>
        /// The card readers' UDP/TCP port ([ICCard] ICCardPort, as the wizard writes it; 8600 when missing).
        /// </summary>
        public static int GetICCardReaderPort()
        {
            int port;
            return int.TryParse(IniReadValue("ICCard", "ICCardPort"), out port) ? port : 8600;
        }

        /// <summary>
        /// The first IPv4 address of a host name, "" when it has none.
        /// </summary>
        public static string GetIPbyHostName(string hostName)
        {
            foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(hostName))
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    return ip.ToString();
            }
            return "";
        }

        /// <summary>
        /// Decodes HTML character references (&amp;amp;, &amp;#92;, ...) in a name sent by a print server.
        /// </summary>
        public static string ConvertHTMLCharacterToRealCharacter(string text)
        {
            return text == null ? null : System.Net.WebUtility.HtmlDecode(text);
        }

        public static T DeSerializerFromJson<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        public static string GetSerializerJson<T>(T obj)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// The product name ([Sys] ProductName).
        /// </summary>
        public static string GetProductName()
        {
            return IniReadValue("Sys", "ProductName");
        }

        /// <summary>
        /// The licence of a registration code. The code's format and key are not part of this
        /// repository, so no code is accepted: the licence names no company, grants no option and no
        /// printer (a limit below any printer count).
        /// </summary>
        public static RegInfo GetRegInfo(string regCode)
        {
            return new RegInfo { CompanyName = "", RegCode = regCode ?? "", MaxPrinters = -1 };
        }

        /// <summary>
        /// Turns a decimal card number into 8 hex digits ("255" gives "000000FF"); other text is kept.
        /// </summary>
        public static void DecimalToHex8(ref string cardId)
        {
            long number;
            if (long.TryParse(cardId, out number))
            {
                cardId = number.ToString("X8");
            }
        }

        /// <summary>
        /// Reads the registration code from the hardware key (the dongle's DogDll.dll, not on this machine:
        /// the call throws, so no key is found).
        /// </summary>
        [DllImport("DogDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int GetRegCode(ref StringBuilder regCode);

        /// <summary>
        /// Checks a machine code with the licence COM object "PrintUsage.Reg" ("1" = not this machine); null
        /// when it can't be asked (no COM on Mono).
        /// </summary>
        public static string CheckMachineCode(string machineCode)
        {
            try
            {
                Type regType = Type.GetTypeFromProgID("PrintUsage.Reg", true);
                object reg = Activator.CreateInstance(regType);
                return Convert.ToString(regType.InvokeMember("CheckMachineCode", System.Reflection.BindingFlags.GetProperty, null, reg, new object[] { machineCode }));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
