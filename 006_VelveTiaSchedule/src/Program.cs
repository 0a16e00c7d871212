/*
 * Starts the process as a Windows service host running one ScheduleSvc instance; ServiceBase.Run
 * blocks until the service stops.
 */
using System.ServiceProcess;
using VelveTia.Common;
using VelveTia.Business;

namespace VelveTia.Schedule
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new ScheduleSvc() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
