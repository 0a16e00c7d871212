using System;
using log4net;

namespace VelveTia.Common
{
    /// <summary>
    /// Writes the parts' log lines through the log4net logger "VelveTiaLog" (configured in each program's App.config).
    /// </summary>
    public static class LogHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(LogHelper).Assembly, "VelveTiaLog");

        public static void WriteLog(string message)
        {
            _log.Info(message);
        }

        public static void WriteLog(string message, Exception ex)
        {
            _log.Error(message, ex);
        }
    }
}
