/*
 * Entry point that hands one CassiniService instance to ServiceBase.Run, which blocks while the
 * service control manager drives it.
 */
using System.ServiceProcess;
using System.Configuration.Install;
using Microsoft.Win32;

namespace VelveTia.CassiniServer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new CassiniService()
			};

            ServiceBase.Run(ServicesToRun);
        }
    }
}
