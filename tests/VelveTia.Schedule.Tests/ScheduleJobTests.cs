/*
 * Runs the schedule service's jobs against the shared test database and checks the rows they leave
 * and the requests they send. Some tests start the whole service with setting overrides that make
 * one timer fire at once, and then poll with ScheduleService.WaitFor. Others call a single job
 * method directly on a new Schedule, passing null as the timer state. Print servers are Servers
 * rows whose ports point at a PrintServerListener; each listener records every request it gets and
 * can be given a scripted reply. Settings rows are replaced through SetSetting. Most tests first
 * empty the tables they assert on, because state carries over from one test to the next.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using VelveTia.Tests;
using Xunit;

namespace VelveTia.Schedule.Tests
{
    /// <summary>
    /// The schedule service's jobs, each run by the service under mono-service (or, where its timer waits a
    /// fixed minute, by the Schedule instance OnStart creates) against the test database; the print
    /// servers are loopback listeners.
    /// </summary>
    public class ScheduleJobTests
    {
        /// <summary>
        /// Every query in every test goes through this one install, so rows left by one test are
        /// seen by the next unless that test deletes them.
        /// </summary>
        private static TestInstall Db
        {
            get { return TestInstall.Current; }
        }

        private static object Scalar(string sql, params object[] args)
        {
            DataTable table = Db.Query(sql, args);
            // Gives null only when no row matches; a matched row whose value is SQL NULL gives
            // DBNull instead. The "user was deleted" checks below compare with null for that
            // reason: they test that the row is gone.
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        /// <summary>
        /// One print server row pointing at the listener (HTTP port Uda04, monitor port Uda02); returns its ServerID.
        /// </summary>
        private static int AddServer(PrintServerListener listener, string uda01 = "N", string uda05 = "", string uda06 = "")
        {
            // The same listener port goes into both Uda02 and Uda04, so HTTP and monitor traffic
            // reach the one listener. The tests pass an HH:mm time or "N" as Uda01 for compress,
            // and a mode plus a last-run time as Uda05/Uda06 for content cleaning.
            Db.Sql("INSERT INTO Servers(ServerName,Uda01,Uda02,Uda04,Uda05,Uda06) VALUES ('127.0.0.1',?,?,?,?,?)",
                uda01, listener.Port.ToString(), listener.Port.ToString(), uda05, uda06);
            // MAX(ServerID) is taken as the row just inserted, which holds while ids grow and no
            // other insert runs at the same time.
            return Convert.ToInt32(Scalar("SELECT MAX(ServerID) FROM Servers"));
        }

        private static void Call(object target, string method)
        {
            // Reaches the job methods whether or not they are public, and passes one null argument
            // as a timer callback would. If the method is missing, GetMethod returns null and the
            // call throws NullReferenceException. Exceptions thrown inside the method arrive
            // wrapped in TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, new object[] { null });
        }

        private static void SetSetting(string key, string value)
        {
            // Delete then insert leaves exactly one row for the key. The row's other columns go
            // back to their defaults, so callers that need F2 and up set them afterwards.
            Db.Sql("DELETE FROM Settings WHERE F0 = ?", key);
            Db.Sql("INSERT INTO Settings(F0,F1) VALUES (?,?)", key, value);
        }

        [Fact]
        public void StartsOnlyWithTheDatabase_TimersRunUntilStop()
        {
            string ini = Db.InFolder("bin", "SysConfig.ini");
            string good = File.ReadAllText(ini);
            // Appending a suffix to the database name makes the connection fail while every other
            // ini value stays valid.
            File.WriteAllText(ini, good.Replace("Database=" + Db.DbName, "Database=" + Db.DbName + "_missing"));
            try
            {
                using (var service = new ScheduleService())
                {
                    // The service has to stop on its own after the failed connection; if it never
                    // stops, WaitFor returns false.
                    Assert.True(ScheduleService.WaitFor(() => !service.Running));
                    Assert.Contains("connect my sql error.", service.Log);
                    Assert.DoesNotContain("Schedule service is runing normally.", service.Log);
                }
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave every later test
                // without a database.
                File.WriteAllText(ini, good);
            }

            Db.Sql("DELETE FROM PrintQueue");
            // Sets the limit to 60 seconds, so the job submitted an hour ago is well past it on
            // the first run.
            SetSetting("PauseJobOverTime", "60");
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('j1-old',?,'H')", DateTime.Now.AddHours(-1));
            // A due time of 0 runs the job as soon as the service starts, and the short period
            // makes it repeat during the waits below.
            var running = new ScheduleService("DeleteOverTimePrintQueue_DueTime", "0", "DeleteOverTimePrintQueue_Period", "500");
            using (running)
            {
                Assert.True(running.Started);
                Assert.True(ScheduleService.WaitFor(() => Db.Query("SELECT * FROM PrintQueue").Rows.Count == 0));
                // The timer repeats: a job that passes its limit later is denied too.
                Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('j1-new',?,'H')", DateTime.Now.AddSeconds(-59));
                Assert.True(ScheduleService.WaitFor(() => Db.Query("SELECT * FROM PrintQueue").Rows.Count == 0));
                Assert.Contains("Schedule service is runing normally.", running.Log);
                Assert.Contains("AutoSyncSchedule running.", running.Log);
            }
            // Disposing the service at the end of the using block stops it, and both stop messages
            // must then be in the log.
            Assert.Contains("Schedule Stopped.", running.Log);
            Assert.Contains("autoSyncSchedule Stopped.", running.Log);
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('j1-late',?,'H')", DateTime.Now.AddHours(-1));
            // The sleep gives a surviving timer time to tick. A count of 1 shows that the
            // over-limit job inserted after the stop was left alone.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(1, Db.Query("SELECT * FROM PrintQueue").Rows.Count);
        }

        [Fact]
        public void StopDisposesEveryTimerThatRunStarted()
        {
            // The Schedule as OnStart creates it, in a domain reading the service's .config.
            string config = Path.Combine(Path.GetTempPath(), Db.DbName, "stop-test.config");
            // Writes the service's .config to a temp path, so the Schedule in the new domain reads
            // the same appSettings the service would.
            ScheduleService.WriteConfig(config);
            // A separate AppDomain is needed because the configuration file is fixed per domain.
            // ApplicationBase is set to the folder of Schedule's assembly so its dependencies load
            // from there.
            AppDomain domain = AppDomain.CreateDomain("schedule", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(Schedule).Assembly.Location), ConfigurationFile = config });
            try
            {
                // RunAndStop runs inside the new domain, so its result comes back as a string
                // through SetData and GetData rather than as an object.
                domain.DoCallBack(RunAndStop);
                // Expects nine timer fields set by Run and nothing after the colon, meaning Stop
                // disposed all of them.
                Assert.Equal("9 started, still running: ", domain.GetData("timers"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void RunAndStop()
        {
            var schedule = new Schedule();
            schedule.Run();
            var timers = typeof(Schedule).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(System.Threading.Timer) && f.GetValue(schedule) != null).ToList();
            schedule.Stop();
            // Where is lazy: the disposal check runs inside string.Join below, which is already
            // after Stop.
            var running = timers.Where(f =>
            {
                try
                {
                    // Change throws ObjectDisposedException on a disposed timer; on a live one it
                    // returns true, so that field's name is listed. Moving a live timer an hour
                    // ahead keeps it from ticking again during the check.
                    return ((System.Threading.Timer)f.GetValue(schedule)).Change(3600000, 3600000);
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
            });
            AppDomain.CurrentDomain.SetData("timers", timers.Count + " started, still running: " + string.Join(",", running.Select(f => f.Name)));
        }

        [Fact]
        public void QuotaComesBackWhenItsPeriodRolledOver()
        {
            Db.Sql("DELETE FROM Users");
            Db.Sql("DELETE FROM ConfigQuota WHERE ConfigID = 31");
            // Config 31 gives type 'D' with a quota of 100 and a color quota of 20. The two users
            // differ only in when their quota was last updated, so only the one updated a day ago
            // has passed its period.
            Db.Sql("INSERT INTO ConfigQuota(ConfigID,QuotaType,QuotaValue,ColorPrintValue) VALUES (31,'D',100,20)");
            Db.Sql("INSERT INTO Users(UserName,ConfigID,CurrentQuota,CurrentColorPrintQuota,QuotaLastUpdate) VALUES ('today',31,3,1,?)", DateTime.Now);
            Db.Sql("INSERT INTO Users(UserName,ConfigID,CurrentQuota,CurrentColorPrintQuota,QuotaLastUpdate) VALUES ('yesterday',31,3,1,?)", DateTime.Now.AddDays(-1));
            using (new ScheduleService("SetQuota_DueTime", "0"))
            {
                // Waits for the rolled-over user's quota to go from 3 back to 100.
                Assert.True(ScheduleService.WaitFor(() => Convert.ToDecimal(Scalar("SELECT CurrentQuota FROM Users WHERE UserName = 'yesterday'")) == 100));
            }
            DataRow reset = Db.Query("SELECT * FROM Users WHERE UserName = 'yesterday'").Rows[0];
            Assert.Equal(20m, Convert.ToDecimal(reset["CurrentColorPrintQuota"]));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(reset["QuotaLastUpdate"]).Date);
            // The user updated today keeps 3, so the reset depends on the period and not on the
            // job running.
            Assert.Equal(3m, Convert.ToDecimal(Scalar("SELECT CurrentQuota FROM Users WHERE UserName = 'today'")));
        }

        [Fact]
        public void DeniesHeldJobsPastThePauseLimit()
        {
            Db.Sql("DELETE FROM PrintQueue");
            Db.Sql("DELETE FROM PrintLogs");
            SetSetting("PauseJobOverTime", "3600");
            // With a limit of 3600 s, 'over' at 3610 s is 10 s past it, and 'within' at 3500 s is
            // 100 s short of it.
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('over',?,'H')", DateTime.Now.AddSeconds(-3610));
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('within',?,'H')", DateTime.Now.AddSeconds(-3500));
            // Called directly with a null state, so no service or timer is involved.
            new Schedule().DeleteOverTimePrintQueue(null);
            Assert.Equal("within", Scalar("SELECT GROUP_CONCAT(QUEUE_ID) FROM PrintQueue"));
            // The denied job's PrintLogs row is found by its queue id stored in FunctionGUID.
            DataRow log = Db.Query("SELECT Status, ResultDesc FROM PrintLogs WHERE FunctionGUID = 'over'").Rows[0];
            Assert.Equal("D", log["Status"]);
            Assert.Equal("OverTime", log["ResultDesc"]);

            // A limit that is not a number counts as 12 hours.
            SetSetting("PauseJobOverTime", "soon");
            // 43210 s is 12 hours plus 10 seconds, so this job is over the fallback limit.
            // 'within', about 3500 s old by now, is under it and stays.
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('half-day',?,'H')", DateTime.Now.AddSeconds(-43210));
            new Schedule().DeleteOverTimePrintQueue(null);
            Assert.Equal("within", Scalar("SELECT GROUP_CONCAT(QUEUE_ID) FROM PrintQueue"));
        }

        [Fact]
        public void CompressIsPostedToTheServerWhoseTimeHasCome()
        {
            Db.Sql("DELETE FROM Servers");
            using (var due = new PrintServerListener())
            using (var other = new PrintServerListener())
            {
                // In the last five seconds of a minute, the test sleeps past the minute boundary
                // so the HH:mm written here still matches when CheckCompress reads the clock.
                if (DateTime.Now.Second > 55)
                {
                    System.Threading.Thread.Sleep(6000);
                }
                AddServer(due, DateTime.Now.ToString("HH:mm"));
                // Both servers that must not be contacted share the 'other' listener: one is five
                // minutes ahead and one has compress set to "N". One Empty check covers both.
                AddServer(other, DateTime.Now.AddMinutes(5).ToString("HH:mm"));
                AddServer(other, "N");
                new Schedule().CheckCompress(null);
                // The listener records each request as its path followed by its body, so this is
                // one Compress message posted to "/".
                Assert.Equal(new[] { "/ {\"MsgType\":\"Compress\",\"Value\":\"\"}" }, due.Requests);
                Assert.Empty(other.Requests);
            }
        }

        [Fact]
        public void CleanContentIsPostedAndTheServersContentCleared()
        {
            Db.Sql("DELETE FROM Servers");
            Db.Sql("DELETE FROM PrintLogs");
            Db.Sql("DELETE FROM PrintLogsContent");
            using (var listener = new PrintServerListener())
            {
                // 'daily' has mode D and last ran a day ago, so its cleaning is due. 'never' has
                // mode N and no time.
                int daily = AddServer(listener, "N", "D", DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss"));
                int never = AddServer(listener, "N", "N", "");
                foreach (int server in new[] { daily, never })
                {
                    Db.Sql("INSERT INTO PrintLogs(ServerID) VALUES (?)", server);
                    // Each content row is keyed to the PrintLogs row inserted just before it, so
                    // each server owns one content row.
                    Db.Sql("INSERT INTO PrintLogsContent(Pu_JobID,Pu_Content) VALUES (?,'text')", Scalar("SELECT MAX(JobID) FROM PrintLogs"));
                }
                using (new ScheduleService("CleanContent_DueTime", "0"))
                {
                    // Waits until one of the two content rows is left, which means one server's
                    // content was cleared.
                    Assert.True(ScheduleService.WaitFor(() => Db.Query("SELECT * FROM PrintLogsContent").Rows.Count == 1));
                }
                // Both servers share the listener, so a single request shows that only the due
                // server was sent CleanContent.
                Assert.Equal(new[] { "/ {\"MsgType\":\"CleanContent\",\"Value\":\"\"}" }, listener.Requests);
                // The due server's last-clean time in Uda06 is moved to today.
                Assert.Equal(DateTime.Today, DateTime.Parse((string)Scalar("SELECT Uda06 FROM Servers WHERE ServerID = ?", daily)).Date);
                // The content row that is left belongs to the server whose mode is N.
                Assert.Equal(never, Convert.ToInt32(Scalar("SELECT l.ServerID FROM PrintLogsContent c JOIN PrintLogs l ON l.JobID = c.Pu_JobID")));
            }
        }

        [Fact]
        public void XpsFilesAreFetchedTheirTextStoredAndRemoved()
        {
            Db.Sql("DELETE FROM Servers");
            Db.Sql("DELETE FROM PrintLogs");
            Db.Sql("DELETE FROM PrintLogsContent");
            byte[] xps = File.ReadAllBytes(Path.Combine(Db.RepoRoot, "001_XpsAnalyzer", "example", "job.xps"));
            using (var listener = new PrintServerListener())
            {
                // Only the request for xp0001 with type XPS gets the real file; every other
                // request gets bytes that do not parse as XPS.
                listener.Reply = (url, body) => url.Contains("file=xp0001&type=XPS") ? xps : Encoding.UTF8.GetBytes("not an xps file");
                int server = AddServer(listener);
                // An empty TransFlag marks a job as not yet transferred.
                string sql = "INSERT INTO PrintLogs(ServerID,ImgFileName,Uda01,TransFlag) VALUES (?,?,'XPS','')";
                Db.Sql(sql, server, "xp0001.spl");
                Db.Sql(sql, server, "xp0002.spl");
                Db.Sql(sql, server, "xp0003.spl");
                // PrintLogs was emptied first, so the smallest JobID is xp0001's. good + 2 is
                // taken as xp0003's id, which assumes the ids are consecutive.
                int good = Convert.ToInt32(Scalar("SELECT MIN(JobID) FROM PrintLogs"));
                // The third job's text is stored already: it is only marked as done.
                Db.Sql("INSERT INTO PrintLogsContent(Pu_JobID,Pu_Content) VALUES (?,'stored')", good + 2);
                using (var service = new ScheduleService("DueTime_TransferXPS", "0"))
                {
                    // Both the flags and the end-of-task log line are awaited, so the assertions
                    // below do not run while the task is mid-way.
                    Assert.True(ScheduleService.WaitFor(() => Db.Query("SELECT * FROM PrintLogs WHERE TransFlag = ''").Rows.Count == 0
                        && service.Log.Contains("TransferXPS_Schedule task end")));
                    Assert.Contains("<add key=\"AutoXps_TimeToRunScheduleSwitch\" value=\"on\" />", File.ReadAllText(service.ConfigPath));
                }
                // Traced per job: xp0001 is fetched and its text stored (1); xp0002's reply does
                // not parse (2); xp0003 already has content and is only marked (1).
                Assert.Equal("1,2,1", Scalar("SELECT GROUP_CONCAT(TransFlag ORDER BY JobID) FROM PrintLogs"));
                Assert.Contains("Confidential Report", (string)Scalar("SELECT Pu_Content FROM PrintLogsContent WHERE Pu_JobID = ?", good));
                // Two requests, not three: the job whose text was already stored is never fetched.
                Assert.Equal(2, listener.Requests.Count);
                // The downloaded files are removed from the local xp folder once they are
                // processed.
                Assert.Empty(Directory.GetFiles(Db.InFolder("Avalon", "Export", "PrintImage", "xp")));
            }
        }

        private static string Msg(string type)
        {
            // Builds a request exactly as a listener records it, with an empty Value.
            return "/ {\"MsgType\":\"" + type + "\",\"Value\":\"\"}";
        }

        [Fact]
        public void RefusedLicenceStopsThePrintServers_CodeAndDongle()
        {
            Db.Sql("DELETE FROM Servers");
            using (var stops = new PrintServerListener())
            using (var old = new PrintServerListener())
            {
                // An older print server does not answer "Y" to STOP and gets license_expired instead.
                old.Reply = (url, body) => Encoding.UTF8.GetBytes("\"N\"");
                AddServer(stops);
                AddServer(old);
                // The same refusal is run once for each RegType value, "0" and "1", and each run
                // adds its messages to both listeners.
                foreach (string regType in new[] { "0", "1" })
                {
                    SetSetting("RegType", regType);
                    Call(new Schedule(), "CheckRegCode");
                }
                // The listener with the default reply gets a single STOP on each run.
                Assert.Equal(new[] { Msg("STOP"), Msg("STOP") }, stops.Requests);
                // The "N" reply makes each run follow STOP with license_expired, which gives four
                // messages over the two runs.
                Assert.Equal(new[] { Msg("STOP"), Msg("license_expired"), Msg("STOP"), Msg("license_expired") }, old.Requests);
            }
        }

        [Fact]
        public void RefusedLicenceGrantsNoPrinters_StoppedServersAreNeverStarted()
        {
            Db.Sql("DELETE FROM Servers");
            using (var stopped = new PrintServerListener())
            {
                // Status requests are answered "STOP", so the server reports that it is already
                // stopped; every other request is answered "Y".
                stopped.Reply = (url, body) => Encoding.UTF8.GetBytes(body.Contains("Status") ? "STOP" : "\"Y\"");
                AddServer(stopped);
                Call(new Schedule(), "CheckMaxPrinters");
                // Only the STOP is sent; no start message follows, even though the server reports
                // itself stopped.
                Assert.Equal(new[] { Msg("STOP") }, stopped.Requests);
            }
        }

        private static string UserList()
        {
            // Renders each user as name/group/card, sorted by name, with an empty card shown as
            // nothing, so a whole import can be checked with one string. The inner join leaves out
            // users whose group row is gone.
            return (string)Scalar("SELECT GROUP_CONCAT(CONCAT(u.UserName,'/',g.GroupName,'/',IFNULL(u.CardID,'')) ORDER BY u.UserName) FROM Users u JOIN `Groups` g ON g.GroupID = u.GroupID");
        }

        [Fact]
        public void UsersAreImportedFromTheDatabaseAndTheDirectory_MissingOnesDeleted()
        {
            Db.Sql("DELETE FROM Users");
            Db.Sql("DELETE FROM `Groups` WHERE GroupName <> 'TempGroup'");
            // The plain group names match the source table; the backslash-prefixed ones are the
            // directory's OU groups.
            foreach (string group in new[] { "Sales", "IT", "velvetia\\Sales", "velvetia\\IT" })
            {
                Db.Sql("INSERT INTO `Groups`(GroupName,ConfigID) VALUES (?,1)", group);
            }
            Db.Sql("DROP TABLE IF EXISTS ImportSource");
            Db.Sql("CREATE TABLE ImportSource (login VARCHAR(50), fullname VARCHAR(50), grp VARCHAR(50), card VARCHAR(50), mail VARCHAR(50))");
            // The row whose group is 'Nowhere' matches no Groups row, so it is expected to be
            // skipped.
            Db.Sql("INSERT INTO ImportSource VALUES ('alice','Alice Smith','Sales','10001','alice@x'), ('bob','Bob Jones','Sales','10002','bob@x'), ('zed','Zed','Nowhere','10009','zed@x')");
            foreach (string user in new[] { "old:Sales", "itguy:IT", "gone:velvetia\\Sales" })
            {
                // Existing users: one in Sales who is missing from the source, one in IT, which
                // the source never mentions, and one in a directory group.
                Db.Sql("INSERT INTO Users(UserName,GroupID) SELECT ?,GroupID FROM `Groups` WHERE GroupName = ?", user.Split(':')[0], user.Split(':')[1]);
            }
            // Key/value pairs. The ImptDbInfo entries point the import at the test database
            // itself, and the ImptTableCol entries name the source table and its columns.
            string[] settings =
            {
                "AutoSyncStatus", "Y", "Impt_PeriodSet", "0", "ImptMode", "0", "UpdateExistsUser", "Y", "PropNameOFCardId", "employeeNumber",
                "ImptDbInfo0", "localhost", "ImptDbInfo1", "velvetia", "ImptDbInfo2", "velvetia", "ImptDbInfo3", Db.DbName, "ImptDbInfo4", "3306",
                "ImptTableCol0", "ImportSource", "ImptTableCol1", "login", "ImptTableCol2", "fullname", "ImptTableCol3", "grp", "ImptTableCol4", "card", "ImptTableCol5", "mail"
            };
            for (int i = 0; i < settings.Length; i += 2)
            {
                SetSetting(settings[i], settings[i + 1]);
            }

            // A MySQL source table (one query per mapped column): rows of unknown groups are skipped,
            // users of the source's groups that it no longer holds are deleted.
            SetSetting("Impt_AutoSyncMode", VelveTia.Common.Constant.ImptDbType[2]);
            // A last sync a day ago makes the next sync due.
            SetSetting("AutoSyncTime", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            using (new ScheduleService("AutoSyncInfo_DueTime", "0"))
            {
                // Waits until the Sales user missing from the source has been deleted.
                Assert.True(ScheduleService.WaitFor(() => Scalar("SELECT UserID FROM Users WHERE UserName = 'old'") == null));
            }
            // The two source users are imported with their cards and 'Nowhere' is skipped. The IT
            // user and the directory-group user are untouched because their groups do not come
            // from the source.
            Assert.Equal("alice/Sales/10001,bob/Sales/10002,gone/velvetia\\Sales/,itguy/IT/", UserList());
            Assert.Equal("Alice Smith", Scalar("SELECT UserFullName FROM Users WHERE UserName = 'alice'"));

            // The directory (slapd, OU mode): each group is an OU path of the domain.
            Environment.SetEnvironmentVariable("USERDNSDOMAIN", "127.0.0.1");
            // With the plain groups removed, only the directory's OU groups can receive users.
            Db.Sql("DELETE FROM `Groups` WHERE GroupName IN ('Sales','IT')");
            SetSetting("Impt_AutoSyncMode", VelveTia.Common.Constant.ImptMode[0]);
            SetSetting("AutoSyncTime", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            using (new ScheduleService("AutoSyncInfo_DueTime", "0"))
            {
                // Waits until the user in the directory group whom the directory does not hold has
                // been deleted.
                Assert.True(ScheduleService.WaitFor(() => Scalar("SELECT UserID FROM Users WHERE UserName = 'gone'") == null));
            }
            // Users come from the directory with the card attribute set above. The IT user no
            // longer shows because that group row was deleted.
            Assert.Equal("alice/velvetia\\Sales/10001,bob/velvetia\\Sales/10002,dave/velvetia\\IT/10004", UserList());
            // A successful run stamps AutoSyncTime with today.
            Assert.Equal(DateTime.Today, DateTime.Parse(OptionField("AutoSyncTime", "F1")).Date);

            // Mixed mode: a group the directory no longer holds fails the directory load, and the run stops
            // before the users of the directory's OUs are deleted.
            Db.Sql("INSERT INTO `Groups`(GroupName,ConfigID) VALUES (?,1)", "velvetia\\Gone");
            SetSetting("Impt_AutoSyncMode", VelveTia.Common.Constant.ImptMode[2]);
            // Called directly, so the exception reaches the test instead of being handled by a
            // timer.
            Assert.ThrowsAny<Exception>(() => new AutoSyncInfo().SaveUsrInfoSync());
            // The list matches the one before, so no user was deleted after the failed load.
            Assert.Equal("alice/velvetia\\Sales/10001,bob/velvetia\\Sales/10002,dave/velvetia\\IT/10004", UserList());
        }

        [Fact]
        public void SpoolFilesAreFetchedAndDeletedOnTheServerOncePerPeriod()
        {
            Db.Sql("DELETE FROM Servers");
            Db.Sql("DELETE FROM Printers");
            Db.Sql("DELETE FROM PrintLogs");
            SetSetting("TransferAndDelete", "D");
            // The last run recorded in F2 is yesterday, so the period is due. The update comes
            // after SetSetting because SetSetting resets F2.
            Db.Sql("UPDATE Settings SET F2 = ? WHERE F0 = 'TransferAndDelete'", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
            using (var listener = new PrintServerListener())
            {
                // Fetches of sp0003 get a null reply. Other content requests get "PCL of" plus the
                // URL. A delete naming sp0001 gets DONE, and any other delete gets BUSY.
                listener.Reply = (url, body) => url.Contains("file=sp0003") ? null
                    : Encoding.UTF8.GetBytes(url.StartsWith("/Content?") ? "PCL of " + url : body.Contains("sp0001") ? "DONE" : "BUSY");
                int server = AddServer(listener);
                // The printer's DPI of 600 is what appears as dpi in the fetch URL.
                Db.Sql("INSERT INTO Printers(ServerID,PrinterName,DPI) VALUES (?,'laser',600)", server);
                int printer = Convert.ToInt32(Scalar("SELECT MAX(PrinterID) FROM Printers"));
                foreach (string file in new[] { "sp0001.spl", "sp0002.spl", "sp0003.spl" })
                {
                    Db.Sql("INSERT INTO PrintLogs(ServerID,PrinterID,ImgFileName,TransFlag) VALUES (?,?,?,'')", server, printer, file);
                }
                using (new ScheduleService("TransferAndDeleteSPL_Switch", "On", "TransferAndDeleteSPL_FirtTime", "0"))
                {
                    // Five requests in all: fetch and delete for sp0001, fetch and refused delete
                    // for sp0002, and a failed fetch for sp0003, which is never sent a delete.
                    Assert.True(ScheduleService.WaitFor(() => listener.Requests.Count == 5 && DateTime.Parse(OptionField("TransferAndDelete", "F2")) == DateTime.Today));
                }
                // Fetched and deleted: done. Fetched, delete refused: left for the next period. Not fetched: done.
                Assert.Equal("1,,1", Scalar("SELECT GROUP_CONCAT(TransFlag ORDER BY JobID) FROM PrintLogs"));
                // The second request shows the delete follows the fetch of the same file.
                Assert.Equal("/ {\"MsgType\":\"Delete\",\"Value\":\"sp0001.spl\"}", listener.Requests[1]);
                string fetched = File.ReadAllText(Db.InFolder("Avalon", "Export", "PrintImage", "sp", "sp0001.spl"));
                // The listener replied with the URL it was asked for, so the stored file shows the
                // exact type, dpi and drive parameters.
                Assert.Equal("PCL of /Content?file=sp0001&type=PCLPS&dpi=600&drive=C", fetched);
            }
        }

        private static string OptionField(string key, string field)
        {
            // The field is spliced into the SQL text, so only a column name may be passed; the key
            // goes in as a parameter.
            return (string)Scalar("SELECT " + field + " FROM Settings WHERE F0 = ?", key);
        }

        [Fact]
        public void ReportSummaryIsSentOverFtpAndTheServerClientCollects()
        {
            Db.Sql("DELETE FROM PrintLogs");
            DateTime thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The summary covers the previous month, from its first day up to this month's first
            // day.
            DateTime start = thisMonth.AddMonths(-1);
            Db.Sql("DELETE FROM Settings WHERE F0 = 'ReportSummary'");
            // F3 'M' marks the period as monthly. F5 is the next run, F6 the period start, F7 the
            // last send time, F8 and F9 the FTP login, and F10 the transfer type.
            Db.Sql("INSERT INTO Settings(F0,F1,F2,F3,F4,F5,F6,F7,F8,F9,F10) VALUES ('ReportSummary','Server Client','127.0.0.1','M','00:00:00',?,?,?,'velvetiaftp','velvetiaftp','FTP')",
                thisMonth.ToString("yyyy-MM-dd HH:mm:ss"), start.ToString("yyyy-MM-dd HH:mm:ss"), start.AddDays(3).ToString("yyyy-MM-dd HH:mm:ss"));
            string sql = "INSERT INTO PrintLogs(UserID,`User`,GroupID,GroupName,PrinterID,PrinterName,ServerID,PrinterServer,TotalPages,TotalCost,Status,LogType,SubmitTime) VALUES (?,?,1,'Sales',1,'laser',1,'ps1',?,?,?,'P',?)";
            // Traced totals: the user with two 'P' jobs in the period has 3+2 = 5 pages in 2 jobs.
            // The other counts only the 7-page 'P' job, because the 'D' job is excluded by status
            // and the last job falls in this month. The server total is 5+7 = 12.
            Db.Sql(sql, 1, "alice", 3, 0.3m, "P", start.AddDays(2));
            Db.Sql(sql, 1, "alice", 2, 0.2m, "P", start.AddDays(5));
            Db.Sql(sql, 2, "bob", 7, 0.7m, "P", start.AddDays(5));
            Db.Sql(sql, 2, "bob", 9, 0.9m, "D", start.AddDays(5));
            Db.Sql(sql, 2, "bob", 9, 0.9m, "P", thisMonth.AddDays(1));
            // Another site's summary waiting on the FTP server for the collector.
            string day = start.ToString("yyyy-MM-dd");
            // The remote folder is named after the period start, the same folder the upload uses.
            string remote = Path.Combine("/srv/velvetia-ftp/PrintUsage/ReportSummary", day);
            if (Directory.Exists("/srv/velvetia-ftp/PrintUsage"))
            {
                Directory.Delete("/srv/velvetia-ftp/PrintUsage", true);
            }
            Directory.CreateDirectory(remote);
            File.WriteAllText(Path.Combine(remote, "site2.xml"), "<Root />");
            // Ownership is given to the FTP user so the collector can read and remove the waiting
            // file.
            TestInstall.Run("chown", "-R velvetiaftp /srv/velvetia-ftp/PrintUsage");
            // A refused upload keeps the period, so the next run sends the summary again.
            Db.Sql("UPDATE Settings SET F9 = 'wrong' WHERE F0 = 'ReportSummary'");
            new TransferReportSumXml().TaskRun(null);
            // F7 stays at its old value after the refused login.
            Assert.Equal(start.AddDays(3).ToString("yyyy-MM-dd HH:mm:ss"), OptionField("ReportSummary", "F7"));
            Db.Sql("UPDATE Settings SET F9 = 'velvetiaftp' WHERE F0 = 'ReportSummary'");
            string local = Db.InFolder("ReportSummary", day);
            using (new ScheduleService("SetQuota_DueTime", "0"))
            {
                // The service both uploads and collects; the wait ends when the other site's file
                // has moved from the FTP folder to the local one.
                Assert.True(ScheduleService.WaitFor(() => !File.Exists(Path.Combine(remote, "site2.xml")) && File.Exists(Path.Combine(local, "site2.xml"))));
            }
            // After collection, the only file left remotely is this site's upload.
            string sent = Directory.GetFiles(remote).Single();
            // The upload is named with the host name and today's date, each followed by an
            // underscore.
            Assert.StartsWith(System.Net.Dns.GetHostName() + "_" + DateTime.Today.ToString("yyyy-MM-dd") + "_", Path.GetFileName(sent));
            var xml = new System.Xml.XmlDocument();
            xml.Load(sent);
            Assert.Equal("alice:5:2,bob:7:1", string.Join(",", xml.SelectNodes("/Root/Users/User").Cast<System.Xml.XmlElement>()
                .Select(u => u["Name"].InnerText + ":" + u["TotalPages"].InnerText + ":" + u["TotalJobs"].InnerText).OrderBy(u => u)));
            Assert.Equal("12", xml.SelectSingleNode("/Root/Servers/Server/TotalPages").InnerText);
            // A successful send moves the next run one month ahead and the period start to this
            // month's first day.
            Assert.Equal(thisMonth.AddMonths(1).ToString("yyyy-MM-dd") + " 00:00:00", OptionField("ReportSummary", "F5"));
            Assert.Equal(thisMonth.ToString("yyyy-MM-dd") + " 00:00:00", OptionField("ReportSummary", "F6"));
            Assert.Equal(DateTime.Today, DateTime.Parse(OptionField("ReportSummary", "F7")).Date);
        }

        [Fact]
        public void CardReadersArePingedAMinuteAfterStart()
        {
            Db.Sql("DELETE FROM Printers");
            // One reader that answers, one host name that cannot resolve, and one printer with no
            // reader.
            Db.Sql("INSERT INTO Printers(PrinterName,CardReaderURI) VALUES ('near','127.0.0.1'), ('unknown','no-such-reader.invalid'), ('none','')");
            using (var service = new ScheduleService("Active_PingCardReader", "600000", "Active_PingCount", "2"))
            {
                // The second argument extends the wait, because the pings only start a minute
                // after startup.
                Assert.True(ScheduleService.WaitFor(() => service.Log.Contains("no-such-reader.invalid error"), 90));
                Assert.Contains("Ping card reader ip:127.0.0.1 success.", service.Log);
                // Counting the lines as well as finding the messages means an extra or repeated
                // ping would make the test fail.
                Assert.Equal(2, service.Log.Split('\n').Count(line => line.Contains("Ping card reader ip:")));
            }
        }
    }
}
