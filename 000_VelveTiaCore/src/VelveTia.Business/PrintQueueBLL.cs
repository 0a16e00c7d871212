using System.Collections.Generic;
using System.Linq;
using VelveTia.BO;
using VelveTia.Common;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class PrintQueueBLL
    {
        /// <summary>
        /// The user's held jobs of this queue type (F follow-me, CF card and follow-me) that may print on the
        /// printer at this address: those sent to a printer of its printer group (any printer when it has none).
        /// </summary>
        public static List<PrintQueueEntity> GetFollowMeQueueWithGroup(string userName, string printerIp, string queueType)
        {
            CommonDal dal = new CommonDal();
            List<PrintQueueEntity> queues = dal.GetEntities<PrintQueueEntity>("USER_NAME=? AND QUEUE_TYPE=?", userName, queueType);
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIp);
            if (printer != null && !string.IsNullOrEmpty(printer.PrinterGroupID))
            {
                HashSet<int> group = new HashSet<int>(dal.GetEntities<PrintersEntity>("PrinterGroupID=?", printer.PrinterGroupID).Select(p => p.PrinterID));
                queues = queues.Where(q => group.Contains(q.PRINTERID)).ToList();
            }
            return queues.OrderBy(q => q.SUBMIT_TIME).ToList();
        }

        /// <summary>
        /// Releases the user's card-release jobs (C) held for this printer.
        /// </summary>
        public static void ReleaseCardAuditJob(UsersEntity user, PrintersEntity printer)
        {
            foreach (PrintQueueEntity queue in new CommonDal().GetEntities<PrintQueueEntity>("USERID=? AND PRINTERID=? AND QUEUE_TYPE=?", user.UserID, printer.PrinterID, "C"))
            {
                ReleaseQueueToPrinter(queue, printer);
            }
        }

        /// <summary>
        /// Releases the user's follow-me jobs (F and CF) of the printer's group to this printer.
        /// </summary>
        public static void ReleaseCardFollowMeJob(UsersEntity user, PrintersEntity printer)
        {
            foreach (string queueType in new[] { "F", "CF" })
            {
                foreach (PrintQueueEntity queue in GetFollowMeQueueWithGroup(user.UserName, printer.PrinterIP, queueType))
                {
                    ReleaseQueueToPrinter(queue, printer);
                }
            }
        }

        /// <summary>
        /// Tells the job's print server (its U-service port, Servers.Uda02, 8082 when unset) to print the held
        /// job on this printer ("release_job"), then drops it from the queue.
        /// </summary>
        public static void ReleaseQueueToPrinter(PrintQueueEntity queue, PrintersEntity printer)
        {
            ServersEntity server = new CommonDal().GetEntities<ServersEntity>("ServerName=?", queue.PRINT_SERVER).FirstOrDefault();
            string host = server != null && !string.IsNullOrEmpty(server.HostIP) ? server.HostIP : queue.PRINT_SERVER;
            string port = server != null && !string.IsNullOrEmpty(server.Uda02) ? server.Uda02 : "8082";
            int jobNum;
            int.TryParse(queue.JOB_NUM, out jobNum);
            PrintJobs job = new PrintJobs
            {
                MsgType = "release_job",
                Queues = new List<PQueue> { new PQueue { JobId = queue.QUEUE_ID, PrinterName = printer.PrinterName, JobNum = jobNum } }
            };
            new HttpHelper { HttpUrl = string.Format("http://{0}:{1}/", host, port), Method = "POST", Data = Utility.GetSerializerJson(job) }.Request();
            DbHelper.ExecuteNonQuery("DELETE FROM PrintQueue WHERE ID=?", queue.ID);
        }

        /// <summary>
        /// The jobs held in the print queue.
        /// </summary>
        public static List<PrintQueueEntity> GetPrintQueue()
        {
            return new CommonDal().GetEntities<PrintQueueEntity>("");
        }

        /// <summary>
        /// Denies held jobs: their print logs get Status "D" with the reason, and they leave the queue.
        /// </summary>
        public static void DenyPrintQueues(List<PrintQueueEntity> queues, string reason)
        {
            foreach (PrintQueueEntity queue in queues)
            {
                DbHelper.ExecuteNonQuery("UPDATE PrintLogs SET Status = 'D', ResultDesc = ? WHERE FunctionGUID = ?", reason, queue.QUEUE_ID);
                DbHelper.ExecuteNonQuery("DELETE FROM PrintQueue WHERE ID = ?", queue.ID);
            }
        }
    }
}
