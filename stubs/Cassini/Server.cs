// Stand-in for the Cassini web server library that 002_VelveTiaCassiniServer hosts: the three members it
// calls (Server(port, virtualPath, physicalPath), Start, Stop), serving a folder over HTTP - static files and
// ASP.NET pages (.aspx/.asmx) alike - through Mono's System.Web.Hosting. Written from its caller alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Cassini
{
    public class Server
    {
        private readonly int _port;
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        private HttpListener _listener;
        private Host _host;

        public Server(int port, string virtualPath, string physicalPath)
        {
            _port = port;
            _virtualPath = virtualPath.TrimEnd('/') + "/";
            _physicalPath = Path.GetFullPath(physicalPath.Replace('\\', '/'));
        }

        public void Start()
        {
            // The ASP.NET application domain loads this assembly from the site's bin folder.
            string bin = Path.Combine(_physicalPath, "bin");
            Directory.CreateDirectory(bin);
            string self = typeof(Server).Assembly.Location;
            File.Copy(self, Path.Combine(bin, Path.GetFileName(self)), true);
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), _virtualPath.TrimEnd('/') == "" ? "/" : _virtualPath.TrimEnd('/'), _physicalPath);

            _listener = new HttpListener();
            _listener.Prefixes.Add("http://*:" + _port + _virtualPath);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
        }

        private void Listen()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest req = context.Request;
                byte[] body;
                using (var ms = new MemoryStream())
                {
                    req.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                var headers = new List<string[]>();
                foreach (string name in req.Headers.AllKeys)
                {
                    headers.Add(new[] { name, req.Headers[name] });
                }
                string page = req.Url.AbsolutePath.Substring(Math.Min(_virtualPath.Length, req.Url.AbsolutePath.Length));
                Response resp = _host.Process(req.HttpMethod, page, req.Url.Query.TrimStart('?'), headers.ToArray(), body,
                    req.RemoteEndPoint.Address.ToString(), _port);

                context.Response.StatusCode = resp.Status;
                foreach (string[] h in resp.Headers)
                {
                    if (string.Equals(h[0], "Content-Length", StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (string.Equals(h[0], "Content-Type", StringComparison.OrdinalIgnoreCase))
                        context.Response.ContentType = h[1];
                    else
                        context.Response.AddHeader(h[0], h[1]);
                }
                context.Response.ContentLength64 = resp.Body.Length;
                context.Response.OutputStream.Write(resp.Body, 0, resp.Body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    [Serializable]
    public class Response
    {
        public int Status = 200;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>Lives in the ASP.NET application domain and runs each request through HttpRuntime.</summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Response Process(string verb, string page, string query, string[][] headers, byte[] body, string remote, int port)
        {
            var wr = new WorkerRequest(page, query, verb, headers, body, remote, port);
            HttpRuntime.ProcessRequest(wr);
            wr.Done.WaitOne();
            wr.Result.Body = wr.Output.ToArray();
            return wr.Result;
        }
    }

    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly string _verb;
        private readonly string[][] _headers;
        private readonly byte[] _body;
        private readonly string _remote;
        private readonly int _port;
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public readonly MemoryStream Output = new MemoryStream();
        public readonly Response Result = new Response();

        public WorkerRequest(string page, string query, string verb, string[][] headers, byte[] body, string remote, int port)
            : base(page, query, TextWriter.Null)
        {
            _verb = verb;
            _headers = headers;
            _body = body;
            _remote = remote;
            _port = port;
        }

        public override string GetHttpVerbName() { return _verb; }
        public override string GetRemoteAddress() { return _remote; }
        public override int GetLocalPort() { return _port; }
        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            foreach (string[] h in _headers)
            {
                if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase))
                    return h[1];
            }
            return null;
        }

        public override string[][] GetUnknownRequestHeaders() { return _headers; }

        public override void SendStatus(int statusCode, string statusDescription) { Result.Status = statusCode; }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Result.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Result.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var fs = File.OpenRead(filename))
            {
                if (length < 0)
                    length = fs.Length - offset;
                fs.Seek(offset, SeekOrigin.Begin);
                var buf = new byte[length];
                int read = fs.Read(buf, 0, buf.Length);
                Output.Write(buf, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest() { Done.Set(); }
    }
}
