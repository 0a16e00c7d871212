/*
 * Tests of SendJobInfo, through which the print-server agent reports each job. The data server
 * answers "NA" at once and then sends its decision, release_job or delete_job, to the capture
 * listener standing for the print server. Check posts a job and waits for that decision. The
 * assertions then read quotas, PrintLogs and PrintQueue to confirm charging, holding and logging.
 * Users, printers and configs are inserted with unique names because the database is shared across
 * the collection.
 */
using Newtonsoft.Json;
using Xunit;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// The print-server agent posts a job to SendJobInfo; the rule check's answer goes to the print server.
    /// </summary>
    [Collection("DataServer")]
    public class PrintJobTests
    {
        private readonly DataServerFixture _f;

        public PrintJobTests(DataServerFixture f)
        {
            _f = f;
        }

        /// <summary>
        /// Static counter, so each generated job gets a new Windows job number across tests; the
        /// resend case reuses its current value.
        /// </summary>
        private static int _jobNum = 100;

        /// <summary>
        /// A jobNum of 0 means the next counter value; a non-zero value repeats a known number.
        /// </summary>
        private string Job(string jobId, string user, string printer, int pages, int colorPages, string msgType = null, string server = "localhost", int jobNum = 0)
        {
            return JsonConvert.SerializeObject(new
            {
                MsgType = msgType, PrintServerName = server, PrinterName = printer, UserName = user, DocName = "doc " + jobId, JobID = jobId,
                JobIDWindows = jobNum == 0 ? ++_jobNum : jobNum, SubmitTime = "2026-12-13 09:00:00", Pages = pages, ColorPages = colorPages, Copies = 1, Duplex = 0,
                PageSize = "A4", ClientIP = "127.0.0.1", HostName = "pc1"
            });
        }

        /// <summary>Posts the job and returns what the print server was sent for it.</summary>
        private string Check(string jobId, string user, string printer, int pages, int colorPages)
        {
            // The reply is only an acknowledgement; the rule-check result is read from the
            // captured print-server request.
            Assert.Equal("\"NA\"", _f.Post("SendJobInfo", Job(jobId, user, printer, pages, colorPages)));
            return _f.PrintServer.WaitFor(jobId);
        }

        [Fact]
        public void SendJobInfo_ReleasesAPermittedJobChargesItAndOnlyLogsABackup()
        {
            _f.Insert("Printers", "PrinterName,ServerID", "P-J1", _f.ServerId);
            int user = _f.Insert("Users", "UserName,GroupID,CurrentQuota", "j1", 1, 10);

            string sent = Check("J1-JOB-0000000000001", "j1", "P-J1", 10, 2);
            Assert.Contains("\"MsgType\":\"release_job\"", sent);
            Assert.Contains("\"PrinterName\":\"P-J1\"", sent);
            // 8 mono pages at 0.1, 2 colour pages at 0.5, 10 sheets at 0.05
            Assert.Equal("7.7000", _f.Scalar("SELECT CurrentQuota FROM Users WHERE UserID=?", user).ToString());
            // 10 - 2.3 leaves 7.7 quota; PrintLogs keeps only the first 16 characters of the JobID
            // as FunctionGUID.
            Assert.Equal("2.3000", _f.Scalar("SELECT TotalCost FROM PrintLogs WHERE FunctionGUID='J1-JOB-000000000' AND Status='P'").ToString());

            // A Job_info_Backup message is only logged: a PrintLogs row appears but the quota
            // stays at 7.7.
            Assert.Equal("\"NA\"", _f.Post("SendJobInfo", Job("J1-BACKUP-00000000001", "j1", "P-J1", 4, 0, "Job_info_Backup")));
            Assert.True(_f.WaitFor("1", "SELECT COUNT(*) FROM PrintLogs WHERE FunctionGUID='J1-BACKUP-000000'"));
            Assert.Equal("7.7000", _f.Scalar("SELECT CurrentQuota FROM Users WHERE UserID=?", user).ToString());
        }

        [Fact]
        public void JobCheck_DeletesWithoutRightOrQuota_HoldsAuditedJobs_IgnoresUnmonitoredServers()
        {
            int printer = _f.Insert("Printers", "PrinterName,ServerID", "P-J1R", _f.ServerId);
            _f.Insert("Printers", "PrinterName,ServerID,IsClientAudit", "P-J1A", _f.ServerId, "Y");
            _f.Insert("Printers", "PrinterName,ServerID,IsCardAudit,IsFollowMe", "P-J1C", _f.ServerId, "Y", "Y");
            // Config 20 allows mono printing only; config 21 has quota type N, so its users are
            // not limited by quota.
            _f.Db.Sql("INSERT INTO Configs(ConfigID,ConfigName,ConfigType,IsDefault) VALUES (20,'MonoOnly','U','N'),(21,'Free','U','N')");
            _f.Db.Sql("INSERT INTO ConfigFunction(ConfigID,MonoPrint,ColorPrint) VALUES (20,'Y','N'),(21,'Y','Y')");
            _f.Db.Sql("INSERT INTO ConfigQuota(ConfigID,QuotaType) VALUES (20,'M'),(21,'N')");
            _f.Insert("Users", "UserName,GroupID,ConfigID,CurrentQuota", "j1mono", 1, 20, 10);
            _f.Insert("Users", "UserName,GroupID,CurrentQuota", "j1poor", 1, 0.5);
            _f.Insert("Users", "UserName,GroupID,ConfigID,CurrentQuota", "j1free", 1, 21, 0);
            _f.Insert("Users", "UserName,GroupID,CurrentQuota,IsClientAudit", "j1audit", 1, 10, "Y");

            Assert.Contains("delete_job", Check("J1-UNKNOWN-000000001", "nobody", "P-J1R", 1, 0));
            Assert.Contains("delete_job", Check("J1-COLOUR-0000000001", "j1mono", "P-J1R", 2, 1));
            Assert.Contains("release_job", Check("J1-MONO-000000000001", "j1mono", "P-J1R", 2, 0));
            // 10 pages cost 10 × 0.1 + 10 × 0.05 = 1.5, more than the 0.5 quota, so the job is
            // deleted.
            Assert.Contains("delete_job", Check("J1-POOR-000000000001", "j1poor", "P-J1R", 10, 0));
            // Quota type N releases the job although the quota is 0.
            Assert.Contains("release_job", Check("J1-FREE-000000000001", "j1free", "P-J1R", 10, 0));

            // held jobs leave the print queue and wait in PrintQueue for the client's confirmation or a card
            Assert.Contains("delete_job", Check("J1-AUDIT-00000000001", "j1audit", "P-J1A", 1, 0));
            Assert.Equal("P", _f.Scalar("SELECT QUEUE_TYPE FROM PrintQueue WHERE QUEUE_ID='J1-AUDIT-00000000001'"));
            // the same job sent again under a new ID (same number and submit time) only renames the held row
            Assert.Equal("\"NA\"", _f.Post("SendJobInfo", Job("J1-AUDIT-AGAIN-00001", "j1audit", "P-J1A", 1, 0, null, "localhost", _jobNum)));
            Assert.True(_f.WaitFor("P", "SELECT QUEUE_TYPE FROM PrintQueue WHERE QUEUE_ID='J1-AUDIT-AGAIN-00001'"));
            Assert.Equal("0", _f.Scalar("SELECT COUNT(*) FROM PrintQueue WHERE QUEUE_ID='J1-AUDIT-00000000001'").ToString());
            Assert.Contains("delete_job", Check("J1-CARD-000000000001", "j1mono", "P-J1C", 1, 0));
            // A printer with both card audit and follow-me holds the job as type "CF".
            Assert.Equal("CF", _f.Scalar("SELECT QUEUE_TYPE FROM PrintQueue WHERE QUEUE_ID='J1-CARD-000000000001'"));

            // "unmonitored" has no Servers row, so no decision is sent and nothing is logged.
            Assert.Equal("\"NA\"", _f.Post("SendJobInfo", Job("J1-OTHER-00000000001", "j1mono", "P-J1R", 1, 0, null, "unmonitored")));
            // WaitFor returns null only after its full 10 s wait.
            Assert.Null(_f.PrintServer.WaitFor("J1-OTHER-00000000001"));
            Assert.Equal("0", _f.Scalar("SELECT COUNT(*) FROM PrintLogs WHERE PrinterID=? AND FunctionGUID LIKE 'J1-OTHER%'", printer).ToString());
        }
    }
}
