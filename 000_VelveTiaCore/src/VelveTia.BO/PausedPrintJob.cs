using System;

namespace VelveTia.BO
{
    /// <summary>
    /// A held print job as the MFP plug-ins list it.
    /// </summary>
    public class PausedPrintJob
    {
        public string JobID { get; set; }
        public string UserName { get; set; }
        public string Color { get; set; }
        public int Copies { get; set; }
        public string DocumentName { get; set; }
        public string Duplex { get; set; }
        public DateTime SubmitTime { get; set; }
        public int TotalPages { get; set; }
        public string PaperSize { get; set; }
        public string ComputerIp { get; set; }
    }
}
