using System;

namespace VelveTia.Business
{
    public static class HttpSvcBLL
    {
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
