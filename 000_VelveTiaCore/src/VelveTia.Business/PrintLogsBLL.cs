using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelveTia.Common.DataStructure;
using VelveTia.Dal;
using VelveTia.Entity;
using VelveTia.BO;
namespace VelveTia.Business
{
    public static class PrintLogsBLL
    {
        /// <summary>
        /// Print logs matching every condition (column X for a name "Pu_X"; an empty value also matches NULL).
        /// </summary>
        public static List<PrintLogsEntity> GetPrintLogs(List<Param> where)
        {
            int maxId = 0;
            return GetPrintLogs(where, ref maxId, int.MaxValue);
        }

        /// <summary>
        /// The next 50 matching print logs after JobID maxId, in JobID order; maxId becomes the last JobID read.
        /// </summary>
        public static List<PrintLogsEntity> GetPrintLogs(List<Param> where, ref int maxId)
        {
            return GetPrintLogs(where, ref maxId, 50);
        }

        private static List<PrintLogsEntity> GetPrintLogs(List<Param> where, ref int maxId, int count)
        {
            var columns = typeof(PrintLogsEntity).GetProperties().Select(p => p.Name).ToList();
            var sql = new StringBuilder("JobID > ?");
            var args = new List<object> { maxId };
            foreach (Param param in where)
            {
                string column = param.Name.StartsWith("Pu_") ? param.Name.Substring(3) : param.Name;
                if (!columns.Contains(column))
                {
                    throw new ArgumentException("Unknown print log column " + param.Name);
                }
                sql.Append(string.IsNullOrEmpty(param.Value) ? " AND (`" + column + "` IS NULL OR `" + column + "` = '')" : " AND `" + column + "` = ?");
                if (!string.IsNullOrEmpty(param.Value))
                {
                    args.Add(param.Value);
                }
            }
            sql.Append(" ORDER BY JobID LIMIT " + count);
            List<PrintLogsEntity> logs = new CommonDal().GetEntities<PrintLogsEntity>(sql.ToString(), args.ToArray());
            if (logs.Count > 0)
            {
                maxId = logs[logs.Count - 1].JobID;
            }
            return logs;
        }

        /// <summary>
        /// Print logs submitted from start up to (not including) end, of one user ("" for all).
        /// </summary>
        public static List<PrintLogsEntity> GetPrintLogs(DateTime start, DateTime end, string userName)
        {
            return string.IsNullOrEmpty(userName)
                ? new CommonDal().GetEntities<PrintLogsEntity>("SubmitTime >= ? AND SubmitTime < ?", start, end)
                : new CommonDal().GetEntities<PrintLogsEntity>("SubmitTime >= ? AND SubmitTime < ? AND `User` = ?", start, end, userName);
        }

        public static PrintLogsEntity GetPrintLogByJobID(int jobID)
        {
            return new CommonDal().GetEntities<PrintLogsEntity>("JobID = ?", jobID).FirstOrDefault();
        }

        public static void UpdatePrintLog(PrintLogsEntity printLog)
        {
            new CommonDal().SaveEntity(printLog);
        }

        /// <summary>
        /// Removes the stored text content of the print logs of a server (after the server cleaned its files).
        /// </summary>
        public static void CleanPrintContent(int serverID)
        {
            DbHelper.ExecuteNonQuery("DELETE c FROM PrintLogsContent c JOIN PrintLogs l ON l.JobID = c.Pu_JobID WHERE l.ServerID = ?", serverID);
        }

        private static readonly CommonDal _logsDal = new CommonDal();

        /// <summary>
        /// Print logs submitted between start and end, each non-empty filter matched as a substring.
        /// </summary>
        public static List<PrintLogsEntity> GetPrintLogs(string userName, string groupName, string printerName, string serverName, string ipAddress, string computer, string docName, DateTime start, DateTime end)
        {
            var where = new List<string> { "SubmitTime>=?", "SubmitTime<=?" };
            var args = new List<object> { start, end };
            string[] columns = { "User", "GroupName", "PrinterName", "PrinterServer", "IP", "Computer", "Document" };
            string[] values = { userName, groupName, printerName, serverName, ipAddress, computer, docName };
            for (int i = 0; i < columns.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                {
                    where.Add("`" + columns[i] + "` LIKE ?");
                    args.Add("%" + values[i] + "%");
                }
            }
            return _logsDal.GetEntities<PrintLogsEntity>(string.Join(" AND ", where), args.ToArray());
        }

        public static PrintLogsEntity GetPrintLogByFunctionGUIDPurely(string functionGuid)
        {
            return _logsDal.GetEntities<PrintLogsEntity>("FunctionGUID=?", functionGuid).FirstOrDefault();
        }

        /// <summary>
        /// Stores the outcome a plug-in reports for a job.
        /// </summary>
        public static void UpdatePrintLogResult(PrintResult printResult)
        {
            DbHelper.ExecuteNonQuery("UPDATE PrintLogs SET Status=?, ResultDesc=? WHERE FunctionGUID=?", printResult.Status, printResult.ResultDesc, Guid16(printResult.JobID));
        }

        /// <summary>
        /// Print logs are found by the first 16 characters of the job GUID (see ManualDeleteJob).
        /// </summary>
        public static string Guid16(string jobId)
        {
            return jobId != null && jobId.Length > 16 ? jobId.Substring(0, 16) : jobId;
        }

