/*
 * Tests of the HTTP endpoints the client program calls: ClientRequest with Type C (ask), V
 * (release with password) and D (deny), and ClientUserLoginOrLogoff. Replies are JSON strings such
 * as "OK", "Error", "NF", "N" or "NA". Releases and denials are confirmed through the captured
 * print-server request and through the PrintQueue and PrintLogs rows. Login tests run HttpCapture
 * listeners on the user's PC addresses to receive the Logoff the data server sends to a previous
 * PC.
 */
using System;
using Newtonsoft.Json;
using Xunit;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// The client program asks about, releases and denies held jobs, and reports logins.
    /// </summary>
    [Collection("DataServer")]
    public class ClientTests
    {
        private readonly DataServerFixture _f;

        public ClientTests(DataServerFixture f)
        {
            _f = f;
        }

        /// <summary>
        /// Holds a one-page, one-copy job of type "P" and returns its PrintQueue key.
        /// </summary>
        private int Hold(string queueId, int user, string userName, int printer)
        {
            return _f.Insert("PrintQueue", "QUEUE_ID,QUEUE_TYPE,JOB_NUM,USERID,USER_NAME,PRINTERID,PRINT_SERVER,DOCUMENT_TITLE,SUBMIT_TIME,TOTAL_PAGES,COPIES",
                queueId, "P", "21", user, userName, printer, "localhost", "held " + queueId, DateTime.Now, 1, 1);
        }

        [Fact]
        public void ClientRequest_AsksReleasesWithPasswordAndDeniesHeldJobs()
        {
            int printer = _f.Insert("Printers", "PrinterName,ServerID,IsClientAudit", "P-J2", _f.ServerId, "Y");
            int user = _f.Insert("Users", "UserName,UserPassword,GroupID,CurrentQuota,IsClientAudit", "j2", "pw2", 1, 10, "Y");
            _f.Insert("Users", "UserName,GroupID,IsClientAudit", "j2free", 1, "N");
            int project = _f.Insert("ProjectInfo", "ProjectName", "Proj2");
            _f.Insert("ProjectUsers", "ProjectID,UserID", project, user);

            // An audited user on an audited printer gets "CP[...]" listing the user's projects; an
            // unaudited user or an unknown server name gets "N".
            Assert.Equal("\"CP[Proj2,]\"", _f.Get("ClientRequest/Type=C&ServerName=localhost&PrinterName=P-J2&UserName=j2"));
            Assert.Equal("\"N\"", _f.Get("ClientRequest/Type=C&ServerName=localhost&PrinterName=P-J2&UserName=j2free"));
            Assert.Equal("\"N\"", _f.Get("ClientRequest/Type=C&ServerName=nowhere&PrinterName=P-J2&UserName=j2"));

            Hold("J2-HOLD", user, "j2", printer);
            // The password is checked against UserPassword before the job is released.
            Assert.Equal("\"Error\"", _f.Get("ClientRequest/Type=V&UserName=j2&ServerName=localhost&JobID=J2-HOLD&Password=wrong"));
            Assert.Equal("\"OK\"", _f.Get("ClientRequest/Type=V&UserName=j2&ServerName=localhost&JobID=J2-HOLD&Password=pw2"));
            string sent = _f.PrintServer.WaitFor("J2-HOLD");
            Assert.Contains("release_job", sent);
            Assert.Contains("\"PrinterName\":\"P-J2\"", sent);
            // A released job's held row is deleted, so asking for it again returns "NF".
            Assert.Equal("0", _f.Scalar("SELECT COUNT(*) FROM PrintQueue WHERE QUEUE_ID='J2-HOLD'").ToString());
            Assert.Equal("\"NF\"", _f.Get("ClientRequest/Type=V&UserName=j2&ServerName=localhost&JobID=J2-HOLD&Password=pw2"));

            Hold("J2-DENY", user, "j2", printer);
            // Denying deletes the job at the print server and logs it with status D; a second
            // denial finds no row and returns "Error".
            Assert.Equal("\"OK\"", _f.Get("ClientRequest/Type=D&ServerName=localhost&JobID=J2-DENY"));
            Assert.Contains("delete_job", _f.PrintServer.WaitFor("J2-DENY"));
            Assert.Equal("Client Deny", _f.Scalar("SELECT ResultDesc FROM PrintLogs WHERE FunctionGUID='J2-DENY' AND Status='D'"));
            Assert.Equal("\"Error\"", _f.Get("ClientRequest/Type=D&ServerName=localhost&JobID=J2-DENY"));

            // The client escapes '&' and '=' in a value as <***> and <*****>.
            Hold("J2-AMP", _f.Insert("Users", "UserName,UserPassword,GroupID,CurrentQuota", "j2amp", "p&w=2", 1, 10), "j2amp", printer);
            // p<***>w<*****>2 decodes to the stored password p&w=2.
            Assert.Equal("\"OK\"", _f.Get("ClientRequest/Type=V&UserName=j2amp&ServerName=localhost&JobID=J2-AMP&Password=p<***>w<*****>2"));
        }

        /// <summary>
        /// Posts a login or logoff as JSON; HostName is derived from the IP only so that each PC
        /// has a distinct name.
        /// </summary>
        private string Login(string msgType, string user, string password, string ip)
        {
            return _f.Post("ClientUserLoginOrLogoff", JsonConvert.SerializeObject(new { MsgType = msgType, UserName = user, Password = password, HostIP = ip, HostName = "pc-" + ip }));
        }

        [Fact]
        public void ClientUserLoginOrLogoff_TracksThePcAndLogsTheOldOneOff()
        {
            int user = _f.Insert("Users", "UserName,UserPassword,GroupID", "j3", "pw3", 1);
            // Listener on the user's first PC address, on port 8083, to receive the Logoff sent
            // when the user logs in elsewhere.
            using (var oldPc = new HttpCapture("http://127.0.0.2:8083/"))
            {
                Assert.Equal("\"Error\"", Login("Login", "j3", "bad", "127.0.0.2"));
                // An unknown user name gets "DEL" rather than "Error".
                Assert.Equal("\"DEL\"", Login("Login", "nobody", "pw3", "127.0.0.2"));
                Assert.Equal("\"NA\"", Login("Login", "j3", "pw3", "127.0.0.2"));
                Assert.Equal("127.0.0.2", _f.Scalar("SELECT ClientIP FROM Users WHERE UserID=?", user));

                // A login from a second address moves ClientIP and sends Logoff to the previous
                // PC.
                Assert.Equal("\"NA\"", Login("Login", "j3", "pw3", "127.0.0.3"));
                Assert.Contains("Logoff", oldPc.WaitFor("Logoff"));
                Assert.Equal("127.0.0.3", _f.Scalar("SELECT ClientIP FROM Users WHERE UserID=?", user));
                Assert.Equal("Y", _f.Scalar("SELECT ClientLoginStatus FROM Users WHERE UserID=?", user));
            }
            // Logoff needs no password and clears ClientLoginStatus.
            Assert.Equal("\"NA\"", Login("Logoff", "j3", "", "127.0.0.3"));
            Assert.Equal("N", _f.Scalar("SELECT ClientLoginStatus FROM Users WHERE UserID=?", user));

            using (var bootPc = new HttpCapture("http://127.0.0.4:8083/"))
            {
                Assert.Equal("\"NA\"", Login("Login", "j3boot", "pw", "127.0.0.5"));
                Assert.Contains("Logoff", bootPc.WaitFor("Logoff"));
            }
        }
    }
}
