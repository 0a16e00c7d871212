/*
 * One job report that CheckJobDetail reads: the server, the printer, the user or host, and the
 * page counts decide the job's outcome.
 */
namespace VelveTia.BO
{
    /// <summary>
    /// A print job as the print-server agent reports it (JSON body of SendJobInfo).
    /// </summary>
    public class JobDetail
    {
        public string MsgType { get; set; }
        /// <summary>
        /// Matched against Servers; an unknown or unmonitored server gives NA.
        /// </summary>
        public string PrintServerName { get; set; }
        public string PrinterName { get; set; }
        public string QueueName { get; set; }
        /// <summary>
        /// The user key, except when AuthMode is COMP; then HostName is used.
        /// </summary>
        public string UserName { get; set; }
        public string HostName { get; set; }
        public string HostIPAddress { get; set; }
        /// <summary>
        /// Where client pop-ups go; when empty, HostName is used instead.
        /// </summary>
        public string ClientIP { get; set; }
        public string DocName { get; set; }
        public string JobID { get; set; }
        public int JobIDWindows { get; set; }
        public string SubmitTime { get; set; }
        /// <summary>
        /// Total pages including colour: Pages 5 with ColorPages 2 means 3 mono pages, which
        /// triggers the mono-right check.
        /// </summary>
        public int Pages { get; set; }
        public int ColorPages { get; set; }
        public int Copies { get; set; }
        public int Duplex { get; set; }
        public string PageSize { get; set; }
        public string DriverType { get; set; }
        public string FindKeyWord { get; set; }
        public string FindFilterKeyWord { get; set; }
        public string Orientation { get; set; }
        public string HasNInOne { get; set; }
        public string PaperSource { get; set; }
        public string NInOne { get; set; }
        public string PageHeight { get; set; }
        public string PageWidth { get; set; }
    }
}
