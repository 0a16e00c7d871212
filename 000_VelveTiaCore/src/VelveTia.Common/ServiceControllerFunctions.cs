/*
 * Both public methods go through Control, which opens the named service and sends Start or Stop
 * only when the service is not already in the wanted state. It then blocks until that state is
 * reached or the timeout passes. Any failure, such as an unknown service name, a refused command
 * or a timeout, is logged to "ScheduleLog" and returned as false.
 */
using System;
using System.ServiceProcess;

namespace VelveTia.Common
{
    /// <summary>
    /// Starts or stops a Windows service and waits for it (timeout in milliseconds); false on failure.
    /// </summary>
    public static class ServiceControllerFunctions
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ScheduleLog");

        public static bool StartService(string serviceName, int timeout)
        {
            return Control(serviceName, timeout, ServiceControllerStatus.Running);
        }

        public static bool StopService(string serviceName, int timeout)
        {
            return Control(serviceName, timeout, ServiceControllerStatus.Stopped);
        }

        /// <summary>
        /// A service already in the wanted state returns true at once, without any command or wait.
        /// </summary>
        private static bool Control(string serviceName, int timeout, ServiceControllerStatus wanted)
        {
            try
            {
                using (var service = new ServiceController(serviceName))
                {
                    if (service.Status != wanted)
                    {
                        if (wanted == ServiceControllerStatus.Running)
                        {
                            service.Start();
                        }
                        else
                        {
                            service.Stop();
                        }
                        // When the timeout passes first, for example 30000 ms, which is thirty
                        // seconds, WaitForStatus throws System.ServiceProcess.TimeoutException and
                        // the catch turns it into false.
                        service.WaitForStatus(wanted, TimeSpan.FromMilliseconds(timeout));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Service {0} could not reach {1}.", serviceName, wanted), ex);
                return false;
            }
        }
    }
}
