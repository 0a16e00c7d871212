using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VelveTia.KonicaMinolta.Tests
{
    /// <summary>
    /// An SMTP server on loopback that accepts every mail and keeps each session's text (commands and data).
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly List<string> _mails = new List<string>();

        public SmtpSink(int port)
        {
            // IPAddress.Loopback accepts only local connections; Start throws if the port is
            // already taken.
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // Dispose stops the listener, which makes the blocked accept throw and ends
                    // this thread.
                    return;
                }
                // ASCII decoding turns non-ASCII bytes into '?'. AutoFlush sends each reply at
                // once, ending it with CRLF as SMTP requires.
                using (client)
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    StringBuilder session = new StringBuilder();
                    writer.WriteLine("220 sink");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        session.AppendLine(line);
                        if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                        {
                            writer.WriteLine("354 go on");
                            // Message lines are read up to a lone "." line, which is not recorded,
                            // and are then accepted with 250.
                            while ((line = reader.ReadLine()) != null && line != ".")
                            {
                                session.AppendLine(line);
                            }
                            writer.WriteLine("250 queued");
                        }
                        else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                        {
                            writer.WriteLine("250 ok");
                        }
                    }
                    // Reached after QUIT, or when the client disconnects and ReadLine returns
                    // null.
                    lock (_mails)
                    {
                        _mails.Add(session.ToString());
                    }
                }
            }
        }

        public List<string> Mails
        {
            get
            {
                lock (_mails)
                {
                    // Returns a copy, so callers can enumerate it while the server thread keeps
                    // adding.
                    return new List<string>(_mails);
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
