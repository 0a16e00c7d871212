using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelveTia.Common.DataStructure;
using VelveTia.Dal;
using VelveTia.Entity;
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
    }
}
