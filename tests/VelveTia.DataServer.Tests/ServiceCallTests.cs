/*
 * Drives the data server's calls used by the print-server agent, MFP plug-ins and the export tool,
 * against rows seeded through the shared fixture. JSON calls go through the fixture's Get and
 * Post, and their replies are compared as raw text. Some of those replies are JSON-encoded
 * strings; the agent's are plain text. SOAP calls go through a WCF channel built by Soap over a
 * plain BasicHttpBinding. Several checks then read the database to show what a call wrote, and job
 * logs are looked up by the first 16 characters of the JobID.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Newtonsoft.Json;
using VelveTia.BO;
using VelveTia.Contracts;
using Xunit;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// The print-server agent's, plug-ins' and export tool's calls.
    /// </summary>
    [Collection("DataServer")]
    public class ServiceCallTests
    {
        private readonly DataServerFixture _f;

        public ServiceCallTests(DataServerFixture f)
        {
            _f = f;
        }

        /// <summary>
        /// Creates a client proxy for contract T at the fixture's port and the given service path.
        /// </summary>
        private T Soap<T>(string path)
        {
            return new ChannelFactory<T>(new BasicHttpBinding(), "http://localhost:" + DataServerFixture.Port + "/" + path).CreateChannel();
        }

        [Fact]
        public void GetPrinterList_GivesTheLicenceStateAndTheMonitoredServersPrinters()
        {
            // Only the monitored server's printers should come back. P-J7C sits on the server
            // marked N, and asking for that server gives an empty list.
            int on = _f.Insert("Servers", "ServerName,IsMonitored", "ps7", "Y");
            int off = _f.Insert("Servers", "ServerName,IsMonitored", "ps7off", "N");
            _f.Insert("Printers", "PrinterName,PrinterIP,ServerID", "P-J7A", "10.7.0.1", on);
            _f.Insert("Printers", "PrinterName,PrinterIP,ServerID", "P-J7B", "10.7.0.2", on);
            _f.Insert("Printers", "PrinterName,ServerID", "P-J7C", off);

            var list = JsonConvert.DeserializeObject<PrinterList>(_f.Post("GetPrinterList", "{\"ServerName\":\"ps7\"}"));
            Assert.Equal("RegEx", list.MsgType);
            Assert.Equal(new[] { "P-J7A", "P-J7B" }, list.Printers.Select(p => p.PrinterName).OrderBy(n => n).ToArray());
            Assert.Empty(JsonConvert.DeserializeObject<PrinterList>(_f.Post("GetPrinterList", "{\"ServerName\":\"ps7off\"}")).Printers);

            // GetRegInfo answers an empty JSON string here.
            Assert.Equal("\"\"", _f.Get("GetRegInfo"));
            // Setting the port for a known server answers Y and writes 9090 to its row. An unknown
            // server name answers N.
            Assert.Equal("\"Y\"", _f.Post("SetHttpServerPort", "{\"ServerName\":\"ps7\",\"ServerPort\":\"9090\"}"));
            Assert.Equal("9090", _f.Scalar("SELECT HttpServerPort FROM Servers WHERE ServerID=?", on));
            Assert.Equal("\"N\"", _f.Post("SetHttpServerPort", "{\"ServerName\":\"nowhere\",\"ServerPort\":\"1\"}"));
        }

        [Fact]
        public void CardIdTestConnectionPrintResultAndLexmark()
        {
            _f.Insert("Users", "UserName,GroupID,CardID", "j8", 1, "C-J8");
            // The card ID comes back as a JSON string. An unknown user gives an empty string, and
            // any MsgType other than CardId gives ERROR.
            Assert.Equal("\"C-J8\"", _f.Post("GetCardId", "{\"MsgType\":\"CardId\",\"UserName\":\"j8\"}"));
            Assert.Equal("\"\"", _f.Post("GetCardId", "{\"MsgType\":\"CardId\",\"UserName\":\"nobody\"}"));
            Assert.Equal("\"ERROR\"", _f.Post("GetCardId", "{\"MsgType\":\"Other\",\"UserName\":\"j8\"}"));

            Assert.Equal("\"Y\"", _f.Get("TestConnection"));
            _f.Insert("PrintLogs", "FunctionGUID,Status,SubmitTime", "J9-RESULT-000001", "P", DateTime.Now);
            // The JobID has a tail after its 16-character log key. The row is found by that key
            // and, as the query below requires, its Status becomes F and it takes the posted
            // description.
            _f.Post("PrintResult", "{\"JobID\":\"J9-RESULT-000001-x\",\"Status\":\"F\",\"ResultDesc\":\"Paper jam\"}");
            Assert.Equal("Paper jam", _f.Scalar("SELECT ResultDesc FROM PrintLogs WHERE FunctionGUID='J9-RESULT-000001' AND Status='F'"));

            // A form-encoded Lexmark request naming this user answers an empty JSON string.
            Assert.Equal("\"\"", _f.Post("LexmarkRequest", "UserName=j8&Printer=P1"));
        }

        /// <summary>
        /// Wraps the validation key, request type and any log objects in a PrintUsage envelope. The
        /// replies from this endpoint are plain text, not JSON-quoted.
        /// </summary>
        private string Agent(string key, string requestType, params object[] logs)
        {
            return _f.Post("AgentService", JsonConvert.SerializeObject(new { PrintUsage = new { Validate = key, RequestType = requestType, PrintLogs = logs } }));
        }

        [Fact]
        public void AgentService_ChecksItsKeyAndAnswersEachRequest()
        {
            // The agent key lives in Settings, and every request below except the first carries
            // it.
            _f.Db.Sql("UPDATE Settings SET F1='key10' WHERE F0='AgentKey'");
            // The Upgrade request answers with the contents of Pack.up in this folder, so the file
            // is written before the calls.
            Directory.CreateDirectory(_f.Db.InFolder("Avalon", "Upgrade"));
            File.WriteAllText(_f.Db.InFolder("Avalon", "Upgrade", "Pack.up"), "upgrade pack 5.1");
            _f.Insert("Printers", "PrinterName,ServerID", "P-J10", _f.ServerId);
            _f.Insert("Users", "UserName,GroupID,CurrentQuota", "j10", 1, 10);
            var job = new { PrintServerName = "localhost", PrinterName = "P-J10", UserName = "j10", JobID = "J10-CHECK-0000001", Pages = 1, Copies = 1 };
            var log2 = new { PrintServerName = "localhost", PrinterName = "P-J10", UserName = "j10", JobID = "J10-LOG-000000002", Pages = 2, Copies = 1 };

            // A wrong key gets Validate Error even for TestSpeed, which answers OK when the key
            // matches.
            Assert.Equal("Validate Error", Agent("wrong", "TestSpeed"));
            Assert.Equal("OK", Agent("key10", "TestSpeed"));
            Assert.Equal("5.0", Agent("key10", "Version"));
            Assert.Equal("upgrade pack 5.1", Agent("key10", "Upgrade"));
            // CheckJob for a known user with quota 10, on a printer of this server, answers WP.
            // The same check for an unknown user answers DEL.
            Assert.Equal("WP", Agent("key10", "CheckJob", job));
            Assert.Equal("DEL", Agent("key10", "CheckJob", new { PrintServerName = "localhost", PrinterName = "P-J10", UserName = "nobody", JobID = "J10-X", Pages = 1 }));
            Assert.Equal("OK", Agent("key10", "PrintLogs", log2));
            // The log is stored under the first 16 characters of its JobID, J10-LOG-00000000. Its
            // TotalPages is the posted Pages value of 2.
            Assert.Equal("2", _f.Scalar("SELECT TotalPages FROM PrintLogs WHERE FunctionGUID='J10-LOG-00000000'").ToString());
            // A body that is not JSON answers Error.
            Assert.Equal("Error", _f.Post("AgentService", "{broken"));
        }

        [Fact]
        public void PlugInService_AccountsHeldJobsCostsResultsAndLookupsOverSoap()
        {
            // The printer type and group 7 back the lookups by type and IP below. The user's quota
            // of 20 is both the balance read back and the starting point for the charge later on.
            int printer = _f.Insert("Printers", "PrinterName,PrinterIP,ServerID,PrinterType,PrinterGroupID", "P-J11", "10.11.0.1", _f.ServerId, "KonicaMinolta", "7");
            int user = _f.Insert("Users", "UserName,UserPassword,GroupID,CurrentQuota", "j11", "pw11", 1, 20);
            // A held job of 3 pages and 2 copies, queued for this user on this printer, is the
            // single job GetPausedPrintJobs returns.
            _f.Insert("PrintQueue", "QUEUE_ID,QUEUE_TYPE,JOB_NUM,USERID,USER_NAME,PRINTERID,PRINT_SERVER,DOCUMENT_TITLE,SUBMIT_TIME,TOTAL_PAGES,COPIES",
                "J11-HELD", "C", "11", user, "j11", printer, "localhost", "report.pdf", DateTime.Now, 3, 2);
            IPlugInService plugin = Soap<IPlugInService>("PluginSvc");

            Assert.True(plugin.UserValidate("j11", "pw11"));
            Assert.False(plugin.UserValidate("j11", "bad"));
            Assert.Equal("j11", plugin.GetAccountInfo("j11", "10.11.0.1").UserName);
            bool unlimited;
            Assert.Equal(20m, plugin.GetBalance(user, out unlimited));
            Assert.False(unlimited);
            Assert.Equal("CC", plugin.GetRoleBaseByUserName("j11"));
            Assert.Equal("P-J11", plugin.GetPrinterNameByPrinterIP("10.11.0.1"));
            Assert.Equal("10.11.0.1", plugin.GetPrinterIPByPrinterName("P-J11"));
            Assert.Equal("7", plugin.GetPrinterGroupidByPrinterIP("10.11.0.1"));
            Assert.Equal("P-J11", plugin.GetPrintersByPrinterType("KonicaMinolta")["10.11.0.1"]);

            decimal mono = 0, color = 0, paper = 0;
            var info = new PrintInfo { PaperSize = "A4", Copies = 1, Duplex = "S", MonoPages = 10, ColorPages = 2 };
            // The three part costs come back through the ref arguments, and the total is their
            // sum: 1.0 + 1.0 + 0.6 = 2.6 for 10 mono and 2 colour simplex A4 pages.
            Assert.Equal(2.6m, plugin.GetTotalMonoColorPaperCost("10.11.0.1", info, ref mono, ref color, ref paper, "P"));
            Assert.Equal(new[] { 1.0m, 1.0m, 0.6m }, new[] { mono, color, paper });

            PausedPrintJob held = plugin.GetPausedPrintJobs("j11", "10.11.0.1").Single();
            Assert.Equal("report.pdf", held.DocumentName);
            // Deleting the held job sends delete_job to the fixture's print server and leaves a
            // log row described as Plug-in Deny Job.
            plugin.DeletePrintJob(held.JobID);
            Assert.Contains("delete_job", _f.PrintServer.WaitFor("J11-HELD"));
            Assert.Equal("Plug-in Deny Job", _f.Scalar("SELECT ResultDesc FROM PrintLogs WHERE FunctionGUID='J11-HELD'"));

            // The first amount, 1.5, is what gets charged: the quota goes from 20 to 18.5000 and
            // the log's TotalCost is 1.5000. The quota is polled with WaitFor rather than read
            // once.
            plugin.SendJobResultWithCost(new JobDetailPlugIn { JobID = "J11-COPY-0000001", JobType = "C", UserName = "j11", PrinterIP = "10.11.0.1", MonoPages = 4, Copies = 1 }, 1.5m, 1m, 0m, 0.5m);
            Assert.True(_f.WaitFor("18.5000", "SELECT CurrentQuota FROM Users WHERE UserID=?", user));
            Assert.Equal("1.5000", _f.Scalar("SELECT TotalCost FROM PrintLogs WHERE FunctionGUID='J11-COPY-0000001'").ToString());

            // The flag saved here is read straight back. A3 counts as large paper and A4 does not.
            plugin.SaveUserNameBaseOnMFP(true);
            Assert.True(plugin.UserNameBaseOnMFP());
            Assert.True(plugin.IsLargePaper("A3"));
            Assert.False(plugin.IsLargePaper("A4"));
        }

        [Fact]
        public void ExportSvc_ValidatesAdminsAndExportsPrintLogsOverSoap()
        {
            _f.Insert("Admins", "AdminName,AdminPWD", "admin12", "secret12");
            // The log's submit time falls inside the first search range below and before the start
            // of the second.
            _f.Insert("PrintLogs", "FunctionGUID,User,PrinterName,Document,Copies,TotalCost,Status,SubmitTime", "J12-LOG", "j12", "P-J12", "minutes.doc", 2, 0.4, "P", new DateTime(2026, 3, 1));
            IExport export = Soap<IExport>("ExportSvc");

            Assert.True(export.Validate("admin12", "secret12"));
            Assert.False(export.Validate("admin12", "wrong"));
            // The encrypted string for the admin must not contain the plain password.
            Assert.DoesNotContain("secret12", export.GetEncryptStr("admin12"));
            // With empty strings in the other filter arguments, the user filter and the date range
            // find exactly this one log.
            BOPrintLog log = export.GetPrintLog("j12", "", "", "", "", "", "", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)).Single();
            // The columns User and Document come back as UserName and DocumentName, Copies as an
            // int and TotalCost as a decimal.
            Assert.Equal(new object[] { "j12", "P-J12", "minutes.doc", 2, 0.4m }, new object[] { log.UserName, log.PrinterName, log.DocumentName, log.Copies, log.TotalCost });
            // A range that starts after the log's submit time finds nothing.
            Assert.Empty(export.GetPrintLog("j12", "", "", "", "", "", "", new DateTime(2026, 4, 1), new DateTime(2026, 12, 31)));
        }
    }
}
