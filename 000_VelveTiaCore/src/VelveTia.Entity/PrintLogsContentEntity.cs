namespace VelveTia.Entity
{
    /// <summary>
    /// The text read from the XPS file of a print log (table PrintLogsContent).
    /// </summary>
    public class PrintLogsContentEntity
    {
        public int ContentID { get; set; }
        public int Pu_JobID { get; set; }
        public string Pu_Content { get; set; }
    }
}
