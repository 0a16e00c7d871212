/*
 * Gives the Printers row shape for CommonDal's mapping, with PrinterID first as the key. ServerID
 * and ConfigID point a printer at its server and configuration rows.
 */
namespace VelveTia.Entity
{
    /// <summary>
    /// A printer (MFP or queue) watched by a print server (table Printers).
    /// </summary>
    public class PrintersEntity
    {
        public int PrinterID { get; set; }
        public int ServerID { get; set; }
        public int ConfigID { get; set; }
        public string PrinterName { get; set; }
        public string PrinterIP { get; set; }
        public string PrinterType { get; set; }
        public string PrinterGroupID { get; set; }
        /// <summary>
        /// Flags such as IsVirtual and IsCardLogin are strings, not bools, so ToEntities copies the
        /// stored text as it is.
        /// </summary>
        public string IsVirtual { get; set; }
        public string MfpSerialNumber { get; set; }
        public string KMPassword { get; set; }
        public string CardReaderURI { get; set; }
        public int DPI { get; set; }
        public string IsCardLogin { get; set; }
        public string IsCardAudit { get; set; }
        public string IsFollowMe { get; set; }
        public string IsClientAudit { get; set; }
    }
}
