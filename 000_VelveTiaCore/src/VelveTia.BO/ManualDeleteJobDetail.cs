/*
 * A message carrying a message type and the ID of one job.
 */
namespace VelveTia.BO
{
    public class ManualDeleteJobDetail
    {
        public string MsgType { get; set; }
        public string JobID { get; set; }
    }
}
