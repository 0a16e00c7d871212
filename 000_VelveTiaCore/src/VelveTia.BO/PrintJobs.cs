using System.Collections.Generic;

namespace VelveTia.BO
{
    /// <summary>
    /// Message to the print server: MsgType "release_job" or "delete_job" with its jobs.
    /// </summary>
    public class PrintJobs
    {
        public string MsgType { get; set; }
        public List<PQueue> Queues { get; set; }
    }
}
