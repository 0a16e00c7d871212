/*
 * Runs as a Windows service that hosts a web server and watches a second service. OnStart reads
 * the port from SysConfig.ini, starts the server on the root virtual path over a folder under the
 * install directory, and then sets a timer. OnStop stops the server and disposes that timer. The
 * port lookup and the server folder both come from GetInstallPath, which reads the install
 * directory from the registry. The timer callback starts the watched service when it finds it
 * stopped, unless the app config turns this check off.
 */
using System;
using System.Configuration;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace VelveTia.CassiniServer
{
    public partial class CassiniService : ServiceBase
    {
        /// <summary>
        /// Set in OnStart and stopped in OnStop.
        /// </summary>
        Cassini.Server _cassini = null;

        #region SysConfig.ini操作
        [DllImport("kernel32")] 
        private static extern int GetPrivateProfileString(string section,string key,string def,StringBuilder retVal,int size,string filePath);
        #endregion

        #region 构造函数
       public CassiniService()
        {
            InitializeComponent();
        }
        #endregion

        //定时器访问数据服务
        private System.Threading.Timer _timerMonitor = null;
        protected override void OnStart(string[] args)
        {
            int cassiniPort = 0;
            // TryParse fails on an empty or non-numeric value. For example, a missing key makes
            // IniReadValue return "", and the port falls back to 8090.
            if (!int.TryParse(IniReadValue("IIS", "CassiniPort"), out cassiniPort))
            {
                cassiniPort = 8090;
            }

            //启动Cassini
            string iniFilePath = GetInstallPath() + "\\Avalon";
            _cassini = new Cassini.Server(cassiniPort, "/", iniFilePath);
            _cassini.Start();

            //启动监视
            try
            {
                System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(MonitorDataServer);
                // The first tick comes after 300000 ms (five minutes), then one every 60000 ms.
                // The timer is kept in a field so OnStop can dispose it and so it is not collected
                // while the service runs.
                _timerMonitor = new System.Threading.Timer(timerDelegate, null, 1000 * 60 * 5, 1000 * 60);
            }
            catch
            {
            }
        }

        protected override void OnStop()
        {
            _cassini.Stop();

            if (_timerMonitor != null) 
            {
                _timerMonitor.Dispose();
            }
        }

        #region 获取INI文件中某一项的值

        /// <summary>
        /// 获取INI文件中某一项的值
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <returns>值</returns>
        public string IniReadValue(string section, string key)
        {
            try
            {
                string path = GetInstallPath() + "\\bin\\SysConfig.ini";
                StringBuilder temp = new StringBuilder(500);
                // A missing section or key gives the empty default. A value longer than the
                // 500-character buffer comes back cut short.
                int i = GetPrivateProfileString(section, key, "", temp, 500, path);
                return temp.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion

        public static string GetInstallPath()
        {
            RegistryKey sk;
            // A 64-bit process reads the Wow6432Node view of the same keys. PrintUsage is tried
            // before PrintQuatelin.
            if (IntPtr.Size == 4)
            {
                sk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintUsage") ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\PrintQuatelin");
                //HKEY_LOCAL_MACHINE\SOFTWARE\PrintUsage  
            }
            else
            {
                //HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\PrintUsage
                sk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintUsage") ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\PrintQuatelin");
            }

            if (sk != null)
            {
                return sk.GetValue("InstallPath").ToString();
            }

            return string.Empty;
        }

        #region 监视数据服务是否运行正常

        /// <summary>
        /// 重启数据服务
        /// </summary>
        /// <param name="obj"></param>
        private void MonitorDataServer(object obj)
        {
            try
            {
                // A missing setting counts as "Y". Only an exact "N" turns the check off, so "n"
                // or "no" still lets it run.
                string monitorDataServer = ConfigurationManager.AppSettings["MonitorDataServer"] ?? "Y";
                if (monitorDataServer == "N")
                {
                    return;
                }

                ServiceController sc = new ServiceController("PrintDataSvc");

                // Only a fully stopped service is started. One that is pending or paused is left
                // alone, and the next tick checks it again.
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    sc.Start();
                }
            }

            catch
            {
            }
        }
        #endregion
    }
}
