/*
 * Runs a set of background jobs on System.Threading.Timer instances: quota resets, deletion of
 * overdue print jobs, clearing of print content, compression, license and printer-count checks,
 * card reader pings, XPS and report-sum transfers, and optional file transfer. Run creates each
 * timer from app settings or fixed millisecond values and keeps it in a field, so Stop can dispose
 * whichever timers exist. Callbacks run on thread-pool threads and can overlap. Most of them read
 * servers, users or settings through the BLL classes, then either update the database or POST a
 * small JSON HttpMsg to each server. The needActivePingCardReader flag is the only state the
 * callbacks share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelveTia.Business;
using VelveTia.Entity;
using VelveTia.Common;
using VelveTia.BO;
using System.Linq;
using System.Configuration;
using VelveTia.Dal;
using System.Threading;
using System.Xml;
using log4net;
using System.Net.NetworkInformation;

namespace VelveTia.Schedule
{
    public class Schedule
    {
        /// <summary>
        /// One log4net logger, named "ScheduleLog", is shared by every method and timer callback
        /// here.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger("ScheduleLog");

        // 第三方打印文件上传的定时器
        private Timer _timerTransferFiles;
        //超时打印定时器
        private Timer _timerOverTime;
        //配额设置定时器
        private Timer _timerQuota;
        //压缩文件定时器
        private Timer _timerCompress;
        //注册码到期设置定时器
        private Timer _timerRegCode;
        //清除日志内容定时器
        private Timer _timerCleanContent;
        //作业数汇总统计定时器
        private Timer _timerPrintLogSum;
        //检查打印机数量超出规定定时器
        private Timer _timerPrintersCount;
        //转换XPS定时器
        private Timer _timerTransferXPS;
        //检查读卡器定时器
        private Timer _timerPingCardReader;
        //转换报表统计XML文件路径定时器
        private Timer _timerTransferReportSumXML;
        /// <summary>
        /// 传输报表统计的时间
        /// </summary>
        public static TimeSpan _tsTransferReportSum;

        #region Run

        /// <summary>
        /// The steps run in this order: report-sum XML timer, XPS timer, quota, overtime,
        /// clean-content, compress, license, card-reader and printer-count timers, then
        /// TransferFile. The first two methods catch their own errors. Any later step that throws,
        /// for example a Timer constructor given a negative period other than -1, skips the
        /// remaining timers, but timers already created keep running.
        /// </summary>
        public void Run()
        {
            try
            {
                TransferReprotSumXmlFile();

                TransferXPS();

                ///2.配额定时清零
                TimerCallback tcb = SetQuota;
                // The variable names don't match their targets: beeSetQuota holds
                // DeleteOverTimePrintQueue and drives _timerOverTime, and tcbPrintLogSum holds
                // CheckCompress and drives _timerCompress.
                TimerCallback beeSetQuota = DeleteOverTimePrintQueue;
                TimerCallback tcbPrintLogSum = CheckCompress;
                TimerCallback tcbRegCode = CheckRegCode;
                TimerCallback tcbCleanContent = CleanContent;
                TimerCallback tcbPrintersCount = CheckMaxPrinters;

                // long.TryParse writes 0 to its out value when parsing fails. A missing or
                // non-numeric due time therefore gives 0, not the 60000 set just before.
                // The same holds for most TryParse patterns in this file.
                string sDueTime = ConfigurationManager.AppSettings["SetQuota_DueTime"] ?? "";
                long to_due_time = 60000;
                long.TryParse(sDueTime, out to_due_time);

                string sPeriod = ConfigurationManager.AppSettings["SetQuota_Period"] ?? "";
                long to_time_period = 7200000;
                // Unlike the due time, the period is reassigned when parsing fails, so a missing
                // SetQuota_Period gives 7200000 ms (two hours).
                if (!long.TryParse(sPeriod, out to_time_period)) to_time_period = 7200000;

                // SetQuota first runs after to_due_time ms and then every to_time_period ms. These
                // are the same two keys TransferReprotSumXmlFile reads, so both timers follow one
                // schedule.
                _timerQuota = new Timer(tcb, null, to_due_time, to_time_period);

                string sDueTimePauseJob = ConfigurationManager.AppSettings["DeleteOverTimePrintQueue_DueTime"] ?? "";
                long to_due_time_pausejob = 60000;
                long.TryParse(sDueTimePauseJob, out to_due_time_pausejob);

                string sPeriodPauseJob = ConfigurationManager.AppSettings["DeleteOverTimePrintQueue_Period"] ?? "";
                long to_time_period_pausejob = 7200000;
                // This has no fallback after TryParse, so a missing
                // DeleteOverTimePrintQueue_Period gives 0. A Timer with period 0 fires only once,
                // after its due time.
                long.TryParse(sPeriodPauseJob, out to_time_period_pausejob);

                _timerOverTime = new Timer(beeSetQuota, null, to_due_time_pausejob, to_time_period_pausejob);

                string cleancontentsdueTime = ConfigurationManager.AppSettings["CleanContent_DueTime"] ?? "";
                long to_clean_content_time = 60000;
                long.TryParse(cleancontentsdueTime, out to_clean_content_time);

                string sCleanContentPeriod = ConfigurationManager.AppSettings["CleanContent_Period"] ?? "";
                long to_clean_content_time_period = 3600000;
                // Likewise, a missing CleanContent_Period gives 0 and CleanContent runs only once.
                // CleanContent itself limits cleaning to at most once a day per server.
                long.TryParse(sCleanContentPeriod, out to_clean_content_time_period);

                //清除打印内容信息
                _timerCleanContent = new Timer(tcbCleanContent, null, to_clean_content_time, to_clean_content_time_period);
                //检查压缩是否需要
                _timerCompress = new Timer(tcbPrintLogSum, null, 60000, 60000);

                //检查注册码
                _timerRegCode = new Timer(tcbRegCode, null, 60000, 3600000);

                //检查读卡器
                string sPingCardReader = ConfigurationManager.AppSettings["Active_PingCardReader"] ?? "";
                long to_sPingCardReader = 600000;
                // The same Active_PingCardReader value is the ping period and, inside
                // ActivePingCardReader, the on/off switch. A missing value gives period 0 here,
                // and the callback then returns at once.
                long.TryParse(sPingCardReader, out to_sPingCardReader);

                TimerCallback tcbActivePingCardReader = ActivePingCardReader;
                _timerPingCardReader = new Timer(tcbActivePingCardReader, null, 60000, to_sPingCardReader);

                //检查打印机数量
                _timerPrintersCount = new Timer(tcbPrintersCount, null, 60000, 3600000);

                //判断开启第三方的文件上传功能
                TransferFile();

            }
            catch (Exception ex)
            {
                log.Error("Schedule Run Error.", ex);
            }
        }

        /// <summary>
        /// *转换所有打印作业的日志统计XML文件格式和修改参数
        /// </summary>
        private void TransferReprotSumXmlFile()
        {
            try
            {
                //将方法从xml转换到数据库德定时器

                string sDueTime = ConfigurationManager.AppSettings["SetQuota_DueTime"] ?? "";
                // This timer uses the SetQuota_DueTime and SetQuota_Period keys, so report-sum
                // transfer runs alongside quota resets. A missing due time gives 0 ms, so it fires
                // at once.
                long TransferReportSumToDBDueTime = 60000;
                long.TryParse(sDueTime, out TransferReportSumToDBDueTime);

                string sPeriod = ConfigurationManager.AppSettings["SetQuota_Period"] ?? "";
                long TransferReportSumToDBPeriod = 7200000;
                if (!long.TryParse(sPeriod, out TransferReportSumToDBPeriod)) TransferReportSumToDBPeriod = 7200000;

                log.Info(string.Format("l_TransferXml_DueTime->{0},l_TransferXml_Period->{1}",
                    TransferReportSumToDBDueTime, TransferReportSumToDBPeriod));

                // The TaskRun delegate passed to the timer holds tr, and the field keeps the
                // timer, so the TransferReportSumXml instance lives until Stop disposes the timer.
                TransferReportSumXml tr = new TransferReportSumXml();
                TimerCallback TransferReportSumToDBCallback = tr.TaskRun;
                _timerTransferReportSumXML = new Timer(TransferReportSumToDBCallback, null,
                    TransferReportSumToDBDueTime, TransferReportSumToDBPeriod);
                log.Info("DoTransferReprotSumXmlfile Method running.");

            }
            catch (Exception ex)
            {
                // Failures here are logged at Info level, not Error, and Run continues with the
                // other timers.
                log.Info("Do Transfer ReprotSum Xml File error.", ex);
            }
        }
        #endregion

        #region Stop
        /// <summary>
        /// Each timer is disposed only if Run created it, so calling Stop after a partial or failed
        /// Run is fine. Timer.Dispose prevents further callbacks from being queued, but a callback
        /// already running finishes. The fields are not cleared afterwards.
        /// </summary>
        public void Stop()
        {
            if (_timerTransferXPS != null)
            {
                _timerTransferXPS.Dispose();
            }

            if (_timerQuota != null)
            {
                _timerQuota.Dispose();
            }

            if (_timerOverTime != null)
            {
                _timerOverTime.Dispose();
            }

            if (_timerCompress != null)
            {
                _timerCompress.Dispose();
            }

            if (_timerRegCode != null)
            {
                _timerRegCode.Dispose();
            }

            if (_timerPrintLogSum != null)
            {
                _timerPrintLogSum.Dispose();
            }

            if (_timerCleanContent != null)
            {
                _timerCleanContent.Dispose();
            }

            if (_timerPingCardReader != null)
            {
                _timerPingCardReader.Dispose();
            }
            if (_timerTransferFiles != null)
            {
                _timerTransferFiles.Dispose();
            }
            if (_timerTransferReportSumXML != null)
            {
                _timerTransferReportSumXML.Dispose();
            }
            if (_timerPrintersCount != null)
            {
                _timerPrintersCount.Dispose();
            }
        }
        #endregion

        #region 转换XPS##私有方法##TransferXPS()

        private void TransferXPS()
        {
            try
            {
                TransferXPS_Schedule tx = new TransferXPS_Schedule();
                TimerCallback TransferXPSCallback = tx.TaskRun;


                // With no DueTime_TransferXPS value, TryParse gives 0 and the first XPS run starts
                // at once. A missing Period_TransferXPS also gives 0, which means a single run
                // unless the override below applies.
                string sDueTime = ConfigurationManager.AppSettings["DueTime_TransferXPS"] ?? "";
                long lDueTime = 60000;
                long.TryParse(sDueTime, out lDueTime);

                string sPeriod = ConfigurationManager.AppSettings["Period_TransferXPS"] ?? "";
                long lPeriod = 60000;
                long.TryParse(sPeriod, out lPeriod);

                // When AutoXps_TimeToRunSchedule holds any integer, for example "3", the period
                // becomes 5 * 60 * 1000 = 300000 ms and replaces Period_TransferXPS. A non-integer
                // value leaves lPeriod as read above.
                string sAutoXps_TimeToRunSchedule = ConfigurationManager.AppSettings["AutoXps_TimeToRunSchedule"] ?? "";
                if (!string.IsNullOrEmpty(sAutoXps_TimeToRunSchedule))
                {
                    int iAutoXps_TimeToRunSchedule = 2;
                    if (int.TryParse(sAutoXps_TimeToRunSchedule, out iAutoXps_TimeToRunSchedule))
                    {
                        lPeriod = 5 * 60 * 1000;
                    }
                }

                // TaskRun of the TransferXPS_Schedule instance is the callback. The instance is
                // kept alive through the delegate held by _timerTransferXPS.
                _timerTransferXPS = new Timer(TransferXPSCallback, null, lDueTime, lPeriod);
                log.Info("Transfer XPS running.");

            }
            catch (Exception ex)
            {
                log.Info("Transfer XPS error.", ex);
            }
        }

        #endregion

        #region 超时打印作业自动删除##公共方法##DeleteOverTimePrintQueue
        /// <summary>
        /// 超时打印作业自动删除
        /// </summary>
        /// <param name="obj"></param>
        public void DeleteOverTimePrintQueue(object obj)
        {
            // The timeout is in seconds. A non-integer option, or an exception while reading it,
            // falls back to 43200 s (12 hours), so the sweep still runs.
            int iTimeout;
            try
            {
                if (!int.TryParse(OptionBLL.GetPauseJobOverTime(), out iTimeout))
                {
                    iTimeout = 43200;
                }
            }
            catch (Exception ex)
            {
                iTimeout = 43200;
                log.Error("Get Pause Job Over Time Error! Set Default Time:43200s", ex);
            }

            try
            {
                // Every queued job is checked on each tick. Jobs are collected first and then
                // denied in one call.
                var printQueues = PrintQueueBLL.GetPrintQueue();
                var timeOutQueues = new List<PrintQueueEntity>();
                foreach (var pEntity in printQueues)
                {
                    try
                    {
                        // The age comes from the local clock. For example, a job submitted 13
                        // hours ago gives 46800 s, which is at least 43200, so it is added to the
                        // list.
                        var ts = DateTime.Now - pEntity.SUBMIT_TIME;
                        if (ts.TotalSeconds >= iTimeout)
                        {
                            timeOutQueues.Add(pEntity);
                        }
                    }
                    catch (Exception e2)
                    {
                        // A failure on one entry is logged and skips only that entry. The others
                        // are still checked.
                        log.Error("Print Queue Time Get Error.", e2);
                    }
                }
                // Called once per tick with the whole list, which may be empty, and the reason
                // text "OverTime".
                PrintQueueBLL.DenyPrintQueues(timeOutQueues, "OverTime");
            }
            catch (Exception e3)
            {
                log.Error("Print Queue Get Error.", e3);
            }
        }
        #endregion

        #region 设置配额##公共方法##SetQuota
        /// <summary>
        /// 设置配额
        /// </summary>
        /// <param name="obj"></param>
        public void SetQuota(object obj)
        {
            try
            {
                // Every user is checked on each tick. A user is reset at most once per quota
                // period, because the reset below stamps QuotaLastUpdate.
                var users = UsersBLL.GetUsers();
                foreach (var user in users)
                {
                    try
                    {
                        ConfigQuotaEntity quota = null;
                        // ConfigID 0 means the user has no own quota config. In that case, or when
                        // the own config lookup returns null, the group's quota is used.
                        if (user.ConfigID != 0)
                        {
                            quota = ConfigsBLL.GetConfigQuotaByConfigID(user.ConfigID);
                        }
                        if (quota == null || user.ConfigID == 0)
                        {
                            quota = ConfigsBLL.GetNotNullQuotaConfigEntity(user.GroupID);
                        }
                        // A user with no resolvable quota is logged and left unchanged, and the
                        // loop moves on.
                        if (quota == null)
                        {
                            log.Error(string.Format("Can not get the Quota of this user:ID={0},Name={1},ConfigID={2}",
                                user.UserID, user.UserName, user.ConfigID));
                            continue;
                        }
                        // A reset happens when the last update lies in an earlier period. D: an
                        // earlier calendar day. W: an earlier day that is at least 7 days back or
                        // has a later DayOfWeek than today (Sunday = 0), e.g. Friday (5) then
                        // Monday (1) resets. M: an earlier month. Q: an earlier month in a lower
                        // quarter index (Month-1)/3 or an earlier year, e.g. February (0) to April
                        // (1) resets but April to June (both 1) does not. Y: an earlier year. Any
                        // other QuotaType never resets.
                        if ((quota.QuotaType == "D" && user.QuotaLastUpdate.Date < DateTime.Now.Date) ||
                            (quota.QuotaType == "W" && user.QuotaLastUpdate.Date < DateTime.Now.Date &&
                                (user.QuotaLastUpdate.AddDays(7).Date <= DateTime.Now.Date || user.QuotaLastUpdate.DayOfWeek > DateTime.Now.DayOfWeek)) ||
                            (quota.QuotaType == "M" && Convert.ToDateTime(user.QuotaLastUpdate.ToString("yyyy-MM-01")) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01"))) ||
                            (quota.QuotaType == "Q" && Convert.ToDateTime(user.QuotaLastUpdate.ToString("yyyy-MM-01")) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01"))
                                && (((user.QuotaLastUpdate.Month - 1) / 3) < ((DateTime.Now.Month - 1) / 3) || user.QuotaLastUpdate.Year < DateTime.Now.Year)) ||
                            (quota.QuotaType == "Y" && user.QuotaLastUpdate.Year < DateTime.Now.Year))
                        {
                            // Each reset user adds a 100 ms pause to the callback, so 600 resets
                            // take at least 60 s.
                            System.Threading.Thread.Sleep(100);
                            user.CurrentQuota = quota.QuotaValue;
                            user.CurrentColorPrintQuota = quota.ColorPrintValue;
                            // Stamping the current time is what keeps the same user from being
                            // reset again by later ticks in the same period.
                            user.QuotaLastUpdate = DateTime.Now;
                            UsersBLL.UpdateUser(user);
                            log.Info(string.Format("User Quota has been setted,Username={0},CurrentQuota={1}",
                                user.UserName, user.CurrentQuota));
                        }
                    }
                    catch (Exception e2)
                    {
                        // An error for one user is logged with the user's ID, name and ConfigID,
                        // and the loop goes on with the next user.
                        log.Error(
                            string.Format("Can not set the Quota of this user:ID={0},Name={1},ConfigID={2}",
                                user.UserID, user.UserName, user.ConfigID), e2);
                    }
                }
            }
            catch (Exception e3)
            {
                log.Error("SetQuota Error.", e3);
            }
        }
        #endregion

        #region 检查压缩##公共方法##CheckCompress
        /// <summary>
        /// 检查压缩
        /// </summary>
        /// <param name="obj"></param>
        public void CheckCompress(object obj)
        {
            try
            {
                // Servers are read on each one-minute tick, so changes to a server's compress time
                // apply without a restart.
                var servers = ServersBLL.GetServers();
                DateTime now;
                foreach (var svr in servers)
                {
                    try
                    {
                        now = DateTime.Now;
                        // An empty Uda01 means the default compress time of 23:59.
                        if (string.IsNullOrEmpty(svr.Uda01))
                        {
                            if (now.Hour == 23 && now.Minute == 59)
                            {
                                DoCompress(svr);
                            }
                        }
                        else
                        {
                            // The value "N" turns compression off for this server.
                            if (svr.Uda01 == "N")
                            {
                                continue;
                            }
                            // Uda01 is read as hour from characters 0–1 and minute from characters
                            // 3–4. For example, "02:30" gives 2 and 30. A shorter or non-numeric
                            // value throws, and that server is logged and skipped.
                            if (now.Hour == int.Parse(svr.Uda01.Substring(0, 2)) &&
                                now.Minute == int.Parse(svr.Uda01.Substring(3, 2)))
                            {
                                DoCompress(svr);
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        log.Error("Get Compress Time Error.", e2);
                    }
                }
            }
            catch (Exception e3)
            {
                log.Error("CheckCompress Error.", e3);
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="server"></param>
        private void DoCompress(ServersEntity server)
        {
            log.Info(string.Format("DoCompress Started,Server:{0}",server.ServerName));
            HttpMsg msg = new HttpMsg();
            msg.MsgType = "Compress";
            msg.Value = string.Empty;
            string data = Utility.GetSerializerJson<HttpMsg>(msg);

            HttpHelper http = new HttpHelper();
            http.HttpUrl = string.Format("http://{0}:{1}/", server.ServerName, (string.IsNullOrEmpty(server.Uda04) ? "8100" : server.Uda04));
            http.Method = "POST";
            http.Data = data;
            try
            {
                // The response is discarded. A failed request is only logged and is not retried
                // until the server's compress time matches again.
                var result = http.Request();
            }
            catch (Exception ex)
            {
                log.Error("Do Compress Request Error.", ex);
            }
        }
        #endregion

        #region 检查注册码##CheckRegCode##私有方法
        /// <summary>
        /// 检查注册码
        /// </summary>
        /// <param name="obj"></param>
        private void CheckRegCode(object obj)
        {
            try
            {
                // A missing setting or F1 "0" selects the registration-code check in the else
                // branch. Any other F1 value selects the registration-dog check that follows.
                var regEntity = OptionBLL.GetSettingByF0(Constant.SettingRegType);
                bool isRegCodeType = regEntity == null || regEntity.F1 == "0";

                if (!isRegCodeType)
                {
                    HttpMsg msg = new HttpMsg();
                    msg.MsgType = "RegCode";
                    msg.Value = string.Empty;
                    Utility.GetSerializerJson<HttpMsg>(msg);

                    // Servers are read before the license is evaluated. The same list is used for
                    // the stop or start loop below.
                    var servers = ServersBLL.GetServers();

                    bool isRegDogExpired = false;

                    try
                    {
                        // A 500-character buffer is filled by GetRegCode. Exceptions from that
                        // call are ignored, so GetRegInfo may receive an empty string.
                        StringBuilder mc = new StringBuilder(500);
                        try
                        {
                            Utility.GetRegCode(ref mc);
                        }
                        catch { }
                        var regInfo = Utility.GetRegInfo(mc.ToString());
                        DateTime dtExpDate;
                        DateTime deadlineDate;
                        // An empty or "NULL" company name sets both dates to yesterday, which
                        // makes the license count as expired.
                        if (string.IsNullOrEmpty(regInfo.CompanyName) || regInfo.CompanyName == "NULL")
                        {
                            log.Warn("License was inccorect.");
                            dtExpDate = DateTime.Now.AddDays(-1);
                            deadlineDate = DateTime.Now.AddDays(-1);
                        }
                        else
                        {
                            log.Debug("Get ExpDate from regdog. regInfo.ExpDate=" + regInfo.ExpDate);
                            // In this branch a missing ExpDate or DeadLineDate counts as tomorrow,
                            // meaning no limit. An unparsable one counts as yesterday, meaning
                            // expired.
                            if (string.IsNullOrEmpty(regInfo.ExpDate))
                            {
                                dtExpDate = DateTime.Now.AddDays(1);
                            }
                            else if (!DateTime.TryParse(regInfo.ExpDate, out dtExpDate))
                            {
                                log.Warn("Get ExpDate from regdog. regInfo.ExpDate=" + regInfo.ExpDate);
                                dtExpDate = DateTime.Now.AddDays(-1);
                            }
                            if (string.IsNullOrEmpty(regInfo.DeadLineDate))
                            {
                                deadlineDate = DateTime.Now.AddDays(1);
                                log.Debug("Get DeadLineDate from regdog. regInfo.DeadLineDate=" + regInfo.DeadLineDate);
                            }
                            else if (!DateTime.TryParse(regInfo.DeadLineDate, out deadlineDate))
                            {
                                log.Warn("Get DeadLineDate from regdog. regInfo.DeadLineDate=" + regInfo.DeadLineDate);
                                deadlineDate = DateTime.Now.AddDays(-1);
                            }
                        }
                        // The license is valid only if both dates are today or later. For example,
                        // ExpDate today with DeadLineDate yesterday is expired.
                        if (!(dtExpDate.Date >= DateTime.Now.Date && deadlineDate.Date >= DateTime.Now.Date))
                        {
                            log.Warn("Regdog ExpDate=" + regInfo.ExpDate + ", DeadlineDate=" + regInfo.DeadLineDate);
                            isRegDogExpired = true;
                        }
                        else
                        {
                            isRegDogExpired = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If anything above throws, isRegDogExpired keeps its initial false, and
                        // the code below goes on as if the license were valid.
                        log.Error("License Expired Request Error.", ex);
                    }

                    // On expiry, every server is sent STOP. Servers that don't answer with the
                    // quoted "Y" also get StopMonitor. Then the named service is stopped with a
                    // 60000 ms timeout.
                    if (isRegDogExpired)
                    {
                        log.Warn("License has Expird[Reg Dog].");
                        foreach (var svr in servers)
                        {
                            string result1;
                            HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "STOP", out result1);
                            if (result1 != "\"Y\"")//使用http方式，调用end success，如果不成功，则认为是pm版本较早，需要用http的导致停止方法（不需要resend）
                            {
                                StopMonitor(svr);
                            }
                        }
                        ServiceControllerFunctions.StopService("PrintSolvimexLoader", 60000);
                    }
                    else
                    {
                        // While valid, only servers whose status is "STOP" are sent START, and
                        // then the named service is started. Because this runs hourly, a renewed
                        // license brings servers back by the next tick.
                        foreach (var svr in servers)
                        {
                            string result1;
                            HttpSvcBLL.GetServerStatus(svr.ServerName, svr.Uda04, out result1);
                            if (result1 == "STOP")
                            {
                                HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "START", out result1);
                            }
                        }
                        ServiceControllerFunctions.StartService("PrintSolvimexLoader", 60000);
                    }
                }
                else
                {
                    bool isRegCodeExpired = false;

                    var servers2 = ServersBLL.GetServers();
                    var reg = OptionBLL.GetRegInfo();
                    // Here the license comes from the stored registration code instead of
                    // GetRegCode.
                    var regInfo = Utility.GetRegInfo(reg.RegCode);
                    // A trial version, or an empty RegCode, skips the machine-code check. For any
                    // other code, a result of "1" marks the license invalid, and the date checks
                    // are skipped.
                    if (!regInfo.CompanyName.Equals("Trial Version") && !string.IsNullOrEmpty(regInfo.RegCode))
                    {
                        string iResult = Utility.CheckMachineCode(regInfo.MachineCode);
                        if (iResult == "1")
                        {
                            isRegCodeExpired = true;
                            log.Warn("Invalid license! Invalid machine code!!");
                        }
                    }

                    if (!isRegCodeExpired)
                    {
                        DateTime dtExpDate;
                        DateTime dtDeadlineDate;
                        if (string.IsNullOrEmpty(regInfo.CompanyName) || regInfo.CompanyName == "NULL")
                        {
                            log.Warn("License was inccorect.");
                            dtExpDate = DateTime.Now.AddDays(-1);
                            dtDeadlineDate = DateTime.Now.AddDays(-1);
                        }
                        else
                        {
                            log.Debug("Get ExpDate from regcode. regInfo.ExpDate=" + regInfo.ExpDate
                                + ". regInfo.DeadLineDate=" + regInfo.DeadLineDate);
                            // Unlike the registration-dog branch, a missing ExpDate here counts as
                            // expired. A missing DeadLineDate still counts as tomorrow, meaning no
                            // limit.
                            if (string.IsNullOrEmpty(regInfo.ExpDate))
                            {
                                log.Warn("Get ExpDate from regcode Error. regInfo.ExpDate=" + regInfo.ExpDate);
                                dtExpDate = DateTime.Now.AddDays(-1);
                            }
                            else if (!DateTime.TryParse(regInfo.ExpDate, out dtExpDate))
                            {
                                log.Warn("Get ExpDate from regcode Error. regInfo.ExpDate=" + regInfo.ExpDate);
                                dtExpDate = DateTime.Now.AddDays(-1);
                            }
                            if (string.IsNullOrEmpty(regInfo.DeadLineDate))
                            {
                                dtDeadlineDate = DateTime.Now.AddDays(1);
                            }
                            else if (!DateTime.TryParse(regInfo.DeadLineDate, out dtDeadlineDate))
                            {
                                log.Warn("Get DeadLineDate from regcode. regInfo.DeadLineDate=" + regInfo.DeadLineDate);
                                dtDeadlineDate = DateTime.Now.AddDays(-1);
                            }
                        }
                        // Uses the same rule as the dog branch: both dates must be today or later.
                        if (!(dtExpDate.Date >= DateTime.Now.Date && dtDeadlineDate.Date >= DateTime.Now.Date))
                        {
                            isRegCodeExpired = true;
                            log.Warn("License has Expird[Reg Code]. ExpDate=" + regInfo.ExpDate + ", DeadlineDate=" + regInfo.DeadLineDate);
                        }
                    }

                    // The stop and start handling matches the dog branch, applied to the list read
                    // in this branch.
                    if (isRegCodeExpired)
                    {
                        foreach (var svr in servers2)
                        {
                            string result1;
                            HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "STOP", out result1);
                            if (result1 != "\"Y\"")//使用http方式，调用end success，如果不成功，则认为是pm版本较早，需要用http的导致停止方法（不需要resend）
                            {
                                StopMonitor(svr);
                            }
                        }
                        ServiceControllerFunctions.StopService("PrintSolvimexLoader", 60000);
                    }
                    else
                    {
                        foreach (var svr in servers2)
                        {
                            string result1;
                            HttpSvcBLL.GetServerStatus(svr.ServerName, svr.Uda04, out result1);
                            if (result1 == "STOP")
                            {
                                HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "START", out result1);
                            }
                        }

                        ServiceControllerFunctions.StartService("PrintSolvimexLoader", 60000);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("CheckRegCode Error.", ex);
            }
        }

        /// <summary>
        /// 过期停止Monitor
        /// </summary>
        /// <param name="server"></param>
        private void StopMonitor(ServersEntity server)
        {
            // Posts a "license_expired" HttpMsg to each server on port Uda02. DoCompress and
            // CleanContent use Uda04 with an 8100 fallback instead. Request errors are only
            // logged.
            HttpMsg msg = new HttpMsg();
            msg.MsgType = "license_expired";
            msg.Value = string.Empty;
            string data = Utility.GetSerializerJson<HttpMsg>(msg);

            HttpHelper http = new HttpHelper();
            http.HttpUrl = string.Format("http://{0}:{1}/", server.ServerName, server.Uda02); ;
            http.Method = "POST";
            http.Data = data;
            try
            {
                var result = http.Request();
            }
            catch (Exception ex)
            {
                log.Error("License Expired Request Error.", ex);
            }
        }

        #endregion

        /// <summary>
        /// 检查是否超过打印机最大数
        /// </summary>
        /// <param name="obj"></param>
        private void CheckMaxPrinters(object obj)
        {
            // This callback has no try/catch, so an exception from any BLL or Utility call leaves
            // the method.
            bool isExpired = false;

            var servers = ServersBLL.GetServers();
            var reg = OptionBLL.GetRegInfo();
            var regInfo = Utility.GetRegInfo(reg.RegCode);
            // MaxPrinters 0 means no limit. In that case the printer count is not read and servers
            // are not stopped.
            int maxPrinters = regInfo.MaxPrinters;
            int printersCount = 0;
            if (maxPrinters != 0)
            {
                printersCount = PrintersBLL.GetPrintersCount();
                // Only a count strictly above the limit stops servers. For example, with a limit
                // of 10, ten printers are allowed and eleven are not.
                if (printersCount > maxPrinters)
                {
                    isExpired = true;
                }
            }

            // Servers are sent STOP, with StopMonitor when the reply isn't the quoted "Y". Unlike
            // CheckRegCode, no service is stopped here.
            if (isExpired)
            {
                log.Warn(string.Format("The count of printers ({0}) has reach the Maximum Printers limit ({1}), so stop Print Monitor Service.", printersCount, maxPrinters));
                //停用Monitor
                foreach (var svr in servers)
                {
                    string result1;
                    HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "STOP", out result1);
                    if (result1 != "\"Y\"")
                    {
                        StopMonitor(svr);
                    }
                }
            }
            else
            {
                // Under the limit, servers reporting "STOP" are sent START.
                foreach (var svr in servers)
                {
                    string result1;
                    HttpSvcBLL.GetServerStatus(svr.ServerName, svr.Uda04, out result1);
                    if (result1 == "STOP")
                    {
                        HttpSvcBLL.ServerControl(svr.ServerName, svr.Uda04, "START", out result1);
                    }
                }
            }
        }

        #region 清除日志内容##公共方法##CleanContent

        private void CleanContent(object obj)
        {
            try
            {
                // Each server has its own clean rule: Uda05 holds the period code and Uda06 the
                // last clean time.
                List<ServersEntity> servers = ServersBLL.GetServers();
                DateTime lastDate;
                foreach (var svr in servers)
                {
                    try
                    {
                        // An empty or "N" Uda05 turns cleaning off for that server.
                        if (string.IsNullOrEmpty(svr.Uda05) || svr.Uda05 == "N")
                        {
                            continue;
                        }
                        else
                        {
                            // An unreadable or missing Uda06 counts as one period ago for Y and H
                            // and as yesterday otherwise, so a server with no history is cleaned on
                            // its first eligible day.
                            if (!DateTime.TryParse(svr.Uda06 ?? string.Empty, out lastDate)) lastDate = svr.Uda05 == "Y" ? DateTime.Now.AddYears(-1) : svr.Uda05 == "H" ? DateTime.Now.AddMonths(-6) : DateTime.Now.AddDays(-1);
                            // The date check keeps cleaning to at most once per calendar day per
                            // server. D runs every day, W on Mondays, and M on day 1. Y runs when
                            // the last clean's month plus one year is this month, e.g. March to
                            // the next March. H uses the same rule with six months, e.g. March to
                            // September. Q uses the same quarter rule as the quota reset.
                            if (lastDate.Date != DateTime.Now.Date)
                                if (svr.Uda05 == "D" || (svr.Uda05 == "W" && DateTime.Now.DayOfWeek == DayOfWeek.Monday)
                                    || (svr.Uda05 == "M" && DateTime.Now.Day == 1)
                                    || svr.Uda05 == "Y" && Convert.ToDateTime(lastDate.ToString("yyyy-MM-01")).AddYears(1) == Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01"))
                                    || (svr.Uda05 == "Q" && Convert.ToDateTime(lastDate.ToString("yyyy-MM-01")) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")) && (((lastDate.Month - 1) / 3) < ((DateTime.Now.Month - 1) / 3) || lastDate.Year < DateTime.Now.Year))
                                    || svr.Uda05 == "H" && Convert.ToDateTime(lastDate.ToString("yyyy-MM-01")).AddMonths(6) == Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")))
                                {
                                    // Posts a "CleanContent" HttpMsg to the server on Uda04, or
                                    // 8100 when Uda04 is empty.
                                    log.Info(string.Format("CleanContent Started,Server:{0}", svr.ServerName));
                                    HttpMsg msg = new HttpMsg();
                                    msg.MsgType = "CleanContent";
                                    msg.Value = string.Empty;
                                    string data = Utility.GetSerializerJson<HttpMsg>(msg);

                                    HttpHelper http = new HttpHelper();
                                    http.HttpUrl = string.Format("http://{0}:{1}/", svr.ServerName,
                                        (string.IsNullOrEmpty(svr.Uda04) ? "8100" : svr.Uda04));
                                    http.Method = "POST";
                                    http.Data = data;
                                    try
                                    {
                                        var result = http.Request();
                                        // The timestamp, server update and database clean happen
                                        // only after the request returns without an exception. A
                                        // failed request leaves Uda06 unchanged, so the next tick
                                        // tries again. Only the date part matters to the same-day
                                        // check, so the 12-hour "hh" field does not affect it.
                                        svr.Uda06 = DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
                                        ServersBLL.UpdateServer(svr);
                                        PrintLogsBLL.CleanPrintContent(svr.ServerID);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error("Do CleanContent Request Error.", ex);
                                    }
                                }
                        }
                    }
                    catch (Exception e2)
                    {
                        log.Error(string.Format("Clean Content Error.Server={0}", svr.ServerName), e2);
                    }
                }
            }
            catch (Exception e3)
            {
                log.Error("Clean Content Error.", e3);
            }
        }
        #endregion

        #region 检测读卡器的IP##ActivePingCardReader##私有方法

        /// <summary>
        /// Set to false while a run is in progress and back to true at the end, so a callback that
        /// starts during a run returns at once.
        /// </summary>
        private bool needActivePingCardReader = true;//防止进程重复执行ping功能

        private void ActivePingCardReader(object obj)
        {
            log.Info("Begin to ping card reader.");

            if (!needActivePingCardReader)
            {
                return;
            }

            // Without Active_PingCardReader nothing is pinged. The same value is also the timer
            // period set in Run.
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["Active_PingCardReader"]))
            {
                return;
            }

            StringBuilder sbMailMsg = new StringBuilder();//保存需要发送的ping失败的信息

            try
            {
                // A missing or invalid Active_PingCount gives 4.
                var iPingCount = 4;
                // A missing or invalid Active_PingCount gives 4.
                if (!int.TryParse(ConfigurationManager.AppSettings["Active_PingCount"], out iPingCount)) iPingCount = 4;
                needActivePingCardReader = false;
                List<PrintersEntity> listPrinters = PrintersBLL.GetAllPrintersHaveCardReaderIP();

                if (listPrinters != null && listPrinters.Count > 0)
                {
                    foreach (var printer in listPrinters)
                    {
                        // Each printer gets up to pingCount attempts with a 200 ms timeout each,
                        // and the loop stops at the first success. For example, with 4 attempts,
                        // an unreachable reader takes 4 failed pings.
                        var pingCount = iPingCount;
                        try
                        {
                            System.Net.NetworkInformation.Ping pingSender = new Ping();
                            for (int i = 0; i < pingCount; i++)
                            {
                                //链接读卡器的IP（），如果能链接通，则标记为online
                                System.Net.NetworkInformation.PingReply reply = pingSender.Send(printer.CardReaderURI, 200);//超时时间可以自己设置
                                if (reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                                {
                                    log.Warn(string.Format("Ping card reader ip:{0} error. Ping status is {1}.", printer.CardReaderURI, reply.Status));
                                }
                                else
                                {
                                    log.Info(string.Format("Ping card reader ip:{0} success.", printer.CardReaderURI));
                                    break;
                                }

                                //判断是否是发送邮件
                                if (i == iPingCount - 1)
                                {
                                    // Only after the final failed attempt, and only when
                                    // PingCardReader_SendMail is "Y", is a line added to the
                                    // collected failure text, followed by "<br>".
                                    if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["PingCardReader_SendMail"]) && ConfigurationManager.AppSettings["PingCardReader_SendMail"] == "Y")
                                    {
                                        sbMailMsg.Append(string.Format("Ping card reader ip:{0} error. Ping status is {1}.", printer.CardReaderURI, reply.Status)).Append("<br>");
                                    }
                                }
                            }
                        }
                        catch (Exception e2)
                        {
                            // An exception for one printer, for example from Ping.Send, is logged
                            // as a warning, and the loop goes on with the next printer.
                            log.Warn(string.Format("Ping card reader ip:{0} error. Error is {1}.",
                                printer.CardReaderURI, e2.Message));
                        }
                    }
                }
                else
                {
                    log.Info("There is no printer with card reader.");
                }


            }
            catch (Exception e3)
            {
                log.Warn(string.Format("Ping card reader error:{0}.",
                        e3.Message));
            }

            // When any failure text was collected, an Info entry is written to the log.
            if (!string.IsNullOrEmpty(sbMailMsg.ToString()))
            {
                log.Info(string.Format("Send mail! Ping card reader ip error!"));
            }
            // This is reached after both the normal path and the caught-exception path, so the
            // flag always comes back to true and later ticks can ping again.
            needActivePingCardReader = true;

        }

        #endregion

        #region Transfer and Delete
        /// <summary>
        /// Transfers the and delete SPL.
        /// </summary>
        private void TransferFile()
        {
            try
            {
                // GetConfigValue returns an empty string for a missing key, so the comparison
                // needs no null check, and only the exact value "On" enables transfer.
                var value = GetConfigValue("TransferAndDeleteSPL_Switch");
                if (value == "On")
                {
                    // A missing setting gives -1, so the transfer is not started.
                    var beginTime = GetTime("TransferAndDeleteSPL_FirtTime", -1);
                    if (beginTime >= 0)
                    {
                        // The check interval becomes the timer period. A value of 0 gives a single
                        // run after beginTime.
                        var interval = GetTime("TransferAndDeleteSPL_CheckTime", -1);
                        if (interval >= 0)
                        {
                            var type = GetConfigValue("TransferAndDeleteSPL_Type");
                            // Only the types D, M and Y start the transfer. Any other value leaves
                            // the feature off without logging an error.
                            if (new[] { "D", "M", "Y" }.Contains(type))
                            {
                                //先改变处理周期
                                var tsetting = OptionBLL.GetSettingByF0(Constant.TransferAndDelete);
                                if (tsetting == null)
                                {
                                    tsetting = new SettingsEntity();
                                    tsetting.F0 = Constant.TransferAndDelete;
                                    tsetting.F2 = DateTime.Now.ToShortDateString();
                                }
                                tsetting.F1 = type;
                                OptionBLL.SaveSetting(tsetting);

                                var tTransferFiles = new TransferFiles_Schedule();
                                TimerCallback tTransferFilesCallback = tTransferFiles.TaskRun;
                                // The first run happens after beginTime ms, and later runs every
                                // interval ms.
                                _timerTransferFiles = new Timer(tTransferFilesCallback, null, beginTime, interval);
                            }

                        }
                    }
                }

                // This line is logged whether or not the transfer timer was created.
                log.Info("Transfer Files running.");

            }
            catch (Exception ex)
            {
                log.Error("Transfer Files error.", ex);
            }
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <param name="configName">Name of the config.</param>
        /// <param name="defaultTime">The default time.</param>
        /// <returns>System.Int64.</returns>
        private long GetTime(string configName, long defaultTime)
        {
            // A missing or unparsable value returns the passed default.
            var value = ConfigurationManager.AppSettings[configName] ?? "";
            long time;
            return long.TryParse(value, out time) ? time : defaultTime;
        }

        /// <summary>
        /// Gets the config value.
        /// </summary>
        /// <param name="configName">Name of the config.</param>
        /// <returns>System.String.</returns>
        private string GetConfigValue(string configName)
        {
            // A missing key gives an empty string instead of null.
            return ConfigurationManager.AppSettings[configName] ?? "";
        }
        #endregion
    }
}
