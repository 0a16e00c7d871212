/*
 * Gives the PrintQueue row shape for CommonDal's mapping. The upper-case property names must match
 * the column names, because ToEntities looks columns up by property name and SaveEntity writes
 * those names into the SQL.
 */
using System;

namespace VelveTia.Entity
{
    /// <summary>
    /// A paused job waiting for audit, card release or follow-me; QUEUE_ID is the job GUID, QUEUE_TYPE A/C/F/CF (table PrintQueue).
    /// </summary>
    public class PrintQueueEntity
    {
        /// <summary>
        /// ID is declared first, so it is the numeric key SaveEntity uses. QUEUE_ID is an ordinary
        /// text column and plays no part in choosing INSERT or UPDATE.
        /// </summary>
        public int ID { get; set; }
        public string QUEUE_ID { get; set; }
        public string QUEUE_TYPE { get; set; }
        public string JOB_NUM { get; set; }
        public int USERID { get; set; }
        public string USER_NAME { get; set; }
        public int PRINTERID { get; set; }
        public string PRINTER_NAME { get; set; }
        public string PRINT_SERVER { get; set; }
        public int PROJECT_ID { get; set; }
        public string PROJECT_NAME { get; set; }
        public string DOCUMENT_TITLE { get; set; }
        public string IP { get; set; }
        public DateTime SUBMIT_TIME { get; set; }
        public string COLOR { get; set; }
        public int COPIES { get; set; }
        public string DUPLEX { get; set; }
        public int TOTAL_PAGES { get; set; }
        public string PAPER_SIZE { get; set; }
        public string STATUS { get; set; }
        public string Orientation { get; set; }
        public string HasNInOne { get; set; }
        public string PaperSource { get; set; }
        public string NInOne { get; set; }
        public string PageHeight { get; set; }
        public string PageWidth { get; set; }
        /// <summary>
        /// ActualCopies and ActualDuplex are ints, while DUPLEX is a string, so comparing DUPLEX
        /// with ActualDuplex needs a conversion, and NULL cells read as 0.
        /// </summary>
        public int ActualCopies { get; set; }
        public int ActualDuplex { get; set; }
    }
}
