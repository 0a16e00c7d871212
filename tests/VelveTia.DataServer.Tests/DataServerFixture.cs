/*
 * Shared xUnit fixture for the data-server tests, plus an HTTP capture helper. The constructor
 * patches the ini ports and seeds the database, then starts the service and waits for its HTTP
 * port, so every test sees one running server. Tests reach the server through Get, Post, SendUdp
 * and SendTcp. They inspect the results through Scalar, WaitFor, Log and the PrintServer capture,
 * which queues every request body the server sends. Rows accumulate in one database across tests,
 * so each test uses its own names and job IDs.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VelveTia.Tests;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// Binds the "DataServer" collection name to one shared DataServerFixture; classes in that
    /// collection share the instance and are not run in parallel with each other.
    /// </summary>
    [Xunit.CollectionDefinition("DataServer")]
    public class DataServerCollection : Xunit.ICollectionFixture<DataServerFixture>
    {
    }

    /// <summary>
    /// One data server under mono-service for all tests, on the test install (HTTP 28300, card readers 28600),
    /// with a loopback listener standing for the print server (normal queue and U-service, port 28082).
    /// </summary>
    public sealed class DataServerFixture : IDisposable
    {
        public const int Port = 28300;
        public const int CardPort = 28600;
        public const int PrintServerPort = 28082;
        public readonly TestInstall Db = TestInstall.Current;
        public readonly HttpCapture PrintServer = new HttpCapture("http://+:" + PrintServerPort + "/");
        private readonly MonoService _service;

        public DataServerFixture()
        {
            string ini = Db.InFolder("bin", "SysConfig.ini");
            // The replacements only take effect if the ini still holds the default 8300 and 8600
            // lines; otherwise the text is written back unchanged.
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("MasterServerPort=8300", "MasterServerPort=" + Port).Replace("ICCardPort=8600", "ICCardPort=" + CardPort));
            // Both the Uda02 value and HttpServerPort point the localhost print server at the
            // capture port.
            Db.Sql("INSERT INTO Servers (ServerName, IsMonitored, Uda02, HttpServerPort) VALUES ('localhost','Y',?,?)", PrintServerPort.ToString(), PrintServerPort.ToString());
            // These prices drive the charge checks, e.g. 8 mono, 2 colour and 10 sheets cost 0.8 +
            // 1.0 + 0.5 = 2.3.
            Db.Sql("UPDATE ConfigFee SET BlackPrice=0.1, ColorPrice=0.5, NormalPurchase=0.05 WHERE ConfigID=1");
            Db.Sql("UPDATE ConfigQuota SET QuotaType='M' WHERE ConfigID=1");
            Db.Sql("UPDATE Settings SET F1='Y' WHERE F0 IN ('EnableClient','EnableProject')");
            // logged in before the start: OnStart loads him into the login table
            Db.Sql("INSERT INTO Users (UserName, UserPassword, GroupID, ClientIP, ClientHostName, ClientLoginStatus) VALUES ('j3boot','pw',1,'127.0.0.4','pc-boot','Y')");
            string exe = Path.Combine(Db.RepoRoot, "004_VelveTiaDataServer", "bin", "Debug", "VelveTia.DataServer.exe");
            _service = new MonoService(exe);
            // Throws if the port never opens or the process did not start, so every test in the
            // collection fails fast.
            if (!MonoService.WaitForPort(Port) || !_service.Started)
            {
                throw new InvalidOperationException("The data server did not start.");
            }
            LogFile = Path.Combine(Path.GetDirectoryName(exe), "Log", "DataServer.log");
        }

        public string LogFile { get; private set; }

        public int ServerId
        {
            // Read on each access; Rows[0] throws if the localhost row is missing.
            get { return Convert.ToInt32(Db.Query("SELECT ServerID FROM Servers WHERE ServerName='localhost'").Rows[0][0]); }
        }

        /// <summary>Adds a row (columns "A,B", one value each) and returns its auto-increment key.</summary>
        public int Insert(string table, string columns, params object[] values)
        {
            // One "?" per value, so the column list and the values must have the same count.
            Db.Sql("INSERT INTO `" + table + "` (" + columns + ") VALUES (" + string.Join(",", values.Select(v => "?")) + ")", values);
            string key = Db.Query("SHOW KEYS FROM `" + table + "` WHERE Key_name='PRIMARY'").Rows[0]["Column_name"].ToString();
            // Returns the highest value of the first primary-key column, which is the new row only
            // while keys increase and no other insert intervenes.
            return Convert.ToInt32(Scalar("SELECT MAX(`" + key + "`) FROM `" + table + "`"));
        }

        public object Scalar(string sql, params object[] args)
        {
            DataTable t = Db.Query(sql, args);
            // Null when the query returns no rows, which WaitFor treats as not yet matching.
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>Polls a query until it gives the expected text (10 s).</summary>
        public bool WaitFor(string expected, string sql, params object[] args)
        {
            // 100 tries 100 ms apart give the roughly 10 s limit.
            for (int i = 0; i < 100; i++)
            {
                object v = Scalar(sql, args);
                // Invariant culture keeps decimals in "7.7000" form whatever the machine's locale.
                if (v != null && Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) == expected) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>POSTs a raw text body (as the agent and clients send JSON) and returns the reply text.</summary>
        public string Post(string path, string body)
        {
            using (var client = new WebClient())
            {
                // The body is sent as text/plain in UTF-8 instead of a JSON content type.
                client.Headers[HttpRequestHeader.ContentType] = "text/plain";
                client.Encoding = Encoding.UTF8;
                return client.UploadString("http://localhost:" + Port + "/" + path, body);
            }
        }

        public string Get(string path)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString("http://localhost:" + Port + "/" + path);
            }
        }

        /// <summary>Sends a card-reader frame as one UDP datagram from the given loopback address.</summary>
        public void SendUdp(string hex, string fromIp = "127.0.0.1")
        {
            // Binding to the given loopback address makes the server see that address as the
            // reader IP, which is how tests pick the swiping printer.
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Parse(fromIp), 0)))
            {
                byte[] frame = Hex(hex);
                udp.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, CardPort));
            }
        }

        public void SendTcp(string hex)
        {
            using (var tcp = new TcpClient("127.0.0.1", CardPort))
            {
                byte[] frame = Hex(hex);
                tcp.GetStream().Write(frame, 0, frame.Length);
                // Keeps the connection open for 300 ms after the write before it is disposed.
                Thread.Sleep(300);
            }
        }

        private static byte[] Hex(string hex)
        {
            hex = hex.Replace(" ", "");
            // Spaces are removed first; an odd trailing hex digit would be dropped by the integer
            // division.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public string Log()
        {
            // FileShare.ReadWrite allows opening the log while the running service still has it
            // open for writing.
            using (var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            // Stops the service before closing the capture listener.
            _service.Dispose();
            PrintServer.Dispose();
        }
    }

    /// <summary>
    /// A loopback HTTP listener standing for a server the data server calls: keeps every request body, answers "OK".
    /// </summary>
    public sealed class HttpCapture : IDisposable
    {
        /// <summary>
        /// Listener on the given prefix; every request body it receives goes into _bodies.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Unbounded, thread-safe queue filled by Serve and drained by WaitFor.
        /// </summary>
        private readonly BlockingCollection<string> _bodies = new BlockingCollection<string>();

        public HttpCapture(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            // A background thread does not keep the test process alive after the tests end.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; once the listener is closed this throws, and
                    // the empty catch ends the loop.
                    HttpListenerContext ctx = _listener.GetContext();
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    {
                        _bodies.Add(reader.ReadToEnd());
                    }
                    // Every request gets "OK", whatever it contains.
                    byte[] ok = Encoding.UTF8.GetBytes("OK");
                    ctx.Response.OutputStream.Write(ok, 0, ok.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>The first request body containing the text, within 10 s (null when none came).</summary>
        public string WaitFor(string text)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            string body;
            // Takes bodies until the 10 s budget runs out; a non-matching body is removed from the
            // queue, so a later WaitFor cannot see it.
            while (_bodies.TryTake(out body, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (body.Contains(text)) return body;
            }
            return null;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
