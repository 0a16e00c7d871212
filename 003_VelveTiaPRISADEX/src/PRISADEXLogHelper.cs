/*
 * Wraps a log4net logger in static write methods, one per level, each of which first checks
 * whether its level is enabled.
 */
using System;
using System.IO;

namespace VelveTia.PRISADEX
{
    using log4net;
    using log4net.Config;
    using System.Diagnostics;
    using System.Web;

    /// <summary>
    /// Every level writes to the single logger named "PRISADEXLog". Nothing is written until a
    /// configure call has run, through SetConfig or an instance constructor.
    /// </summary>
    public class PRISADEXLogHelper
    {
        public static readonly ILog infoLogger = log4net.LogManager.GetLogger("PRISADEXLog");

        /// <summary>
        /// Constructing an instance only runs the default XML configuration; every write method is
        /// static and needs no instance.
        /// </summary>
        public PRISADEXLogHelper()
        {
            XmlConfigurator.Configure();
        }

        public static void SetConfig()
        {
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Loads the log4net settings from the given file instead of the application's
        /// configuration.
        /// </summary>
        public static void SetConfig(FileInfo configFile)
        {
            XmlConfigurator.Configure(configFile);
        }

        public static void WriteInfoLog(string info)
        {

            // The enabled check skips the call when the configured level filters Info out.
            if (infoLogger.IsInfoEnabled)
                infoLogger.Info(info);
        }

        public static void WriteErrorLog(string info, Exception ex)
        {
            if (infoLogger.IsErrorEnabled)
                infoLogger.Error(info, ex);
        }

        public static void WriteWarnLog(string info)
        {
            if (infoLogger.IsWarnEnabled)
                infoLogger.Warn(info);
        }

        public static void WriteDebugLog(string info)
        {
            if (infoLogger.IsDebugEnabled)
                infoLogger.Debug(info);
        }

        public static void WriteFatalLog(string info)
        {
            if (infoLogger.IsFatalEnabled)
                infoLogger.Fatal(info);
        }

    }
}
