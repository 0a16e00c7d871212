/*
 * Gives the PrintLogs row shape for CommonDal's mapping. JobID comes first, so it is the key that
 * SaveEntity fills after an insert. Each log keeps user, group, printer and server names beside
 * their IDs, and splits pages into mono and color counts.
 */
using System;

namespace VelveTia.Entity
{
    /// <summary>
    /// One print, copy or scan job as logged; TransFlag "" pending, "1" transferred, "2" error; Uda01 driver type (table PrintLogs).
    /// </summary>
    public class PrintLogsEntity
    {
        public int JobID { get; set; }
        public string FunctionGUID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// User is a reserved word in MySQL, but CommonDal backtick-quotes every column name, so
        /// this property works in the SQL it builds.
        /// </summary>
        public string User { get; set; }
        public string UserFullName { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int PrinterID { get; set; }
        public string PrinterName { get; set; }
        public int ServerID { get; set; }
        public string PrinterServer { get; set; }
        public string Computer { get; set; }
        public string IP { get; set; }
        public string Document { get; set; }
        public string ImgFileName { get; set; }
        public string LogType { get; set; }
        /// <summary>
        /// The page counts are ints, so a NULL cell leaves 0 after ToEntities.
        /// </summary>
        public int TotalPages { get; set; }
        public int MonoPages { get; set; }
        public int ColorPages { get; set; }
        public int Copies { get; set; }
        public string Duplex { get; set; }
        public string PaperSize { get; set; }
        public decimal TotalCost { get; set; }
        public string Status { get; set; }
        public string ResultDesc { get; set; }
        public string ProjectID { get; set; }
        public string TransFlag { get; set; }
        /// <summary>
        /// SubmitTime is not nullable, so a NULL cell leaves DateTime.MinValue.
        /// </summary>
        public DateTime SubmitTime { get; set; }
        public string Uda01 { get; set; }
    }
}
