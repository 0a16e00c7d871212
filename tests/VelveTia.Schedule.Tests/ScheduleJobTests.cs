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
        private static TestInstall Db
        {
            get { return TestInstall.Current; }
        }

        private static object Scalar(string sql, params object[] args)
        {
            DataTable table = Db.Query(sql, args);
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        /// <summary>
        /// One print server row pointing at the listener (HTTP port Uda04, monitor port Uda02); returns its ServerID.
        /// </summary>
        private static int AddServer(PrintServerListener listener, string uda01 = "N", string uda05 = "", string uda06 = "")
        {
            Db.Sql("INSERT INTO Servers(ServerName,Uda01,Uda02,Uda04,Uda05,Uda06) VALUES ('127.0.0.1',?,?,?,?,?)",
                uda01, listener.Port.ToString(), listener.Port.ToString(), uda05, uda06);
            return Convert.ToInt32(Scalar("SELECT MAX(ServerID) FROM Servers"));
        }

        private static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, new object[] { null });
        }

        private static void SetSetting(string key, string value)
        {
            Db.Sql("DELETE FROM Settings WHERE F0 = ?", key);
            Db.Sql("INSERT INTO Settings(F0,F1) VALUES (?,?)", key, value);
        }

        [Fact]
        public void J1_StartsOnlyWithTheDatabase_TimersRunUntilStop()
        {
            string ini = Db.InFolder("bin", "SysConfig.ini");
            string good = File.ReadAllText(ini);
            File.WriteAllText(ini, good.Replace("Database=" + Db.DbName, "Database=" + Db.DbName + "_missing"));
            try
            {
                using (var service = new ScheduleService())
                {
                    Assert.True(ScheduleService.WaitFor(() => !service.Running));
                    Assert.Contains("connect my sql error.", service.Log);
                    Assert.DoesNotContain("Schedule service is runing normally.", service.Log);
                }
            }
            finally
            {
                File.WriteAllText(ini, good);
            }

            Db.Sql("DELETE FROM PrintQueue");
            SetSetting("PauseJobOverTime", "60");
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('j1-old',?,'H')", DateTime.Now.AddHours(-1));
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
            Assert.Contains("Schedule Stopped.", running.Log);
            Assert.Contains("autoSyncSchedule Stopped.", running.Log);
            Db.Sql("INSERT INTO PrintQueue(QUEUE_ID,SUBMIT_TIME,STATUS) VALUES ('j1-late',?,'H')", DateTime.Now.AddHours(-1));
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(1, Db.Query("SELECT * FROM PrintQueue").Rows.Count);
        }
    }
}
