/*
 * Registers the schedule program as an automatically started Windows service that runs as
 * LocalSystem when an installer tool runs this class. The display name and description are read
 * from SysConfig.ini under the install folder that the registry gives. If the registry key or INI
 * entry is absent, both become just " Schedule".
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Text;
using System.ServiceProcess;
using Microsoft.Win32;

namespace VelveTia.Schedule
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        ServiceInstaller serviceInstaller1;
        ServiceProcessInstaller serviceProcessInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        #region initialize
        /// <summary>
        /// Reads one key through GetPrivateProfileString into a 500-character buffer, so longer
        /// values are cut; a missing file, section or key yields the empty default.
        /// </summary>
        public static string IniReadValue(string path, string section, string key)
        {
            try
            {
                StringBuilder builder = new StringBuilder(500);
                GetPrivateProfileString(section, key, "", builder, 500, path);
                return builder.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Win32 INI reader from kernel32; it fills retVal and returns the number of characters
        /// copied.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion

        #region private method
        /// <summary>
        /// A 4-byte pointer means a 32-bit process, which reads under SOFTWARE directly; a 64-bit
        /// process reads the Wow6432Node branch instead. In each view the first key name is tried
        /// before the second.
        /// </summary>
        public static string GetInstallPath()
        {
            RegistryKey reg;
            if (IntPtr.Size == 4)
                reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintSabay", false);
            else
                reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintUsage", false) ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintSabay", false);
            if (reg != null)
            {
                // Throws if the key exists but has no InstallPath value, because GetValue then
                // returns null.
                return reg.GetValue("InstallPath").ToString();
            }
            return string.Empty;
        }

        public static string GetSysConfigPath()
        {
            // With no install path found this becomes a path starting with "\bin", which gives
            // empty INI values.
            return GetInstallPath() + "\\bin\\SysConfig.ini";
        }
        public static string GetProductName() {
            return IniReadValue(GetSysConfigPath(), "Sys", "ProductName");
        }

        #endregion



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The service name stays "PrintSchedule" whatever the INI file says, and only the display
        /// name and description depend on it. LocalSystem needs no credentials, so the user name
        /// and password stay null.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;

            this.serviceInstaller1.Description = ProjectInstaller.GetProductName() + " Schedule";
            this.serviceInstaller1.DisplayName = ProjectInstaller.GetProductName() + " Schedule";
            this.serviceInstaller1.ServiceName = "PrintSchedule";
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new Installer[] { serviceProcessInstaller1, serviceInstaller1 });
        }
    }
}
