/*
 * Reads the installed product's language setting. It looks up the install folder under
 * HKLM\SOFTWARE\PrintUsage, then reads the Language key of the [Language] section in
 * bin\Sysconfig.ini beneath that folder, and falls back to "Eng". It also exposes the kernel32 INI
 * read and write functions as public P/Invoke declarations.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace VelveTia.UserInfoImport
{
    class Common
    {
        /// <summary>
        /// 写内容在INI文件
        /// </summary>
        /// <param name="section">段落</param>
        /// <param name="key">KEY</param>
        /// <param name="val">值</param>
        /// <param name="filePath">INI文件路径</param>
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 获取INI文件内容
        /// </summary>
        /// <param name="section">段落</param>
        /// <param name="key">建名</param>
        /// <param name="def">默认值</param>
        /// <param name="retVal">返回值</param>
        /// <param name="filePath">路径</param>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 获取安装目录的语言文件
        /// </summary>
        public static string GetInstallLanguage()
        {
            string iniPath = @"c:\program files\PrintUsage";
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintUsage", false);
            try
            {
                StringBuilder sb = new StringBuilder();
                // A missing registry key leaves reg null, and a missing InstallPath value returns
                // null. Either one makes this line throw, and the catch then returns "Eng".
                iniPath = reg.GetValue("InstallPath").ToString();
                // The buffer size is 10, so a longer value comes back cut short. A missing file or
                // key yields the "Eng" default.
                GetPrivateProfileString("Language", "Language", "Eng", sb, 10, iniPath + @"\bin\Sysconfig.ini");
                return sb.ToString();
            }
            catch
            {
                return "Eng";
            }
            finally
            {
                if (reg != null)
                {
                    reg.Close();
                }
            }
        }
    }
}
