using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class ServersBLL
    {
        public static ServersEntity GetServerByServerID(int serverId)
        {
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
    }
}
