using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using KonicaMinoltaStandIn;
using VelveTia.Tests;

namespace VelveTia.KonicaMinolta.Tests
{
    /// <summary>
    /// The test install with the rows a KM job needs, and the DataServer's plug-in service address
    /// ([PrintCenter] MasterServerPort) pointed at a loopback port.
    /// </summary>
    public static class KMTestBed
    {
        /// <summary>
        /// Fixed ports: PluginSvcPort replaces the plug-in service port in SysConfig.ini, and
        /// PrintServerPort is stored in PS1's Uda02 column.
        /// </summary>
        public const int PluginSvcPort = 18301;
        public const int PrintServerPort = 18302;
        public const int SmtpPort = 18325;
        public const int AuthPort = 50010;
        public const int PullPort = 50011;
        public const int ScanPort = 50012;
        public const int JobLogPort = 50013;

        /// <summary>
        /// Lazy runs the ini rewrite and the PS1 insert once per process, however many tests touch
        /// Install, and by default lets only one thread run the factory. The Replace changes the
        /// file only if it holds exactly MasterServerPort=8300; otherwise the text is written back
        /// unchanged.
        /// </summary>
        private static readonly Lazy<TestInstall> _install = new Lazy<TestInstall>(() =>
        {
            TestInstall install = TestInstall.Current;
            string ini = install.InFolder("bin", "SysConfig.ini");
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("MasterServerPort=8300", "MasterServerPort=" + PluginSvcPort));
            install.Sql("INSERT INTO Servers(ServerName,HostIP,Uda02,ConfigID) VALUES ('PS1','127.0.0.1',?,0)", PrintServerPort.ToString());
            return install;
        });

        public static TestInstall Install
        {
            get { return _install.Value; }
        }

        /// <summary>
        /// Returns the first column of the first row as an int and throws when the query finds no
        /// row. With no ORDER BY, a name inserted twice gives whichever matching row the database
        /// returns first.
        /// </summary>
        private static int Id(string sql, params object[] args)
        {
            return Convert.ToInt32(Install.Query(sql, args).Rows[0][0]);
        }

        /// <summary>A config with its functions (MonoPrint, ColorPrint, MonoCopy, ColorCopy, Scan, Fax as "YYNNYN"), quota type and prices.</summary>
        public static int AddConfig(string name, string functions, string quotaType = "N", decimal blackPrice = 0, decimal colorPrice = 0)
        {
            Install.Sql("INSERT INTO Configs(ConfigName,ConfigType,IsDefault) VALUES (?,'U','N')", name);
            int id = Id("SELECT ConfigID FROM Configs WHERE ConfigName=?", name);
            // A null string writes no ConfigFunction row. Otherwise it needs at least six
            // characters, one per column in order, so "NYNYNY" gives MonoPrint N, ColorPrint Y and
            // so on. A shorter string makes Substring throw after the Configs row is already
            // written.
            if (functions != null)
            {
                Install.Sql("INSERT INTO ConfigFunction(ConfigID,MonoPrint,ColorPrint,MonoCopy,ColorCopy,Scan,Fax) VALUES (?,?,?,?,?,?,?)", id,
                    functions.Substring(0, 1), functions.Substring(1, 1), functions.Substring(2, 1), functions.Substring(3, 1), functions.Substring(4, 1), functions.Substring(5, 1));
            }
            Install.Sql("INSERT INTO ConfigQuota(ConfigID,QuotaType) VALUES (?,?)", id, quotaType);
            Install.Sql("INSERT INTO ConfigFee(ConfigID,BlackPrice,FullColorPrice,OcrPrice,IsHD) VALUES (?,?,?,?,'N')", id, blackPrice, colorPrice, blackPrice);
            return id;
        }

        public static int AddGroup(string name, int configId, int parentId = 0)
        {
            Install.Sql("INSERT INTO Groups(GroupName,ConfigID,ParentID) VALUES (?,?,?)", name, configId, parentId);
            return Id("SELECT GroupID FROM Groups WHERE GroupName=?", name);
        }

