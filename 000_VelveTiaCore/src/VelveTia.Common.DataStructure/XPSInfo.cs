namespace VelveTia.Common.DataStructure
{
    /// <summary>
    /// A print log whose XPS spool file is to be fetched and read.
    /// </summary>
    public class XPSInfo
    {
        public int Pu_JobID { get; set; }
        public string ImageFileName { get; set; }
        public int ServerId { get; set; }
    }
}
