namespace VelveTia.BO
{
    /// <summary>
    /// A printer as handed to a print server by GetPrinterList.
    /// </summary>
    public class PrinterObj
    {
        public int PrinterID { get; set; }
        public string PrinterName { get; set; }
        public string PrinterIP { get; set; }
        public string PrinterType { get; set; }
    }
}
