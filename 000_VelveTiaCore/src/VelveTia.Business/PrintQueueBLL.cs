using System.Collections.Generic;
using System.Linq;
using VelveTia.BO;
using VelveTia.Common;
using VelveTia.Dal;
using VelveTia.Entity;
using System;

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
            int jobNum;
            int.TryParse(queue.JOB_NUM, out jobNum);
            PrintJobs job = new PrintJobs
            {
                MsgType = "release_job",
                Queues = new List<PQueue> { new PQueue { JobId = queue.QUEUE_ID, PrinterName = printer.PrinterName, JobNum = jobNum } }
            };
            new HttpHelper { HttpUrl = UServiceUrl(queue), Method = "POST", Data = Utility.GetSerializerJson(job) }.Request();
            DbHelper.ExecuteNonQuery("DELETE FROM PrintQueue WHERE ID=?", queue.ID);
        }

        /// <summary>
        /// The jobs held in the print queue.
        /// </summary>
        public static List<PrintQueueEntity> GetPrintQueue()
        {
            return new CommonDal().GetEntities<PrintQueueEntity>("");
        }

        private static readonly CommonDal _queueDal = new CommonDal();

        // QUEUE_TYPE of a held job: "P" client confirmation, "C" card release, "F" follow-me, "CF" both, "A" audit.
        private static List<PrintQueueEntity> Queues(string where, params object[] args)
        {
            return _queueDal.GetEntities<PrintQueueEntity>(where, args);
        }

        public static PrintQueueEntity GetPrintQueueByServerNameAndGUID(string serverName, string jobGuid)
        {
            return Queues("PRINT_SERVER=? AND QUEUE_ID=?", serverName, jobGuid).FirstOrDefault();
        }

        public static PrintQueueEntity GetPrintQueueByServerNameAndJobID(string serverName, string jobNum)
        {
            return Queues("PRINT_SERVER=? AND JOB_NUM=?", serverName, jobNum).FirstOrDefault();
        }

        public static PrintQueueEntity GetPrintQueueByID(string queueId)
        {
            return Queues("QUEUE_ID=?", queueId).FirstOrDefault();
        }

        public static void DeletePrintQueue(PrintQueueEntity queue)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM PrintQueue WHERE ID=?", queue.ID);
        }

        /// <summary>
        /// Stores the queue row as a new row (also after DeletePrintQueue of the same object).
        /// </summary>
        public static void InsertPrintQueue(PrintQueueEntity queue)
        {
            queue.ID = 0;
            _queueDal.SaveEntity(queue);
        }

        /// <summary>
        /// A held job's queue row.
        /// </summary>
        public static PrintQueueEntity NewPrintQueue(JobDetail job, UsersEntity user, PrintersEntity printer, string queueType)
        {
            DateTime submit;
            return new PrintQueueEntity
            {
                QUEUE_ID = job.JobID,
                JOB_NUM = job.JobIDWindows.ToString(),
                QUEUE_TYPE = queueType,
                USERID = user.UserID,
                USER_NAME = user.UserName,
                PRINTERID = printer.PrinterID,
                PRINTER_NAME = printer.PrinterName,
                PRINT_SERVER = job.PrintServerName,
                DOCUMENT_TITLE = job.DocName,
                SUBMIT_TIME = DateTime.TryParse(job.SubmitTime, out submit) ? submit : DateTime.Now,
                COLOR = job.ColorPages > 0 ? "Y" : "N",
                COPIES = job.Copies,
                DUPLEX = job.Duplex == 0 ? "S" : "D",
                TOTAL_PAGES = job.Pages,
                PAPER_SIZE = job.PageSize,
                IP = job.ClientIP,
                Orientation = job.Orientation,
                HasNInOne = job.HasNInOne,
                PaperSource = job.PaperSource,
                NInOne = job.NInOne,
                PageHeight = job.PageHeight,
                PageWidth = job.PageWidth,
                ActualCopies = job.Copies,
                ActualDuplex = job.Duplex
            };
        }

        private static JobDetail ToJobDetail(PrintQueueEntity q, string printerName)
        {
            return new JobDetail
            {
                PrintServerName = q.PRINT_SERVER, PrinterName = printerName, UserName = q.USER_NAME, ClientIP = q.IP,
                DocName = q.DOCUMENT_TITLE, JobID = q.QUEUE_ID, SubmitTime = q.SUBMIT_TIME.ToString("s"),
                Pages = q.TOTAL_PAGES, ColorPages = q.COLOR == "Y" ? q.TOTAL_PAGES : 0, Copies = q.COPIES, Duplex = q.DUPLEX == "D" ? 1 : 0, PageSize = q.PAPER_SIZE
            };
        }

        /// <summary>
        /// The U-service address of a held job's print server: its HostIP (else its name), port Uda02 (8082 when unset).
        /// </summary>
        private static string UServiceUrl(PrintQueueEntity q)
        {
            ServersEntity server = ServersBLL.GetServerByServerName(q.PRINT_SERVER);
            string host = server != null && !string.IsNullOrEmpty(server.HostIP) ? server.HostIP : q.PRINT_SERVER;
            string port = server != null && !string.IsNullOrEmpty(server.Uda02) ? server.Uda02 : "8082";
            return string.Format("http://{0}:{1}/", host, port);
        }

        /// <summary>
        /// Sends delete_job for a held job to its print server's U-service (Uda02), as ReleaseQueueToPrinter sends release_job.
        /// </summary>
        private static void SendToPrintServer(string msgType, PrintQueueEntity q, string printerName)
        {
            int jobNum;
            int.TryParse(q.JOB_NUM, out jobNum);
            var jobs = new PrintJobs
            {
                MsgType = msgType,
                Queues = new List<PQueue> { new PQueue { JobId = q.QUEUE_ID, FunctionGuid = q.QUEUE_ID, PrinterName = printerName, EnableAdv = "N", JobNum = jobNum } }
            };
            var http = new HttpHelper { HttpUrl = UServiceUrl(q), Method = "POST", Data = Utility.GetSerializerJson(jobs) };
            new RequestUserviceHelper(http, q.QUEUE_ID, string.Empty).Request();
        }

        private static void Release(PrintQueueEntity q, PrintersEntity target)
        {
            ReleaseQueueToPrinter(q, target ?? PrintersBLL.GetPrinterByPrinterID(q.PRINTERID) ?? new PrintersEntity { PrinterName = q.PRINTER_NAME });
        }

        public static void ReleaseClientJob(PrintQueueEntity queue)
        {
            Release(queue, null);
        }

        /// <summary>
        /// Deletes held jobs on their print server and marks their print logs denied (status "D", the
        /// reason in ResultDesc); a job without a log gets a new one, not charged.
        /// </summary>
        public static void DenyPrintQueues(List<PrintQueueEntity> queues, string resultDesc)
        {
            foreach (PrintQueueEntity q in queues)
            {
                PrintersEntity printer = PrintersBLL.GetPrinterByPrinterID(q.PRINTERID);
                SendToPrintServer("delete_job", q, printer == null ? null : printer.PrinterName);
                DeletePrintQueue(q);
                if (DbHelper.ExecuteNonQuery("UPDATE PrintLogs SET Status='D', ResultDesc=? WHERE FunctionGUID IN (?,?)", resultDesc, q.QUEUE_ID, PrintLogsBLL.Guid16(q.QUEUE_ID)) > 0)
                {
                    continue;
                }
                PrintLogsEntity printLog = PrintLogsBLL.NewPrintLog(ToJobDetail(q, printer == null ? null : printer.PrinterName), UsersBLL.GetUserByID(q.USERID), printer);
                printLog.Status = "D";
                printLog.ResultDesc = resultDesc;
                printLog.TotalCost = 0;
                _queueDal.SaveEntity(printLog);
            }
        }

        public static void DenyPrintQueues(List<string> queueIds, string resultDesc)
        {
            DenyPrintQueues(queueIds.Select(GetPrintQueueByID).Where(q => q != null).ToList(), resultDesc);
        }

        public static void ReleaseCardAuditJob(List<string> queueIds)
        {
            queueIds.Select(GetPrintQueueByID).Where(q => q != null).ToList().ForEach(q => Release(q, null));
        }

        public static void ReleaseFollowMeJob(List<string> queueIds, string printerIp)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIp);
            queueIds.Select(GetPrintQueueByID).Where(q => q != null).ToList().ForEach(q => Release(q, printer));
        }

        public static void ReleaseFollowMeJob(string queueId, string printerIp)
        {
            ReleaseFollowMeJob(new List<string> { queueId }, printerIp);
        }

        public static IEnumerable<PrintQueueEntity> GetCardReleaseQueue(string userName, int printerId)
        {
            return Queues("USER_NAME=? AND PRINTERID=? AND QUEUE_TYPE='C'", userName, printerId);
        }

        public static List<PrintQueueEntity> GetCardReleaseQueue(string userName)
        {
            return Queues("USER_NAME=? AND QUEUE_TYPE='C'", userName);
        }

        public static List<PrintQueueEntity> GetCardReleaseQueue()
        {
            return Queues("QUEUE_TYPE='C'");
        }

        public static List<PrintQueueEntity> GetFollowMeQueue(string userName)
        {
            return Queues("USER_NAME=? AND QUEUE_TYPE='F'", userName);
        }

        public static List<PrintQueueEntity> GetFollowMeAndCardReleasePrintJobs(string userName)
        {
            return Queues("USER_NAME=? AND QUEUE_TYPE IN ('C','F','CF')", userName);
        }

        /// <summary>
        /// Jobs waiting for an auditor (QUEUE_TYPE "A"); isAuditor tells whether the user is one (IsAudit "Y").
        /// </summary>
        public static List<PrintQueueEntity> GetAuditPrintQueue(string userName, out bool isAuditor)
        {
            UsersEntity user = UsersBLL.GetUserByName(userName);
            isAuditor = user != null && user.IsAudit == "Y";
            return Queues("QUEUE_TYPE='A'");
        }

        /// <summary>
        /// An auditor's decision on jobs: status "P" releases them, any other denies them.
        /// </summary>
        public static void AuditJobs(List<string> queueIds, string auditUserName, string auditUser, string remark, string reason, string status, bool notify)
        {
            List<PrintQueueEntity> queues = queueIds.Select(GetPrintQueueByID).Where(q => q != null).ToList();
            if (status == "P")
            {
                queues.ForEach(q => Release(q, null));
            }
            else
            {
                DenyPrintQueues(queues, string.IsNullOrEmpty(reason) ? "Audit Deny by " + auditUserName : reason);
            }
        }
    }
}
