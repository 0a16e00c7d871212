/*
 * Decides whether an automatic user import is due and starts the checks on a timer.
 * AutoSync.TaskRun asks CheckTime whether the configured period has passed since the sync time
 * stored through OptionBLL. If it has, TaskRun stores the current time and calls GetUsers, which
 * picks a user source from the stored import mode. AutoSyncSchedule.Run builds a
 * System.Threading.Timer that calls TaskRun on an AutoSyncInfo object, with its delay and interval
 * taken from app settings, and Stop disposes that timer.
 */
using log4net;
using VelveTia.Business;
using VelveTia.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
namespace VelveTia.Schedule
{
    public class AutoSync
    {
        private readonly ILog log = LogManager.GetLogger("ScheduleLog");

        /// <summary>
        /// Timer callback; obj is not used. The new time is saved before users are loaded, so a
        /// load that throws is logged by the catch below and still counts as this period's run.
        /// </summary>
        public void TaskRun(object obj)
        {
            try
            {
                if (CheckTime())
                {
                    OptionBLL.SaveAutoSyncSetting(Constant.AutoSyncTime, DateTime.Now.ToString());
                    log.Info(String.Format("SaveUsrInfoSync run at: {0}", DateTime.Now.ToString()));
                    var users = GetUsers();
                    if (users != null)
                    {
                        int count = users.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
        }
        public bool CheckTime()
        {
            DateTime previousTime = DateTime.MinValue;
            // Saved by TaskRun with DateTime.Now.ToString() and read back with DateTime.TryParse,
            // so both sides use the current culture's format.
            var previousTimeStr = OptionBLL.GetAutoSyncSetting(Constant.AutoSyncTime);
            bool ispreviousTimeStr = DateTime.TryParse(previousTimeStr, out previousTime);
            if (ispreviousTimeStr)
            {
                var period = OptionBLL.GetSettingByF0(Constant.Impt_PeriodSet);//获取自动导入周期设置
                if (period != null)
                {
                    // F1 selects the period: 0 daily, 1 weekly, 2 monthly, 3 quarterly, 4 yearly.
                    // Any other value, or a missing period setting, gives false.
                    if (period.F1 == "0" && previousTime.Date < DateTime.Now.Date)
                    {
                        return true;
                    }
                    else if (period.F1 == "1" && previousTime.Date < DateTime.Now.Date && (Convert.ToDateTime(previousTime.AddDays(7d)).Date <= DateTime.Now.Date || previousTime.DayOfWeek > DateTime.Now.DayOfWeek))
                    {
                        // Weekly is due once the last run is seven or more days old, or when its
                        // DayOfWeek (Sunday = 0) is later than today's, meaning a new Sunday-based
                        // week has begun. For example, a last run on Friday (5) and a check on
                        // Monday (1) give 5 > 1 and true, while Monday then Wednesday of the same
                        // week gives false.
                        return true;
                    }
                    else if (period.F1 == "2" && Convert.ToDateTime(previousTime.ToString("yyyy-MM-01")) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")))
                    {
                        // Monthly compares both times cut to the first of their month, so a run in
                        // March followed by a check on the first of April gives true.
                        return true;
                    }
                    else if (period.F1 == "3" && Convert.ToDateTime(previousTime.ToString("yyyy-MM-01")) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")) && (((previousTime.Month - 1) / 3) < ((DateTime.Now.Month - 1) / 3) || previousTime.Year < DateTime.Now.Year))
                    {
                        // Quarterly uses (Month - 1) / 3 as the quarter index 0 to 3. March gives
                        // 0 and April gives 1, so March then April is due, but April then June is
                        // not. A later year also makes it due, as with November then January.
                        return true;
                    }
                    else if (period.F1 == "4" && previousTime.Year < DateTime.Now.Year)
                    {
                        // Yearly is due once the calendar year has changed.
                        return true;
                    }
                }
                return false;
            }
            // Reached when the stored time is missing or does not parse. TaskRun writes a new time
            // only after a true result, so no sync runs through it until the setting parses.
            log.Error(String.Format("Format last autosynced time error:{0}", previousTimeStr));
            return false;
        }
        public List<UserInfo> GetUsers()
        {
            // The stored mode is matched in this order against the three ImptDbType entries and
            // then the three ImptMode entries, and each match creates one IGetUsers
            // implementation.
            string importMode = OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode);
            IGetUsers _getUsers;
            if (importMode == Constant.ImptDbType[0])
            {
                _getUsers = new ACCESS_GetUsers();
            }
            else if (importMode == Constant.ImptDbType[1])
            {
                _getUsers = new MSSQL_GetUsers();
            }
            else if (importMode == Constant.ImptDbType[2])
            {
                _getUsers = new MYSQL_GetUsers();
            }
            else if (importMode == Constant.ImptMode[0])//AD
            {
                _getUsers = new AD_GetUser();
            }
            else if (importMode == Constant.ImptMode[1])//NT
            {
                _getUsers = new NT_GetUser();
            }
            else if (importMode == Constant.ImptMode[2])//Mix
            {
                _getUsers = new MIX_GetUser();
            }
            else
            {
                log.Info("Auto sync is off.");
                // No match means sync is off, and TaskRun checks for this null.
                return null;
            }
            return _getUsers.GetUsers();
        }
        public void SaveUsrInfoSync(List<UserInfo> users)
        {

        }
    }

    public class AutoSyncSchedule
    {
        /// <summary>
        /// Held in a field so the timer stays referenced while running and so Stop can dispose it.
        /// </summary>
        private Timer _timerAutoSync;
        private ILog log = LogManager.GetLogger("ScheduleLog");
        public void Run()
        {
            try
            {
                AutoSyncInfo autoSyncInfo = new AutoSyncInfo();
                var _autoSyncInfoTimerCallback = new TimerCallback(autoSyncInfo.TaskRun);
                // Values are milliseconds passed to the Timer. Missing or non-numeric settings
                // keep the defaults of a 60 s delay and a 2 h period.
                string _timerDueTimeStr = ConfigurationManager.AppSettings["AutoSyncInfo_DueTime"] ?? "";
                long _timerDueTime = 60000L;//启动后延迟多久运行60s
                long parsedDueTime;
                if (long.TryParse(_timerDueTimeStr, out parsedDueTime))
                {
                    _timerDueTime = parsedDueTime;
                }
                string _timerPeriodStr = ConfigurationManager.AppSettings["AutoSyncInfo_Period"] ?? "";
                long _timerPeriod = 7200000;//运行周期 2小时
                long parsedPeriod;
                if (long.TryParse(_timerPeriodStr, out parsedPeriod))
                {
                    _timerPeriod = parsedPeriod;
                }

                string _timerTimeToRunScheduleStr = ConfigurationManager.AppSettings["AutoSyncInfo_TimeToRunSchedule"] ?? "";
                // Any integer here forces a 20-minute period, overriding AutoSyncInfo_Period. A
                // non-integer value leaves the period unchanged.
                if (!string.IsNullOrEmpty(_timerTimeToRunScheduleStr))
                {
                    int _timerTimeToRunSchedule = 1;
                    if (int.TryParse(_timerTimeToRunScheduleStr, out _timerTimeToRunSchedule))
                    {
                        _timerPeriod = 1200000L;//运行周期20分钟/次
                    }
                }
                // The first callback fires after the delay and then once every period on a
                // thread-pool thread.
                _timerAutoSync = new Timer(_autoSyncInfoTimerCallback, null, _timerDueTime, _timerPeriod);
                log.Info("AutoSyncSchedule running.");

            }
            catch (Exception ex)
            {
                // Failures are only logged, so the service keeps running without the auto sync
                // timer.
                log.Error("Auto Sync import inforamtion by schedule Error.", ex);
            }
        }

        public void Stop()
        {
            try
            {
                // Null when Run failed before creating the timer.
                if (_timerAutoSync != null)
                {
                    _timerAutoSync.Dispose();
                }
            }
            catch (Exception)
            {
                log.Error("Stop _timerAutoSync error");
            }
        }
    }
}
