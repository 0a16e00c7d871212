namespace VelveTia.Common
{
    /// <summary>
    /// Fetches the XPS spool file of a job.
    /// </summary>
    public class TransferXPS : ATransfer
    {
        protected override string FileType
        {
            get { return "XPS"; }
        }
    }
}
