using System;
using VelveTia.BO;
using VelveTia.Common;
namespace VelveTia.Business
{
    public static class HttpSvcBLL
    {
        /// <summary>
        /// Posts {"MsgType":command,"Value":value} to the print server's HTTP service
        /// (http://serverName:port/, port 8100 when empty) and returns the reply text, or null on error.
        /// </summary>
        private static string PostMsg(string serverName, string port, string command, string value)
        {
            var http = new HttpHelper();
            http.HttpUrl = string.Format("http://{0}:{1}/", serverName, string.IsNullOrEmpty(port) ? "8100" : port);
            http.Method = "POST";
            http.Data = Utility.GetSerializerJson(new HttpMsg { MsgType = command, Value = value });
            try
            {
                return http.Request();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks a print server to "STOP" or "START" its monitor; result is its reply (JSON "Y" on success).
        /// </summary>
        public static bool ServerControl(string serverName, string port, string command, out string result)
        {
            result = PostMsg(serverName, port, command, string.Empty);
            return result != null;
        }

        /// <summary>
        /// Asks a print server for its monitor status ("STOP" when stopped).
        /// </summary>
        public static bool GetServerStatus(string serverName, string port, out string status)
        {
            status = PostMsg(serverName, port, "Status", string.Empty);
            return status != null;
        }

        /// <summary>
        /// Sends a command about one file (e.g. "Delete") to a print server; result "DONE" on success.
        /// </summary>
        public static bool SendControl(string serverName, string port, string command, string fileName, out string result)
        {
            result = PostMsg(serverName, port, command, fileName);
            return result != null;
        }

        /// <summary>
        /// Whether a print server's U-service accepts TCP connections on its port (3 s timeout).
        /// </summary>
        public static bool TestConnectUService(string serverName, string port)
        {
            try
            {
                using (var client = new System.Net.Sockets.TcpClient())
                {
                    return client.ConnectAsync(serverName, int.Parse(port)).Wait(3000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
