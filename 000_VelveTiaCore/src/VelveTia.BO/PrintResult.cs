namespace VelveTia.BO
{
    /// <summary>
    /// Result of a print job as the plug-in reports it.
    /// </summary>
    public class PrintResult
    {
        public string JobID { get; set; }
        public string Status { get; set; }
        public string ResultDesc { get; set; }
    }
}
