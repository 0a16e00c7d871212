/*
 * Reads and saves Printers-side server rows, using a fresh CommonDal per call in some methods and
 * the shared _serversDal in the name-based ones. GetServerByServerName is what the HA lookup and
 * the port update build on.
 */
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using System;

namespace VelveTia.Business
{
    public static class ServersBLL
    {
        public static ServersEntity GetServerByServerID(int serverId)
        {
            // Returns null when no server has this ID.
            return new CommonDal().GetEntities<ServersEntity>("ServerID=?", serverId).FirstOrDefault();
        }

        public static List<ServersEntity> GetServers()
        {
            return new CommonDal().GetEntities<ServersEntity>("");
        }

        public static void UpdateServer(ServersEntity server)
        {
            new CommonDal().SaveEntity(server);
        }


        private static readonly CommonDal _serversDal = new CommonDal();

        public static ServersEntity GetServerByServerName(string serverName)
        {
            return _serversDal.GetEntities<ServersEntity>("ServerName=?", serverName).FirstOrDefault();
        }

        /// <summary>
        /// The HA virtual server a print server belongs to (BatServer, HostIP); a server without one
        /// stands for itself.
        /// </summary>
        public static void GetServerHaVProp(string serverName, out string batServer, out string hostIP)
        {
            ServersEntity server = GetServerByServerName(serverName);
            // With no row or an empty BatServer the server stands for itself, for example "PS1"
            // gives batServer "PS1".
            batServer = server == null || string.IsNullOrEmpty(server.BatServer) ? serverName : server.BatServer;
            // Both a missing server and a null HostIP give an empty string.
            hostIP = server == null ? string.Empty : server.HostIP ?? string.Empty;
        }

        /// <summary>
        /// Stores the port of a print server's HTTP service (where release/delete messages go).
        /// </summary>
        public static void SaveHttpServerPort(string serverName, string port)
        {
            ServersEntity server = GetServerByServerName(serverName);
            // An unknown name throws instead of adding a server row.
            if (server == null)
            {
                throw new ArgumentException("Unknown server " + serverName);
            }
            // The port is stored as given, without any check.
            server.HttpServerPort = port;
            _serversDal.SaveEntity(server);
        }
    }
}
