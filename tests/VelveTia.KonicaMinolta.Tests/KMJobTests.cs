/*
 * Exercises KMHelper against the KonicaMinoltaStandIn SDK. Mfp holds each device's installed apps,
 * job log, received requests and OpenAPI settings, and raising an event on a listener plays a
 * press on the panel. Every test resets Mfp and seeds at least a printer through KMTestBed. It
 * then starts KMHelper's services and raises events on the auth, pull-print and scan listeners,
 * calls KMHelper's setup, removal, precondition or card-reader methods directly, or does both.
 * Calls to the data server, print server and mail server land on LoopbackServer and SmtpSink
 * instances that record them for the asserts. Each test uses its own device address.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KonicaMinoltaStandIn;
using Scan = KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using Xunit;

namespace VelveTia.KonicaMinolta.Tests
{
    /// <summary>
    /// The KM jobs through KMHelper and the services it starts, the stand-in SDK playing the MFP and its panel.
    /// </summary>
    public class KMJobTests
    {
        /// <summary>
        /// Fills the enhanced-auth screen with name, password and the print-all flag, then raises
        /// it on the auth listener. The test reads the handler's answer from the Response of the
        /// args returned.
        /// </summary>
        private static UserAuthenticateEventArgs Login(AuthServer auth, string user, string password, bool printAll = false)
        {
            UserAuthenticateEventArgs e = new UserAuthenticateEventArgs();
            e.Request.AuthenticationScreen.ScreenID = "ENHANCEDAUTH";
            e.Request.AuthenticationScreen.InputControlValues.Add("USERNAME", user);
            e.Request.AuthenticationScreen.InputControlValues.Add("USERPASSWORD", password);
            e.Request.AuthenticationScreen.InputControlValues.Add("AuthPrintAll", printAll.ToString());
            auth.RaiseUserAuthenticate(e);
            return e;
        }

        /// <summary>
        /// Fills the self-registration screen, whose controls carry REG-suffixed names. Which card
        /// it binds depends on the card a previous login left waiting, as the card tests show.
        /// </summary>
        private static UserAuthenticateEventArgs Register(AuthServer auth, string user, string password)
        {
            UserAuthenticateEventArgs e = new UserAuthenticateEventArgs();
            e.Request.AuthenticationScreen.ScreenID = "SELFREG";
            e.Request.AuthenticationScreen.InputControlValues.Add("USERNAMEREG", user);
            e.Request.AuthenticationScreen.InputControlValues.Add("USERPASSWORDREG", password);
            auth.RaiseUserAuthenticate(e);
            return e;
        }

        /// <summary>
        /// Plays an IC card touch: the card's bytes become the authentication data stream, and no
        /// name or password is sent.
        /// </summary>
        private static UserAuthenticateEventArgs CardLogin(AuthServer auth, params byte[] card)
        {
            UserAuthenticateEventArgs e = new UserAuthenticateEventArgs();
            e.Request.AuthenticationScreen.ScreenID = "ENHANCEDAUTH";
            e.Request.CardType = AuthenticationDeviceCardType.IcCard;
            e.Request.AuthenticationData = new MemoryStream(card);
            auth.RaiseUserAuthenticate(e);
            return e;
        }

        [Fact]
        public void PanelLoginByNameAndPasswordGivesTheUsersLimitsAndCredit()
        {
            Mfp.Reset();
            string ip = "127.0.1.1";
            // This config's flags are what allow print, copy and scan and refuse fax in the login
            // answer below.
            int config = KMTestBed.AddConfig("j1config", "YNYYYN", "M");
            int alice = KMTestBed.AddUser("j1alice", "secret", "alice@example.org", configId: config, quota: 12.5m);
            KMTestBed.AddPrinter(ip);
            // Start launches KMHelper's services for this device address. StopService runs in
            // finally, so a failed assert does not leave them running.
            KMHelper km = KMTestBed.Start(ip);
            try
            {
                // The listener registered on the auth port belongs to the service KMHelper
                // started, so raising events on it plays the panel.
                AuthServer auth = Mfp.Listener<AuthServer>(KMTestBed.AuthPort);

                UserAuthenticateEventArgs ok = Login(auth, "j1alice", "secret");
                Assert.True(ok.Response.Result, ok.Response.ErrorMessage);
                Assert.True(ok.Response.Completion);
                // Both the panel user ID and the single extra parameter are the database user id.
                // The credit remaining below is her quota of 12.5.
                Assert.Equal(alice.ToString(), ok.Response.User.UserID);
                Assert.Equal(alice.ToString(), ok.Response.AnyParameterList.Single());
                Assert.Equal("alice@example.org", ok.Response.User.EmailAddress.Address);
                FunctionLimitationInfo limits = ok.Response.User.FunctionLimitation;
                Assert.True(limits.AllowPrint && limits.AllowCopy && limits.AllowScan);
                Assert.False(limits.AllowFax);
                Assert.True(ok.Response.User.Credit.Charge.Enabled);
                Assert.Equal(12.5m, ok.Response.User.Credit.Charge.Remaining);

                UserAuthenticateEventArgs wrong = Login(auth, "j1alice", "guess");
                Assert.False(wrong.Response.Result);
                Assert.Equal("Login failed.", wrong.Response.ErrorMessage);

                // With print-all set, the public account logs in and is reported as user ID 0.
                UserAuthenticateEventArgs publicUser = Login(auth, "PUPublic1010", "12345678", printAll: true);
                Assert.True(publicUser.Response.Result, publicUser.Response.ErrorMessage);
                Assert.Equal("0", publicUser.Response.User.UserID);
            }
            finally
            {
                km.StopService();
            }
        }

        [Fact]
        public void PanelLoginWithDomainAuthenticationChecksThePasswordAgainstTheDirectory()
        {
            Mfp.Reset();
            string ip = "127.0.1.12";
            // The imported user has no password of its own; DomainServer is the test directory (scripts/slapd.sh).
            KMTestBed.AddUser("alice", null);
            KMTestBed.AddPrinter(ip);
            // Domain checking is turned on in Settings before the services start, and turned off
            // again in finally.
            KMTestBed.Install.Sql("UPDATE Settings SET F1='Y' WHERE F0='IsDomainAuth'");
            KMHelper km = KMTestBed.Start(ip);
            try
            {
                AuthServer auth = Mfp.Listener<AuthServer>(KMTestBed.AuthPort);
                Assert.True(Login(auth, "alice", "alice-pw").Response.Result);
                // The domain-prefixed name releases the jobs of the user it stands for.
                Assert.True(Login(auth, "velvetia\\alice", "alice-pw", printAll: true).Response.Result);
                // A wrong password and an empty one are both refused.
                Assert.False(Login(auth, "alice", "guess").Response.Result);
                Assert.False(Login(auth, "alice", "").Response.Result);
            }
            finally
            {
                KMTestBed.Install.Sql("UPDATE Settings SET F1='N' WHERE F0='IsDomainAuth'");
                km.StopService();
            }
        }

        [Fact]
        public void PanelCardLoginReleasesHeldJobsAndAnUnknownCardIsBoundBySelfRegistration()
        {
            Mfp.Reset();
            string ip = "127.0.1.2";
            int config = KMTestBed.AddConfig("j1bconfig", "YYYYYY");
            int carol = KMTestBed.AddUser("j1carol", "pw", cardId: "AB01", configId: config);
            KMTestBed.AddUser("j1dave", "pw2", configId: config);
            int printer = KMTestBed.AddPrinter(ip);
            // Carol has two held jobs on this printer, of queue types C and F, and her card login
            // should release both.
            KMTestBed.AddQueue("q-j1-card", "C", carol, "j1carol", printer, "card job", DateTime.Now);
            KMTestBed.AddQueue("q-j1-follow", "F", carol, "j1carol", printer, "follow job", DateTime.Now);
            // The print server answers every request with OK and records it, so that the release
            // messages can be counted.
            using (LoopbackServer printServer = new LoopbackServer(KMTestBed.PrintServerPort, (action, body) => "OK"))
            {
                KMHelper km = KMTestBed.Start(ip);
                try
                {
                    AuthServer auth = Mfp.Listener<AuthServer>(KMTestBed.AuthPort);

                    UserAuthenticateEventArgs card = CardLogin(auth, 0xAB, 0x01);
                    Assert.True(card.Response.Result, card.Response.ErrorMessage);
                    Assert.Equal("j1carol", card.Response.User.UserName);
                    // Waits for two requests. One release_job per queued job, together with the
                    // emptied PrintQueue, shows that the card login released both jobs.
                    var released = printServer.Requests(2);
                    Assert.Equal(2, released.Count);
                    Assert.Contains(released, r => r.Value.Contains("release_job") && r.Value.Contains("q-j1-card"));
                    Assert.Contains(released, r => r.Value.Contains("release_job") && r.Value.Contains("q-j1-follow"));
                    Assert.Equal(0L, Convert.ToInt64(KMTestBed.Query("SELECT COUNT(*) FROM PrintQueue WHERE USERID=?", carol).Rows[0][0]));

                    // Registration reached from the name panel binds no card: carol's card is not handed on.
                    Assert.True(Login(auth, "", "").Response.ChangeUserRegistrationScreen);
                    Register(auth, "j1dave", "pw2");
                    Assert.Equal(DBNull.Value, KMTestBed.Query("SELECT CardID FROM Users WHERE UserName='j1dave'").Rows[0][0]);

                    // An unknown card leads to the registration screen, and the card is held for
                    // the registration that follows.
                    UserAuthenticateEventArgs unknown = CardLogin(auth, 0xCD, 0x02);
                    Assert.True(unknown.Response.ChangeUserRegistrationScreen);

                    // This registration follows the unknown card and binds it, so dave's CardID
                    // becomes CD02.
                    UserAuthenticateEventArgs register = Register(auth, "j1dave", "pw2");
                    Assert.True(register.Response.Result);
                    Assert.Equal("j1dave", register.Response.User.UserName);
                    Assert.Equal("CD02", KMTestBed.Query("SELECT CardID FROM Users WHERE UserName='j1dave'").Rows[0][0]);
                }
                finally
                {
                    km.StopService();
                }
            }
        }

        [Fact]
        public void FunctionLimitsCreditAndChargeSettingsComeFromTheUsersAndPrintersConfigs()
        {
            Mfp.Reset();
            string ip = "127.0.1.3";
            // The printer's config carries the prices 0.1 and 0.5. A function that config refuses
            // stays refused even though erin's config allows it, as the scan check shows.
            int userConfig = KMTestBed.AddConfig("j2user", "YYNNYN", "M");
            int printerConfig = KMTestBed.AddConfig("j2printer", "YYYYNY", "N", 0.1m, 0.5m);
            int erin = KMTestBed.AddUser("j2erin", "pw", configId: userConfig, quota: 3m);
            KMTestBed.AddPrinter(ip, printerConfig);
            KMHelper km = KMTestBed.Start(ip);
            try
            {
                AuthServer auth = Mfp.Listener<AuthServer>(KMTestBed.AuthPort);
                // Logging in first sets the current user. The credit request below carries no user
                // ID, yet it answers with erin's quota of 3.
                Assert.True(Login(auth, "j2erin", "pw").Response.Result);

                FunctionLimitationRequestEventArgs limits = new FunctionLimitationRequestEventArgs();
                limits.Request.UserID = erin.ToString();
                auth.RaiseFunctionLimitationRequest(limits);
                Assert.True(limits.Response.Result);
                Assert.True(limits.Response.FunctionLimitation.AllowPrint);
                Assert.True(limits.Response.FunctionLimitation.AllowColorPrint);
                Assert.False(limits.Response.FunctionLimitation.AllowCopy);
                Assert.False(limits.Response.FunctionLimitation.ColorLimitation.AllowCopy);
                // The user may scan, the printer's config forbids it.
                Assert.False(limits.Response.FunctionLimitation.AllowScan);

                FunctionLimitationRequestEventArgs guest = new FunctionLimitationRequestEventArgs();
                // User ID 0 is the public user: print is allowed and copy is refused.
                guest.Request.UserID = "0";
                auth.RaiseFunctionLimitationRequest(guest);
                Assert.True(guest.Response.FunctionLimitation.AllowPrint);
                Assert.False(guest.Response.FunctionLimitation.AllowCopy);

                CreditRequestEventArgs credit = new CreditRequestEventArgs();
                auth.RaiseCreditRequest(credit);
                Assert.Equal(3m, credit.Response.Credit.Charge.Remaining);

                ChargeSettingRequestEventArgs charge = new ChargeSettingRequestEventArgs();
                charge.FunctionVersion.Major = 3;
                auth.RaiseChargeSettingRequest(charge);
                ChargeSettingInfo prices = charge.Response.ChargeSetting;
                Assert.Equal(0.1m, prices.Print.Documents[0].Color.Black.Simplex);
                Assert.Equal(0.5m, prices.Print.Documents[0].Color.FullColor.Simplex);
                // A3 is a large paper: two pages.
                Assert.Equal(0.2m, prices.Print.Documents[1].Color.Black.Simplex);
                Assert.Equal(0.1m, prices.FaxLine1.Documents[0].Standard);
                // Print and scan each list two documents, with IDs 0 and 1.
                Assert.Equal(new[] { 0, 1 }, prices.Print.Documents.Select(d => d.ID));
                Assert.Equal(new[] { 0, 1 }, prices.Scan.Documents.Select(d => d.ID));
                Assert.False(prices.FaxLine3.Enabled);

                // Fax lines 3 and 4 need function version 4.2.
                charge = new ChargeSettingRequestEventArgs();
                charge.FunctionVersion.Major = 4;
                charge.FunctionVersion.Minor = 1;
                auth.RaiseChargeSettingRequest(charge);
                Assert.False(charge.Response.ChargeSetting.FaxLine4.Enabled);
                charge = new ChargeSettingRequestEventArgs();
                charge.FunctionVersion.Major = 4;
                charge.FunctionVersion.Minor = 2;
                auth.RaiseChargeSettingRequest(charge);
                Assert.True(charge.Response.ChargeSetting.FaxLine4.Enabled);
            }
            finally
            {
                km.StopService();
            }
        }

        [Fact]
        public void PullPrintListsTheFollowMeJobsAndReleasesOrDeniesThemThroughTheDataServer()
        {
            Mfp.Reset();
            string ip = "127.0.1.4";
            // Two printers share group PG-J3 and a third sits in PG-OTHER. Jobs queued on any
            // printer of the panel's group are listed, while the one in the other group is not.
            int printer = KMTestBed.AddPrinter(ip, group: "PG-J3");
            int sibling = KMTestBed.AddPrinter("127.0.1.5", group: "PG-J3");
            int elsewhere = KMTestBed.AddPrinter("127.0.1.15", group: "PG-OTHER");
            int fred = KMTestBed.AddUser("j3fred", "pw");
            DateTime t1 = new DateTime(2026, 12, 1, 9, 0, 0);
            KMTestBed.AddQueue("q-j3-1", "F", fred, "j3fred", sibling, "Report", t1);
            KMTestBed.AddQueue("q-j3-2", "CF", fred, "j3fred", printer, "Slides", t1.AddHours(1));
            KMTestBed.AddQueue("q-j3-3", "F", fred, "j3fred", elsewhere, "Elsewhere", t1);
            // The data server answers each call with KMTestBed.Soap for the operation after the
            // last slash of the action, and records the call.
            using (LoopbackServer dataServer = new LoopbackServer(KMTestBed.PluginSvcPort, (action, body) => KMTestBed.Soap(action.Substring(action.LastIndexOf('/') + 1))))
            {
                KMHelper km = KMTestBed.Start(ip);
                try
                {
                    PullPrintServer pull = Mfp.Listener<PullPrintServer>(KMTestBed.PullPort);
                    // The pull session is tied to the panel address and then to the user by name,
                    // before the job list is asked for.
                    pull.RaiseSessionBegin(new SessionBeginEventArgs { IPAddress = ip });
                    ApplicationAuthenticateEventArgs login = new ApplicationAuthenticateEventArgs();
                    login.Request.UserName = "j3fred";
                    pull.RaiseApplicationAuthenticate(login);
                    PrintObjectScreenItemsRequestEventArgs list = new PrintObjectScreenItemsRequestEventArgs();
                    pull.RaisePrintObjectScreenItemsRequest(list);
                    // Jobs are listed oldest first as document name and submit time. So
                    // PrintObject000 is Report, on the sibling printer, and PrintObject001 is
                    // Slides.
                    Assert.Equal(new[] { "Report (2026-12-01 09:00:00)", "Slides (2026-12-01 10:00:00)" }, list.Response.PrintObjects.Select(p => p.Name).ToArray());

                    JobStartEventArgs print = new JobStartEventArgs();
                    print.Request.SelectedPrintObjects.Add(new SelectedPrintObject { ID = "PrintObject000" });
                    // Printing the first item asks the data server to release q-j3-1 for this
                    // panel's address.
                    pull.RaiseJobStart(print);
                    Assert.True(print.Response.Result);
                    // Requests(n) waits for n calls and returns all the calls recorded so far, so
                    // the delete further down is at index 1.
                    var calls = dataServer.Requests(1);
                    Assert.EndsWith("/ReleaseFollowMeJob", calls[0].Key);
                    Assert.Contains("q-j3-1", calls[0].Value);
                    Assert.Contains(ip, calls[0].Value);

                    PrintObjectDeleteEventArgs delete = new PrintObjectDeleteEventArgs();
                    delete.Request.SelectedPrintObjects.Add(new SelectedPrintObject { ID = "PrintObject001" });
                    // Deleting the second item denies q-j3-2, with Manual Delete as the reason.
                    pull.RaisePrintObjectDelete(delete);
                    calls = dataServer.Requests(2);
                    Assert.EndsWith("/DenyPrintQueues", calls[1].Key);
                    Assert.Contains("q-j3-2", calls[1].Value);
                    Assert.Contains("Manual Delete", calls[1].Value);
                }
                finally
                {
                    km.StopService();
                }
            }
        }

        /// <summary>
        /// Uploads a file under the given folder on the local FTP server with the scan account, as
        /// the device does, and then closes the response.
        /// </summary>
        private static void Upload(string folder, string name, byte[] content)
        {
            FtpWebRequest put = (FtpWebRequest)WebRequest.Create("ftp://127.0.0.1/" + folder + "/" + name);
            put.Method = WebRequestMethods.Ftp.UploadFile;
            put.Credentials = new NetworkCredential("velvetiaftp", "velvetiaftp");
            using (Stream stream = put.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }
            put.GetResponse().Close();
        }

        [Fact]
        public void ScanToEmailOffersTheTicketToAllowedUsersAndMailsTheScanFromTheFtpFolder()
        {
            Mfp.Reset();
            string ip = "127.0.1.11";
            // The FTP and mail settings point at the local machine, with the mail port set to the
            // SMTP sink's, before the services start.
            KMTestBed.Install.Sql("UPDATE Settings SET F1='127.0.0.1', F2='velvetiaftp', F3='velvetiaftp' WHERE F0='FTPServer'");
            KMTestBed.Install.Sql("UPDATE Settings SET F1='127.0.0.1', F2=?, F3='scan@example.org' WHERE F0='MailServer'", KMTestBed.SmtpPort.ToString());
            KMTestBed.AddPrinter(ip);
            KMTestBed.AddUser("j4ivan", "pw", "ivan@example.org", configId: KMTestBed.AddConfig("j4scan", "YYYYYY"));
            // Judy's config refuses scanning and ivan's allows it, as the ticket answers below
            // show.
            KMTestBed.AddUser("j4judy", "pw", "judy@example.org", configId: KMTestBed.AddConfig("j4noscan", "YYYYNY"));
            using (SmtpSink smtp = new SmtpSink(KMTestBed.SmtpPort))
            {
                KMHelper km = KMTestBed.Start(ip);
                try
                {
                    Scan.ScanServer scan = Mfp.Listener<Scan.ScanServer>(KMTestBed.ScanPort);
                    scan.RaiseSessionBegin(new Scan.SessionBeginEventArgs { IPAddress = ip });
                    // Authenticates a user by name on the scan session and then asks for the
                    // job-ticket screen. The answer says whether that user may scan.
                    Func<string, Scan.JobTicketScreenItemsRequestEventArgs> ticketFor = user =>
                    {
                        var login = new Scan.ApplicationAuthenticateEventArgs();
                        login.Request.UserName = user;
                        scan.RaiseApplicationAuthenticate(login);
                        var ticket = new Scan.JobTicketScreenItemsRequestEventArgs();
                        ticket.Request.ScreenID = "JOBTICKET4CHILD";
                        scan.RaiseJobTicketScreenItemsRequest(ticket);
                        return ticket;
                    };
                    var refused = ticketFor("j4judy");
                    Assert.False(refused.Response.Result);
                    Assert.Equal("You are not allowed to scan.", refused.Response.ErrorMessage);
                    var withScreen = new Scan.ApplicationAuthenticateWithScreenEventArgs();
                    withScreen.Request.AuthenticationScreen.InputControlValues.Add("USERNAME", "j4ivan");
                    withScreen.Request.AuthenticationScreen.InputControlValues.Add("USERPASSWORD", "guess");
                    // A wrong password on the screen login is refused.
                    scan.RaiseApplicationAuthenticateWithScreen(withScreen);
                    Assert.False(withScreen.Response.Result);
                    var offered = ticketFor("j4ivan");
                    Assert.True(offered.Response.Result);
                    // An allowed user is offered the single ticket JOBTICKET2.
                    Assert.Equal("JOBTICKET2", offered.Response.JobTicketObjects.Single().ID);

                    var transfer = new Scan.ImageTransferSettingRequestEventArgs();
                    scan.RaiseImageTransferSettingRequest(transfer);
                    string folder = transfer.Response.ImageTransferSetting.Directory;
                    // The transfer folder starts with a fixed prefix followed by the panel address
                    // with its dots removed. Only those first 25 characters are checked.
                    Assert.Equal("PrintUsage_KMScanD_127011", folder.Substring(0, 25));

                    // The MFP drops the scan, its control file and the end marker into the FTP folder.
                    Upload(folder, "j4scan.tif", new byte[] { 0x49, 0x49, 0x2A, 0x00 });
                    Upload(folder, "j4scan_2.kmcf", Encoding.UTF8.GetBytes("<KMCF><CategoryNode>CAT1-Sales</CategoryNode></KMCF>"));
                    Upload(folder, "j4scan.end", new byte[0]);
                    // Job completion for ivan leads to the files being collected from the folder
                    // and mailed.
                    var done = new Scan.JobStatusNotifyEventArgs { IPAddress = ip };
                    done.Report.JobID = "4";
                    done.Report.UserName = "j4ivan";
                    done.Report.Status = JobStatusType.Job_Completed;
                    scan.RaiseJobStatusNotify(done);

                    // Exactly one mail goes to ivan's address, naming both a ScanFile_ file and
                    // the tif. Afterwards the FTP folder is empty, and no end marker is left in
                    // the local download folder.
                    string mail = smtp.Mails.Single();
                    Assert.Contains("RCPT TO:<ivan@example.org>", mail);
                    Assert.Contains("ScanFile_", mail);
                    Assert.Contains("j4scan.tif", mail);
                    Assert.Empty(new VelveTia.Common.FTPHelper("127.0.0.1", folder, "velvetiaftp", "velvetiaftp", 21).GetFileList());
                    Assert.False(File.Exists(Path.Combine(KMCommonHelper.GetFTPDownloadPath(), folder, "j4scan.end")));
                }
                finally
                {
                    km.StopService();
                }
            }
        }

        [Fact]
        public void TheJobLogIsFetchedOnTheTimerAcknowledgedAndRecordedThroughTheDataServer()
        {
            Mfp.Reset();
            string ip = "127.0.1.10";
            KMTestBed.AddPrinter(ip);
            // With the job-management app installed and one copy job in the device's log, the
            // started service fetches that log on its timer.
            Mfp.Install(ip, KMCommonHelper.jobManagementServiceName, ApplicationType.ExternalServices);
            Mfp.SetJobLog(ip, "<JobLog><Job><JobID>11</JobID><JobType>C</JobType><UserName>j5hank</UserName><DocumentName>copy</DocumentName>"
                + "<PaperSize>A4</PaperSize><Duplex>S</Duplex><Copies>2</Copies><ColorPages>1</ColorPages><MonoPages>3</MonoPages>"
                + "<EndTime>2026-12-13 10:00:00</EndTime></Job></JobLog>");
            // The cost reply from the data server: a total of 1.5, made up of mono 1, colour 0.5
            // and paper 0.
            string cost = "<GetTotalScanMonoColorPaperCostResult>1.5</GetTotalScanMonoColorPaperCostResult><monoCost>1</monoCost><colorCost>0.5</colorCost><paperCost>0</paperCost>";
            // Only the cost call gets that body; every other call gets an empty result.
            using (LoopbackServer dataServer = new LoopbackServer(KMTestBed.PluginSvcPort, (action, body) =>
                KMTestBed.Soap(action.Substring(action.LastIndexOf('/') + 1), action.EndsWith("/GetTotalScanMonoColorPaperCost") ? cost : "")))
            {
                KMHelper km = KMTestBed.Start(ip);
                try
                {
                    // The timer fires on its own, so the test waits up to 30000 for both calls.
                    // The cost lookup carries the A4 size and comes first; the job result then
                    // carries the user and the 1.5 total.
                    var calls = dataServer.Requests(2, 30000);
                    Assert.Equal(2, calls.Count);
                    Assert.EndsWith("/GetTotalScanMonoColorPaperCost", calls[0].Key);
                    Assert.Contains(">A4<", calls[0].Value);
                    Assert.EndsWith("/SendKMJobResultWithCost", calls[1].Key);
                    Assert.Contains("j5hank", calls[1].Value);
                    Assert.Contains(">1.5<", calls[1].Value);
                    // The device's job log is gone afterwards, so the job was acknowledged once it
                    // was recorded.
                    Assert.Null(Mfp.JobLog(ip));
                }
                finally
                {
                    km.StopService();
                }
            }
        }

        [Fact]
        public void DeviceSetupClearsOldAppsAndInstallsNoneWithoutTheVendorLicence()
        {
            Mfp.Reset();
            string ip = "127.0.1.6";
            KMTestBed.AddPrinter(ip);
            // Two foreign apps are already installed, and setup should remove them.
            Mfp.Install(ip, "OtherAuth", ApplicationType.Authentication);
            Mfp.Install(ip, "OtherJobLog", ApplicationType.ExternalServices);
            // KMHelper is built for the device without starting its services, and its setup
            // methods are called directly.
            KMHelper km = new KMHelper(ip, "12345678");

            // Returns one step per action, in order. The app setups fail here while the deletion
            // and configuration steps succeed.
            var steps = km.SetApplications();

            Assert.Equal(new[]
            {
                "GetDeviceInfo Success", "DeleteAnyAuthApps Success", "SetupApplicationAuth Fail", "SetupApplicationScan Fail",
                "SetupApplicationPull Fail", "DeleteAnyJobManagementApp Success", "SetupJobManagement Fail",
                "SetChargeConfiguration Success", "SetJobLogConfiguration Success", "SetLanguage Success"
            }, steps.Select(s => s.FunctionName + " " + s.Result).ToArray());
            // steps[2] is SetupApplicationAuth, whose error names the licence file
            // KMApplication.slk.
            Assert.Contains("KMApplication.slk", steps[2].ErrorInfo);
            Assert.Empty(Mfp.Applications(ip));
            // The enhanced-auth screen resource is still sent to the device, once.
            Assert.Equal("ENHANCEDAUTH", Mfp.Received<SetAuthenticationScreenResourceRequest>(ip).Single().ScreenResource.ID);
        }

        [Fact]
        public void DeviceRemovalSwitchesRelayAuthenticationOffAndDeletesTheFourApps()
        {
            Mfp.Reset();
            string ip = "127.0.1.7";
            KMTestBed.AddPrinter(ip);
            // The four apps KMHelper manages, one per service name.
            Mfp.Install(ip, KMCommonHelper.AuthServiceName, ApplicationType.AuthenticationConcealment);
            Mfp.Install(ip, KMCommonHelper.ScanServiceName, ApplicationType.ScanTypeD);
            Mfp.Install(ip, KMCommonHelper.PrintServiceName, ApplicationType.PullPrint);
            Mfp.Install(ip, KMCommonHelper.jobManagementServiceName, ApplicationType.ExternalServices);
            KMHelper km = new KMHelper(ip, "12345678");

            // Relay authentication is switched off first. Then the auth, scan, pull-print and
            // job-management apps are deleted, each reported as its own step.
            var steps = km.DeleteApplications();

            Assert.Equal(new[] { "ChangeAuthenticationSettingFalse Success", "DeleteAuth Success", "DeleteScan Success", "DeletePullPrint Success", "DeleteJobMangement Success" },
                steps.Select(s => s.FunctionName + " " + s.Result).ToArray());
            Assert.Empty(Mfp.Applications(ip));
            Assert.False(Mfp.Received<ChangeAuthenticationSettingRequest>(ip).Single().RelayAuthentication);
        }

        [Fact]
        public void PreconditionCheckNeedsOpenApiSslOnPort50003()
        {
            Mfp.Reset();
            string ip = "127.0.1.8";
            KMTestBed.AddPrinter(ip);
            KMHelper km = new KMHelper(ip, "12345678");
            try
            {
                // With Mfp's default OpenAPI settings, the check passes in a single step.
                var ok = km.PreconditionCheck().Single();
                Assert.Equal("Precondition Success", ok.FunctionName + " " + ok.Result);

                // SSL off and port 50001 make the single step fail, and its error names both
                // problems.
                Mfp.OpenApiSsl = false;
                Mfp.OpenApiPort = 50001;
                var fail = km.PreconditionCheck().Single();
                Assert.Equal("Precondition Fail", fail.FunctionName + " " + fail.Result);
                Assert.Contains("SSL is turned off", fail.ErrorInfo);
                Assert.Contains("must be 50003", fail.ErrorInfo);
            }
            finally
            {
                // Mfp's OpenAPI settings are static, so they are put back for later tests even if
                // an assert fails.
                Mfp.OpenApiSsl = true;
                Mfp.OpenApiPort = 50003;
            }
        }

        [Fact]
        public void CardReaderLogsAKnownUserInOnThePanelAndOffersAnUnknownCardForBinding()
        {
            Mfp.Reset();
            string ip = "127.0.1.9";
            string reader = "127.0.2.9";
            // The printer has a card reader at its own address, and card reads from that reader
            // are tied to this printer's id.
            int printer = KMTestBed.AddPrinter(ip, cardReader: reader);
            KMTestBed.AddUser("j9gina", "pw", "gina@example.org", "F00D");
            // Install returns the app number that the authenticate request must carry.
            int appNo = Mfp.Install(ip, KMCommonHelper.AuthServiceName, ApplicationType.AuthenticationConcealment);
            KMHelper km = new KMHelper(ip, "12345678");

            // Called directly, without services: a known card logs its user in on the panel, and
            // an unknown one opens the registration screen.
            km.LoginKonicaMinoltaByCardReader(reader, "F00D");
            km.LoginKonicaMinoltaByCardReader(reader, "BEEF");

            // Each read sends one authenticate request to the device. Gina's completes the login
            // using the auth app's number; the unknown card's leaves the panel on the registration
            // screen.
            var sent = Mfp.Received<AuthenticateUserWithNetworkDeviceRequest>(ip);
            Assert.Equal(2, sent.Count);
            Assert.Equal("j9gina", sent[0].User.UserName);
            Assert.Equal(appNo, sent[0].ApplicationNo);
            Assert.True(sent[0].Completion);
            Assert.True(sent[1].ChangeBiometricRegistrationScreen);
            Assert.False(sent[1].Completion);
            // The unknown card is held under this printer's id until someone registers.
            Assert.Equal("BEEF", KMCommonHelper.GetCardIdFromHashtable(printer));

            // The panel's registration screen then binds that card to the user who signs in on it.
            KMTestBed.AddUser("j9hugo", "pw");
            // The services start only now, so the panel's registration screen can be played.
            km.StartService();
            try
            {
                UserAuthenticateEventArgs register = Register(Mfp.Listener<AuthServer>(KMTestBed.AuthPort), "j9hugo", "pw");
                Assert.True(register.Response.Result);
                // Registration binds the held card to hugo and removes it from the table.
                Assert.Equal("BEEF", KMTestBed.Query("SELECT CardID FROM Users WHERE UserName='j9hugo'").Rows[0][0]);
                Assert.Null(KMCommonHelper.GetCardIdFromHashtable(printer));
            }
            finally
            {
                km.StopService();
            }
        }
    }
}
