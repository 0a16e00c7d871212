namespace VelveTia.Entity
{
    /// <summary>
    /// A print server; Uda01 compress time (HH:mm or N), Uda02 U-service port, Uda04 HTTP port, Uda05 clean period, Uda06 last clean (table Servers).
    /// </summary>
    public class ServersEntity
    {
        public int ServerID { get; set; }
        public string ServerName { get; set; }
        public int ConfigID { get; set; }
        public string IsMonitored { get; set; }
        public string BatServer { get; set; }
        public string HostIP { get; set; }
        public string Uda01 { get; set; }
        public string Uda02 { get; set; }
        public string Uda03 { get; set; }
        public string Uda04 { get; set; }
        public string Uda05 { get; set; }
        public string Uda06 { get; set; }
        public string HttpServerPort { get; set; }
    }
}