        public static int AddUser(string name, string password, string email = null, string cardId = null, int configId = 0, decimal quota = 0, int groupId = 0)
        {
            Install.Sql("INSERT INTO Users(UserName,UserFullName,UserPassword,UserEmail,CardID,ConfigID,CurrentQuota,GroupID,IsDeleted) VALUES (?,?,?,?,?,?,?,?,'N')",
                name, name.ToUpperInvariant(), password, email, cardId, configId, quota, groupId);
            return Id("SELECT UserID FROM Users WHERE UserName=?", name);
        }

        public static int AddPrinter(string ip, int configId = 0, string cardReader = null, string group = null, string cardLogin = "Y", string serverName = "PS1")
        {
            // Reading Install here forces the lazy setup, so the default PS1 exists; any other
            // serverName must have been inserted beforehand or Id throws.
            int server = Id("SELECT ServerID FROM Servers WHERE ServerName=?", serverName);
            Install.Sql("INSERT INTO Printers(ServerID,ConfigID,PrinterName,PrinterIP,PrinterType,PrinterGroupID,KMPassword,CardReaderURI,IsCardLogin,IsCardAudit,IsFollowMe) VALUES (?,?,?,?,'KonicaMinolta',?,'12345678',?,?,'Y','Y')",
                server, configId, "KM-" + ip, ip, group, cardReader, cardLogin);
            return Id("SELECT PrinterID FROM Printers WHERE PrinterIP=?", ip);
        }

        public static void AddQueue(string queueId, string type, int userId, string userName, int printerId, string title, DateTime submitted)
        {
            Install.Sql("INSERT INTO PrintQueue(QUEUE_ID,QUEUE_TYPE,JOB_NUM,USERID,USER_NAME,PRINTERID,PRINT_SERVER,DOCUMENT_TITLE,SUBMIT_TIME) VALUES (?,?,'7',?,?,?,'PS1',?,?)",
                queueId, type, userId, userName, printerId, title, submitted);
        }

        public static DataTable Query(string sql, params object[] args)
        {
            return Install.Query(sql, args);
        }

        /// <summary>A KMHelper for the MFP at this address with its listeners started (as the host does).</summary>
        public static KMHelper Start(string ip)
        {
            KMHelper km = new KMHelper(ip, "12345678");
            km.StartService();
            return km;
        }

        /// <summary>A SOAP reply of the DataServer's plug-in service to operation op.</summary>
        public static string Soap(string op, string inner = "")
        {
            // The inner text goes in as raw XML inside an element named op plus "Response". For
            // example, Soap("Login", "<R>1</R>") gives a LoginResponse holding <R>1</R> inside a
            // SOAP 1.1 envelope body.
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + op + "Response xmlns=\"http://tempuri.org/\">"
                + inner + "</" + op + "Response></s:Body></s:Envelope>";
        }
    }

    /// <summary>
    /// Stands in for a server on loopback (the DataServer's plug-in service, a print server): records each
    /// request (SOAP action, else the path, and the body) and answers with the reply function's text.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, string, string> _reply;
        private readonly List<KeyValuePair<string, string>> _requests = new List<KeyValuePair<string, string>>();

        public LoopbackServer(int port, Func<string, string, string> reply)
        {
            _reply = reply;
            // The wildcard prefix accepts requests to this port under any host name; Start throws
            // if the port is already taken.
            _listener.Prefixes.Add("http://*:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Dispose closes the listener, which makes the blocked GetContext throw and
                    // ends this background thread.
                    return;
                }
                // A quoted SOAPAction header loses its surrounding quotes; a request without that
                // header is recorded under its URL path.
                string action = (context.Request.Headers["SOAPAction"] ?? context.Request.Url.AbsolutePath).Trim('"');
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (_requests)
                {
                    _requests.Add(new KeyValuePair<string, string>(action, body));
                }
                byte[] reply = Encoding.UTF8.GetBytes(_reply(action, body));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        /// <summary>The requests so far, waiting up to timeoutMs until there are at least count of them.</summary>
        public List<KeyValuePair<string, string>> Requests(int count, int timeoutMs = 10000)
        {
            // Polls every 50 ms. After the deadline it returns what has arrived, even if that is
            // fewer than count, so callers must check the length themselves.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                lock (_requests)
                {
                    if (_requests.Count >= count || DateTime.Now > end)
                    {
                        // Returns a copy, so the caller can enumerate it while the serving thread
                        // keeps adding.
                        return new List<KeyValuePair<string, string>>(_requests);
                    }
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
