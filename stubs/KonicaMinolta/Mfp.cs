// Stand-in for the Konica Minolta MFP itself (the device the OpenAPI SDK talks to): not part of the
// vendor SDK. It keeps, per device IP, the applications installed on it, the requests it received and
// its job log, and the listeners the SDK servers opened, so that a test or the example can play the
// device and its panel.
using System;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;

namespace KonicaMinoltaStandIn
{
    public static class Mfp
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, List<ApplicationInfo>> _apps = new Dictionary<string, List<ApplicationInfo>>();
        private static readonly Dictionary<int, DeviceServer> _listeners = new Dictionary<int, DeviceServer>();
        private static readonly Dictionary<string, string> _jobLogs = new Dictionary<string, string>();
        private static readonly List<KeyValuePair<string, object>> _received = new List<KeyValuePair<string, object>>();

        /// <summary>OpenAPI port and SSL mode the device describes (as set on its panel).</summary>
        public static ushort OpenApiPort = 50003;
        public static bool OpenApiSsl = true;

        /// <summary>Installs an application on the device and returns its number (auto numbering).</summary>
        public static int Install(string ip, ApplicationInfo app)
        {
            lock (_lock)
            {
                List<ApplicationInfo> apps = AppsOf(ip);
                int no = 1;
                foreach (ApplicationInfo a in apps)
                {
                    no = Math.Max(no, a.No + 1);
                }
                app.No = no;
                apps.Add(app);
                return no;
            }
        }

        public static int Install(string ip, string name, ApplicationType type)
        {
            ApplicationInfo app = new ApplicationInfo();
            app.Name = name;
            app.FunctionVersion.ApplicationType = type;
            return Install(ip, app);
        }

        public static bool Uninstall(string ip, int appNo)
        {
            lock (_lock)
            {
                return AppsOf(ip).RemoveAll(a => a.No == appNo) > 0;
            }
        }

        public static List<ApplicationInfo> Applications(string ip)
        {
            lock (_lock)
            {
                return new List<ApplicationInfo>(AppsOf(ip));
            }
        }

        private static List<ApplicationInfo> AppsOf(string ip)
        {
            List<ApplicationInfo> apps;
            if (!_apps.TryGetValue(ip ?? "", out apps))
            {
                apps = new List<ApplicationInfo>();
                _apps[ip ?? ""] = apps;
            }
            return apps;
        }

        /// <summary>Records a request the device received.</summary>
        public static void Receive(string ip, object request)
        {
            lock (_lock)
            {
                _received.Add(new KeyValuePair<string, object>(ip, request));
            }
        }

        /// <summary>The requests the device at this IP received, oldest first.</summary>
        public static List<T> Received<T>(string ip)
        {
            lock (_lock)
            {
                List<T> list = new List<T>();
                foreach (KeyValuePair<string, object> r in _received)
                {
                    if (r.Key == ip && r.Value is T)
                    {
                        list.Add((T)r.Value);
                    }
                }
                return list;
            }
        }

        /// <summary>Job log the device hands out on the next log download (null: none).</summary>
        public static void SetJobLog(string ip, string xml)
        {
            lock (_lock)
            {
                _jobLogs[ip] = xml;
            }
        }

        public static string JobLog(string ip)
        {
            lock (_lock)
            {
                string xml;
                return _jobLogs.TryGetValue(ip, out xml) ? xml : null;
            }
        }

        /// <summary>Forgets all devices, requests and listeners.</summary>
        public static void Reset()
        {
            lock (_lock)
            {
                _apps.Clear();
                _jobLogs.Clear();
                _received.Clear();
                _listeners.Clear();
            }
        }

        internal static void Listen(int port, DeviceServer server)
        {
            lock (_lock)
            {
                DeviceServer other;
                if (_listeners.TryGetValue(port, out other) && other != server)
                {
                    throw new InvalidOperationException(string.Format("Port {0} is already in use.", port));
                }
                _listeners[port] = server;
            }
        }

        internal static void Unlisten(int port, DeviceServer server)
        {
            lock (_lock)
            {
                DeviceServer other;
                if (_listeners.TryGetValue(port, out other) && other == server)
                {
                    _listeners.Remove(port);
                }
            }
        }

        /// <summary>The server listening on this port, as the device reaches it (null: none).</summary>
        public static T Listener<T>(int port) where T : DeviceServer
        {
            lock (_lock)
            {
                DeviceServer server;
                return _listeners.TryGetValue(port, out server) ? server as T : null;
            }
        }
    }
}