        /// <summary>
        /// A print log for a job as the print server reported it: its cost priced on its printer.
        /// </summary>
        public static PrintLogsEntity NewPrintLog(JobDetail job, UsersEntity user, PrintersEntity printer)
        {
            decimal mono = 0, color = 0, paper = 0;
            var info = new PrintInfo { PaperSize = job.PageSize, Copies = job.Copies, Duplex = job.Duplex == 0 ? "S" : "D", ColorPages = job.ColorPages, MonoPages = job.Pages - job.ColorPages };
            decimal cost = printer == null ? 0 : CostBLL.GetTotalMonoColorPaperCost(printer, info, ref mono, ref color, ref paper);
            DateTime submit;
            return new PrintLogsEntity
            {
                FunctionGUID = Guid16(job.JobID),
                UserID = user == null ? 0 : user.UserID,
                User = user == null ? job.UserName : user.UserName,
                UserFullName = user == null ? null : user.UserFullName,
                GroupID = user == null ? 0 : user.GroupID,
                PrinterID = printer == null ? 0 : printer.PrinterID,
                PrinterName = job.PrinterName,
                ServerID = printer == null ? 0 : printer.ServerID,
                PrinterServer = job.PrintServerName,
                Computer = job.HostName,
                IP = job.ClientIP,
                Document = job.DocName,
                ColorPages = job.ColorPages,
                MonoPages = job.Pages - job.ColorPages,
                Copies = job.Copies,
                TotalPages = job.Pages * Math.Max(job.Copies, 1),
                TotalCost = cost,
                PaperSize = job.PageSize,
                Duplex = info.Duplex,
                Status = "P",
                SubmitTime = DateTime.TryParse(job.SubmitTime, out submit) ? submit : DateTime.Now
            };
        }

        /// <summary>
        /// Saves a reported job's log without charging anyone (backup and agent logs).
        /// </summary>
        public static void SavePrintLog(JobDetail job)
        {
            UsersEntity user = UsersBLL.GetUserByName(job.UserName);
            _logsDal.SaveEntity(NewPrintLog(job, user, PrintersBLL.GetPrinterByPrinterName(job.PrinterName)));
        }

        /// <summary>
        /// Saves a printed job's log (status "P") and charges it: the user's totals and quota, the
        /// group's totals (unless only projects are charged and the job has one) and the project's.
        /// ManualDeleteJob reverses exactly this.
        /// </summary>
        public static void ChargePrintLog(PrintLogsEntity printLog)
        {
            GroupsEntity group = null;
            UsersEntity user = UsersBLL.GetUserByID(printLog.UserID);
            if (user != null)
            {
                group = GroupsBLL.GetGroupByID(user.GroupID);
                printLog.GroupName = group == null ? null : group.GroupName;
            }
            printLog.Status = "P";
            _logsDal.SaveEntity(printLog);
            if (user == null)
            {
                return;
            }
            user.TotalCost += printLog.TotalCost;
            user.TotalJobs++;
            user.TotalPages += printLog.TotalPages;
            user.CurrentQuota -= printLog.TotalCost;
            UsersBLL.UpdateUser(user);
            bool hasProject = !string.IsNullOrEmpty(printLog.ProjectID);
            if (group != null && !(hasProject && OptionBLL.EnableChargeOnlyOnProject()))
            {
                group.TotalJobs++;
                group.TotalPages += printLog.TotalPages;
                group.TotalCost += printLog.TotalCost;
                GroupsBLL.UpdateGroup(group);
            }
            ProjectInfoEntity project = hasProject ? ProjectBLL.GetProjectByID(printLog.ProjectID) : null;
            if (project != null)
            {
                project.TotalJobs++;
                project.TotalPages += printLog.TotalPages;
                project.TotalCost += printLog.TotalCost;
                ProjectBLL.SaveProject(project);
            }
        }

        /// <summary>
        /// Logs and charges a copy, scan or print job an MFP plug-in reports, at the given cost.
        /// </summary>
        public static void SavePrintLog(JobDetailPlugIn job, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(job.PrinterIP);
            UsersEntity user = UsersBLL.GetUserByName(job.UserName);
            ChargePrintLog(new PrintLogsEntity
            {
                FunctionGUID = Guid16(string.IsNullOrEmpty(job.JobID) ? Guid.NewGuid().ToString("N") : job.JobID),
                UserID = user == null ? 0 : user.UserID,
                User = job.UserName,
                GroupID = user == null ? 0 : user.GroupID,
                PrinterID = printer == null ? 0 : printer.PrinterID,
                PrinterName = printer == null ? null : printer.PrinterName,
                ServerID = printer == null ? 0 : printer.ServerID,
                IP = job.PrinterIP,
                Document = job.DocName,
                ColorPages = job.ColorPages,
                MonoPages = job.MonoPages,
                Copies = job.Copies,
                TotalPages = (job.ColorPages + job.MonoPages) * Math.Max(job.Copies, 1),
                TotalCost = totalCost,
                PaperSize = job.PaperSize,
                Duplex = job.Duplex,
                LogType = job.JobType,
                SubmitTime = job.SubmitTime == DateTime.MinValue ? DateTime.Now : job.SubmitTime
            });
        }

        /// <summary>
        /// Logs and charges a plug-in job priced here; sep joins several document names.
        /// </summary>
        public static void SavePrintLog(JobDetailPlugIn job, string sep)
        {
            decimal mono = 0, color = 0, paper = 0;
            decimal total = CostBLL.GetTotalScanMonoColorPaperCost(job.PrinterIP, job.PaperSize, job.Copies, job.Duplex, job.ColorPages, job.MonoPages, ref mono, ref color, ref paper, job.JobType);
            job.DocName = job.DocName == null ? null : string.Join(", ", job.DocName.Split(new[] { sep }, StringSplitOptions.RemoveEmptyEntries));
            SavePrintLog(job, total, mono, color, paper);
        }

        public static void SavePrintLogForKM(JobDetailPlugIn job, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost)
        {
            SavePrintLog(job, totalCost, monoCost, colorCost, paperCost);
        }
    }
}
