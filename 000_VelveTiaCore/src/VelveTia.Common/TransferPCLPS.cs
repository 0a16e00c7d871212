namespace VelveTia.Common
{
    /// <summary>
    /// Fetches the PCL/PostScript spool file of a job, rendered at the printer's DPI.
    /// </summary>
    public class TransferPCLPS : ATransfer
    {
        protected override string FileType
        {
            get { return "PCLPS"; }
        }
    }
}
