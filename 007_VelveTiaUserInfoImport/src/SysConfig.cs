/*
 * Loads three values once per process: the product's install folder from the registry, and the
 * product name and database connection string from bin\SysConfig.ini in that folder. It also
 * chooses the product logo for a picture box. The static constructor fills all three read-only
 * static fields, so every instance exposes the same values, and later changes to the registry or
 * INI file are not seen.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using VelveTia.UserInfoImport.Properties;
using Microsoft.Win32;

namespace VelveTia.UserInfoImport
{
    public class SysConfig
    {
        //安装目录
        private static readonly string _installPath;
        //产品名称
        private static readonly string _productName;
        //连接字符串
        private static readonly string _dataBaseconnStr;

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        public string DataBaseConnStr
        {
            get { return _dataBaseconnStr; }
        }

        /// <summary>
        /// 获取安装路径
        /// </summary>
        public string InstallPath
        {
            get { return _installPath; }
        }

        /// <summary>
        /// 获取产品名称
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
        }

        //初始化静态变量
        static SysConfig()
        {
            // Order matters here. The product name and connection string build their INI path from
            // _installPath, so it must be set first; if it were still null, that path would be
            // just \bin\SysConfig.ini.
            _installPath = GetInstallPath();
            _productName = GetProductName();
            _dataBaseconnStr = GetDataBaseconnStr();
        }

        //得到数据库连接字符串
        private static string GetDataBaseconnStr()
        {
            string destFile = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(destFile, "DataBase", "ConnectString");
        }

        /// <summary>
        /// 获取安装路径
        /// </summary>
        private static string GetInstallPath()
        {
            RegistryKey registryKey;

            // IntPtr.Size is 4 in a 32-bit process, which reads SOFTWARE directly, while a 64-bit
            // process reads the Wow6432Node view. In each view the PrintUsage key is tried before
            // PrintSabay.
            if (IntPtr.Size == 4)
            {
                registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintUsage", false)
                                  ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PrintSabay", false);
            }
            else
            {
                registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintUsage", false)
                                  ?? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PrintSabay", false);
            }
            // With neither key present the install path is empty, so the later INI reads use the
            // rooted path \bin\SysConfig.ini on the current drive. A key that lacks an InstallPath
            // value makes ToString throw inside the static constructor, which callers see as a
            // TypeInitializationException.
            if (registryKey != null)
                return registryKey.GetValue("InstallPath").ToString();
            return string.Empty;
        }

        /// <summary>
        /// 获取产品名称
        /// </summary>
        private static string GetProductName()
        {
            string iniPath = _installPath + "\\bin\\SysConfig.ini";
            return IniReadValue(iniPath, "Sys", "ProductName");
        }

        /// <summary>
        /// read ini file content
        /// </summary>
        /// <param name="path">ini file path</param>
        /// <param name="section">segment name</param>
        /// <param name="key">key</param>
        private static string IniReadValue(string path, string section, string key)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder(500);
                // The empty default means a missing file, section or key returns an empty string.
                // Values longer than the 500-character buffer are cut short.
                GetPrivateProfileString(section, key, "", stringBuilder, 500, path);
                return stringBuilder.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 获取图片
        /// </summary>
        public void BindImage(PictureBox pictureBox1)
        {
            System.Drawing.Image image = null;
            try
            {
                // Matching is exact and case-sensitive. PrintUsagePro, any unlisted name and an
                // empty name all show the PrintUsage image, and FORMULA 1 shows the UDS image.
                switch (_productName)
                {
                    case "PrintUsage":
                        image = Resources.PrintUsage;
                        break;
                    case "PrintManagement":
                        image = Resources.PrintManagement;
                        break;
                    case "PrintSabay":
                        image = Resources.PrintSabay;
                        break;
                    case "Solvimex":
                        image = Resources.Solvimex;
                        break;
					case "PrintUsagePro":
                        image = Resources.PrintUsage;
                        break;
                    case "FORMULA 1":
                        image = Resources.UDS;
                        break;
                    case "SafePrint":
                        image = Resources.SafePrint;
                        break;
                    default:
                        image = Resources.PrintUsage;
                        break;
                }
                pictureBox1.Image = image;
            }
            catch
            {
                pictureBox1.Image = Resources.PrintUsage;
            }
        }
    }
}
