namespace VelveTia.BO
{
    /// <summary>
    /// One job of a release/delete message to the print server.
    /// </summary>
    public class PQueue
    {
        public string JobId { get; set; }
        public string FunctionGuid { get; set; }
        public string QueueName { get; set; }
        public string PrinterName { get; set; }
        public string EnableAdv { get; set; }
        public int JobNum { get; set; }
    }
}
