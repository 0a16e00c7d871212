/*
 * Serves HTTP on a free loopback port for schedule tests. It records each request as its path and
 * query, a space, and its body, and answers with the bytes from the replaceable Reply function.
 * Requests are handled one at a time on a background thread until Dispose closes the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VelveTia.Schedule.Tests
{
    /// <summary>
    /// Stands in on 127.0.0.1 for a print server's HTTP service: records each request (URL and body)
    /// and answers with Reply(url, body) (null: 404).
    /// </summary>
    public sealed class PrintServerListener : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _requests = new List<string>();

        /// <summary>
        /// A public field, so a test can swap it out; it is read on every request and by default
        /// answers the JSON string "Y".
        /// </summary>
        public Func<string, string, byte[]> Reply = (url, body) => Encoding.UTF8.GetBytes("\"Y\"");

        public PrintServerListener()
        {
            // Binding port 0 makes the OS pick a free port; the probe is then stopped so
            // HttpListener can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        /// <summary>
        /// "url body" of each request so far.
        /// </summary>
        public List<string> Requests
        {
            get { lock (_requests) { return new List<string>(_requests); } }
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
                    // Close in Dispose makes GetContext throw, which ends the thread.
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                // PathAndQuery drops the scheme and host, e.g. "/a?b=1".
                string url = context.Request.Url.PathAndQuery;
                lock (_requests)
                {
                    _requests.Add(url + " " + body);
                }
                byte[] answer = Reply(url, body);
                if (answer == null)
                {
                    context.Response.StatusCode = 404;
                    answer = new byte[0];
                }
                // Setting the length before writing sends a fixed-length body, which is empty for
                // a 404.
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
