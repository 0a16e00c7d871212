/*
 * Appends timestamped, tagged lines to one log file whose name is held in a static field. A
 * createLogFile overload must run first to make sure the file exists and to record its name. Each
 * logging call then opens the file for appending, writes one line and closes it again, so no
 * handle stays open between calls. Failures while writing are swallowed, except in LogInfo, which
 * prints the error to the console.
 */
using System;
using System.IO;

namespace VelveTia.UserInfoImport
{
    public class Log
    {
        /// <summary>
        /// Recreated by every call and closed before that call returns, so it holds no open writer
        /// between calls.
        /// </summary>
        private static StreamWriter logger = null;
        private static string logFile = null;
        /// <summary>
        /// The tag written by WriteLog; it stays INFOR until LogLevel is set.
        /// </summary>
        private static ELogLevel logLevel = ELogLevel.INFOR;

        public static ELogLevel LogLevel
        {
            set { logLevel = value; }
        }

        public static string LogFile
        {
            get { return Log.logFile; }
            set { Log.logFile = value; }
        }

        /// <summary>
        /// Create log file
        /// </summary>
        /// <param name="logfileName">log file name</param>
        /// <returns>vaild flag</returns>
        public static bool createLogFile(string logfileName)
        {
            try
            {
                FileInfo file = new FileInfo(logfileName);
                // Both branches open and immediately close the file. A new file is created empty,
                // and an existing one keeps its content because it is opened in append mode.
                if (!file.Exists)
                {
                    Log.logger = new StreamWriter(logfileName, false);
                }
                else
                {
                    Log.logger = new StreamWriter(logfileName, true);
                }
                Log.logFile = logfileName;
                Log.logger.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool createLogFile()
        {
            try
            {
                // The name is userImport_ plus the current date as yyyyMMdd plus _log.log. It is a
                // relative path resolved against the current working directory, so one file
                // collects every run on the same day.
                string logfileName = "userImport_";
                logfileName += DateTime.Now.ToString("yyyyMMdd");
                logfileName += "_log.log";

                FileInfo file = new FileInfo(logfileName);

                if (!file.Exists)
                {
                    Log.logger = new StreamWriter(logfileName, false);
                }
                else
                {
                    Log.logger = new StreamWriter(logfileName, true);
                }

                Log.logFile = logfileName;
                Log.logger.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断log文件是否存在
        /// </summary>
        private static bool IsLogFileExist()
        {
            // Returns false while no log file has been named through createLogFile or LogFile.
            if (Log.logFile == null)
            {
                return false;
            }
            FileInfo info = new FileInfo(Log.logFile);
            if (info.Exists)
            {
                return true;
            }
            return false;
        }

        public static void LogTrace(string msg)
        {
            try
            {
                // With no file name set, the StreamWriter constructor throws and the message is
                // silently dropped.
                Log.logger = new StreamWriter(Log.logFile, true);
                string time = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ");
                Log.logger.WriteLine(time + "\t[TRACE]\t" + msg);
                Log.logger.Close();
            }
            catch (Exception)
            {
            }
        }

        public static void LogError(string msg)
        {
            try
            {
                Log.logger = new StreamWriter(Log.logFile, true);
                string time = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ");
                Log.logger.WriteLine(time + "\t[ERROR]\t" + msg);
                Log.logger.Close();
            }
            catch (Exception)
            {
            }
        }

        public static void LogInfo(string msg)
        {
            try
            {
                Log.logger = new StreamWriter(Log.logFile, true);
                string time = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ");
                Log.logger.WriteLine(time + "\t[INFOR]\t" + msg);
                Log.logger.Close();
            }
            catch (Exception e)
            {
                // Unlike the other writers, this one reports a failure on the console instead of
                // ignoring it.
                Console.WriteLine("error: " + e.Message);
            }
        }

        public static void LogDebug(string msg)
        {
            try
            {
                Log.logger = new StreamWriter(Log.logFile, true);
                string time = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ");
                Log.logger.WriteLine(time + "\t[DEBUG]\t" + msg);
                Log.logger.Close();
            }
            catch (Exception)
            {
            }
        }

        public static void WriteLog(string msg)
        {
            try
            {
                Log.logger = new StreamWriter(Log.logFile, true);
                String time = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ");
                // The tag is the current logLevel name, for example [INFOR] by default, rather
                // than a level chosen per call.
                Log.logger.WriteLine(time + "\t[" + Log.logLevel.ToString() + "]\t" + msg);
                Log.logger.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
