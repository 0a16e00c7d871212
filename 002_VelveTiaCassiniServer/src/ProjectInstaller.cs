/*
 * Installs the executable as an automatically started service that runs under LocalSystem. Its
 * display name and description are built from the product name. RunInstaller(true) lets installer
 * tools create this class. The constructor sets up the designer-built installers, then reads
 * ProductName from the Sys section of SysConfig.ini. The ini path comes from the install directory
 * stored in the registry, looked up with the same key order and 32/64-bit choice as the service
 * uses.
 */
using System;
using System.Configuration.Install;
using System.Text;
using Microsoft.Win32;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VelveTia.CassiniServer
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            // GetProductName is called twice and rereads the registry and the ini file each time.
            // An empty product name leaves only the " Cassini Server" suffix.
            serviceInstaller.DisplayName = GetProductName() + " Cassini Server";
            serviceInstaller.Description = GetProductName() + " Cassini Server.";
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
        }
        #region 读取配置信息
        
        //配置文件读取 
        [DllImport("kernel32")] 
        private static extern int GetPrivateProfileString(string section,string key,string def,StringBuilder retVal,int size,string filePath);

        #region 获取INI文件中某一项的值
        /// <summary>
        /// 获取INI文件中某一项的值
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <returns>值</returns>
        public static string IniReadValue(string path,string section, string key)
        {
            try
            {
                StringBuilder temp = new StringBuilder(500);
                int i = GetPrivateProfileString(section, key, "", temp, 500, path);
                return temp.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion
        #endregion

        #region 路径操作


        /// <summary>
        /// 获取安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetInstallPath()
        {
            RegistryKey sk;
            // IntPtr.Size is 4 in a 32-bit process; otherwise the Wow6432Node view is read. In
            // both cases the second key is tried only when the first is absent.
            if (IntPtr.Size == 4)
            {
                sk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintUsage") ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintQuatelin");
            }
            else
            {
                sk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintUsage") ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintQuatelin");
                //HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\PrintQuatelin
            }

            if (sk != null)
            {
                return sk.GetValue("InstallPath").ToString();
            }
            return string.Empty;
        }


        /// <summary>
        /// 获取SysConfig.Ini文件的路径
        /// </summary>
        /// <returns></returns>
        public static string GetSysConfigPath()
        {
            // For an install path of D:\App, the result is D:\App\bin\SysConfig.ini.
            return GetInstallPath() + "\\bin\\SysConfig.ini";
        }
        #endregion

        /// <summary>
        /// 获取产品名称
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            return IniReadValue(GetSysConfigPath(), "Sys", "ProductName");
        }
    }
}
