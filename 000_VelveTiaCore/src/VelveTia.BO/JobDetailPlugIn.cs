using System;

namespace VelveTia.BO
{
    /// <summary>
    /// A finished print, copy or scan job as an MFP plug-in reports it.
    /// </summary>
    public class JobDetailPlugIn
    {
        public string JobID { get; set; }
        public string JobType { get; set; }
        public string UserName { get; set; }
        public string PrinterIP { get; set; }
        public string DocName { get; set; }
        public string PaperSize { get; set; }
        public string Duplex { get; set; }
        public int Copies { get; set; }
        public int ColorPages { get; set; }
        public int MonoPages { get; set; }
        public DateTime SubmitTime { get; set; }
    }
}
