/*
 * Name and port of one server; the port is held as text.
 */
namespace VelveTia.BO
{
    public class ServerInfo
    {
        public string ServerName { get; set; }
        public string ServerPort { get; set; }
    }
}
