/*
 * Runs the data server's manual-delete endpoints against seeded Users, Groups, ProjectInfo and
 * PrintLogs rows, posting JSON bodies through the shared fixture and reading the results back with
 * SQL. Each test seeds a charged job and posts a delete. It then checks the refunded job, page and
 * cost counters, the returned quota and the log's new status. The same delete is posted again to
 * show that a job is refunded only once. One case turns the charge-only-on-project setting on for
 * its own duration and turns it off again in a finally block.
 */
using System;
using Xunit;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// A job deleted by hand is marked deleted and its cost refunded to the user, his group and the project.
    /// </summary>
    [Collection("DataServer")]
    public class ManualDeleteTests
    {
        private readonly DataServerFixture _f;

        public ManualDeleteTests(DataServerFixture f)
        {
            _f = f;
        }

        /// <summary>
        /// Seeds a pending log of 10 pages at the given cost, so each job refunded in these tests
        /// takes one job, 10 pages and that cost off the totals.
        /// </summary>
        private void PrintLog(string guid, int user, int group, string project, decimal cost)
        {
            _f.Insert("PrintLogs", "FunctionGUID,UserID,GroupID,TotalPages,TotalCost,Status,ProjectID,SubmitTime", guid, user, group, 10, cost, "P", project, DateTime.Now);
        }

        /// <summary>
        /// Reads one row's job, page and cost counters as one jobs/pages/cost string, such as
        /// 2/20/5.00. The table and key column are spliced into the SQL, and the id is bound to the
        /// placeholder.
        /// </summary>
        private string Totals(string table, string key, int id)
        {
            var row = _f.Db.Query("SELECT TotalJobs, TotalPages, TotalCost FROM `" + table + "` WHERE " + key + "=?", id).Rows[0];
            return string.Format("{0:0}/{1:0}/{2:0.00}", row[0], row[1], row[2]);
        }

        [Fact]
        public void ManualDeleteJob_MarksTheLogAndRefundsUserGroupAndProjectOnce()
        {
            int group = _f.Insert("Groups", "GroupName,TotalJobs,TotalPages,TotalCost", "G-J4", 3, 30, 7.5);
            int user = _f.Insert("Users", "UserName,GroupID,TotalJobs,TotalPages,TotalCost,CurrentQuota", "j4", group, 3, 30, 7.5, 2.5);
            int project = _f.Insert("ProjectInfo", "ProjectName,TotalJobs,TotalPages,TotalCost", "Proj4", 1, 10, 2.5);
            PrintLog("J4-JOB-000000001", user, group, project.ToString(), 2.5m);

            // The JobID carries a tail after the 16-character log key. The asserts on
            // J4-JOB-000000001 below show that the server finds the log by that leading part.
            string body = "{\"MsgType\":\"Manual_delete\",\"JobID\":\"J4-JOB-000000001-and-more\"}";
            Assert.Equal("\"NA\"", _f.Post("ManualDeleteJob", body));
            // The seeded 3/30/7.5 minus the 1/10/2.5 job gives 2/20/5.00 for both user and group.
            // The quota rises from 2.5 by the 2.5 refund to 5.0000, and the project's 1/10/2.5
            // falls to 0/0/0.00.
            Assert.Equal("2/20/5.00", Totals("Users", "UserID", user));
            Assert.Equal("5.0000", _f.Scalar("SELECT CurrentQuota FROM Users WHERE UserID=?", user).ToString());
            Assert.Equal("2/20/5.00", Totals("Groups", "GroupID", group));
            Assert.Equal("0/0/0.00", Totals("ProjectInfo", "ProjectID", project));
            // The deleted log keeps its row: it is marked D, given the manual-delete description,
            // and its cost is set to zero.
            var log = _f.Db.Query("SELECT Status, ResultDesc, TotalCost FROM PrintLogs WHERE FunctionGUID='J4-JOB-000000001'").Rows[0];
            Assert.Equal("D", log[0]);
            Assert.Equal("Manual Delete Job", log[1]);
            Assert.Equal(0m, Convert.ToDecimal(log[2]));

            // A second identical post still answers NA but leaves the totals where they were, so
            // each log is refunded once.
            Assert.Equal("\"NA\"", _f.Post("ManualDeleteJob", body));
            Assert.Equal("2/20/5.00", Totals("Users", "UserID", user));
            // A message type other than Manual_delete is answered NA, while a body that is not
            // JSON gets DEL.
            Assert.Equal("\"NA\"", _f.Post("ManualDeleteJob", "{\"MsgType\":\"other\",\"JobID\":\"J4-JOB-000000001\"}"));
            Assert.Equal("\"DEL\"", _f.Post("ManualDeleteJob", "not json"));

            // charged on projects only: a project job never charged the group, so the group keeps its totals
            _f.Db.Sql("UPDATE Settings SET F1='Y' WHERE F0='EnableChargeOnlyOnProject'");
            try
            {
                // With the setting on, this 1.0 job of 10 pages takes the user from 2/20/5.00 to
                // 1/10/4.00. The group stays at 2/20/5.00, and the project, already at zero, goes
                // to -1/-10/-1.00.
                PrintLog("J4-PROJECT-00001", user, group, project.ToString(), 1m);
                Assert.Equal("\"NA\"", _f.Post("ManualDeleteJob", "{\"MsgType\":\"Manual_delete\",\"JobID\":\"J4-PROJECT-00001\"}"));
                Assert.Equal("1/10/4.00", Totals("Users", "UserID", user));
                Assert.Equal("2/20/5.00", Totals("Groups", "GroupID", group));
                Assert.Equal("-1/-10/-1.00", Totals("ProjectInfo", "ProjectID", project));
            }
            finally
            {
                // This runs in finally so that later tests sharing the fixture see the setting
                // off, even if an assert above fails.
                _f.Db.Sql("UPDATE Settings SET F1='N' WHERE F0='EnableChargeOnlyOnProject'");
            }
        }

        [Fact]
        public void ManualDeleteJobShared_TellsTheSentinelAndRefunds()
        {
            // The user starts at 1/10/1.5 with no quota left, which matches the single 1.5 log
            // seeded below.
            int user = _f.Insert("Users", "UserName,GroupID,TotalJobs,TotalPages,TotalCost,CurrentQuota", "j4s", 1, 1, 10, 1.5, 0);
            int printer = _f.Insert("Printers", "PrinterName,ServerID", "P-J4S", _f.ServerId);
            // A queued job on a printer of the fixture's own server gives the data server a job to
            // send delete_job for.
            _f.Insert("PrintQueue", "QUEUE_ID,QUEUE_TYPE,USERID,USER_NAME,PRINTERID,PRINT_SERVER,SUBMIT_TIME", "J4-SHARED-000001", "C", user, "j4s", printer, "localhost", DateTime.Now);
            PrintLog("J4-SHARED-000001", user, 1, null, 1.5m);

            Assert.Equal("\"NA\"", _f.Post("ManualDeleteJobShared", "{\"MsgType\":\"Manual_delete_shared\",\"JobID\":\"J4-SHARED-000001\"}"));
            // Waits until the fixture's print server has received a message that names the job.
            string sent = _f.PrintServer.WaitFor("J4-SHARED-000001");
            Assert.Contains("\"MsgType\":\"delete_job\"", sent);
            Assert.Equal("0/0/0.00", Totals("Users", "UserID", user));
            // The quota of 0 plus the 1.5 refund gives 1.5000, and the counters drop to 0/0/0.00.
            Assert.Equal("1.5000", _f.Scalar("SELECT CurrentQuota FROM Users WHERE UserID=?", user).ToString());
            Assert.Equal("D", _f.Scalar("SELECT Status FROM PrintLogs WHERE FunctionGUID='J4-SHARED-000001'"));

            // A second delete of the same job refunds nothing more.
            Assert.Equal("\"NA\"", _f.Post("ManualDeleteJobShared", "{\"MsgType\":\"Manual_delete_shared\",\"JobID\":\"J4-SHARED-000001\"}"));
            Assert.Equal("1.5000", _f.Scalar("SELECT CurrentQuota FROM Users WHERE UserID=?", user).ToString());
        }
    }
}
