namespace VelveTia.BO
{
    /// <summary>
    /// Page counts of a print job, priced by CostBLL.
    /// </summary>
    public class PrintInfo
    {
        public string PaperSize { get; set; }
        public int Copies { get; set; }
        public string Duplex { get; set; }
        public int ColorPages { get; set; }
        public int MonoPages { get; set; }
    }
}
