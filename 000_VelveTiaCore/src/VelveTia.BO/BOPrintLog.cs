/*
 * A flat row for one print job: who printed, on which printer and server, from which computer,
 * page counts, copies, cost, status and submit time.
 */
using System;

namespace VelveTia.BO
{
    /// <summary>
    /// A print log row as ExportSvc hands it out.
    /// </summary>
    public class BOPrintLog
    {
        public int JobId { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string GroupName { get; set; }
        public string PrinterName { get; set; }
        public string ServerName { get; set; }
        public string Computer { get; set; }
        public string IP { get; set; }
        public string DocumentName { get; set; }
        public string ImageFileName { get; set; }
        /// <summary>
        /// Colour and mono pages are kept apart here, unlike JobDetail, whose Pages is the total.
        /// </summary>
        public int ColorPages { get; set; }
        public int MonoPages { get; set; }
        public int Copies { get; set; }
        public decimal TotalCost { get; set; }
        public string PaperSize { get; set; }
        public string Duplex { get; set; }
        public string Status { get; set; }
        public DateTime SubmitTime { get; set; }
    }
}
