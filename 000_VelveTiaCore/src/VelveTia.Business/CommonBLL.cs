using System;
using System.Collections;
using log4net;
using VelveTia.BO;
using VelveTia.Common;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class CommonBLL
    {
        private static readonly ILog _commonLog = LogManager.GetLogger("DataServerLog");

        /// <summary>
        /// Logged-in client PCs: user name to List&lt;string&gt; [IP, host name, "Y"/"N"].
        /// </summary>
        public static Hashtable HtLoginUserInfo { get; set; }

        /// <summary>
        /// The rule check of a submitted job. Answers "NA" (server not monitored or printer unknown: no rule
        /// applies), "DEL" (unknown user, no right for its colour, or not enough quota), "PC" (held in
        /// PrintQueue, QUEUE_TYPE P for the client's confirmation, C card release, F follow-me, CF both) or "WP"
        /// (print: logged and charged). The ports are where the print server (normal and envelope
        /// queues) and the client pop-up listen.
        /// </summary>
        public static string CheckJobDetail(JobDetail job, out string serverName, out int normalPort, out int envelopePort, out int clientPort, out string ruleMsg, out string pcPrintSettingOrigConfig)
        {
            serverName = job.PrintServerName;
            normalPort = 8082;
            envelopePort = int.TryParse(OptionBLL.GetAutoSyncSetting("EnvelopePrinterPort"), out envelopePort) ? envelopePort : 8081;
            clientPort = int.TryParse(OptionBLL.GetAutoSyncSetting("ClientPort"), out clientPort) ? clientPort : 8083;
            pcPrintSettingOrigConfig = string.Empty;
            ruleMsg = string.Empty;

            ServersEntity server = ServersBLL.GetServerByServerName(job.PrintServerName);
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterName(job.PrinterName);
            if (server == null || server.IsMonitored != "Y" || printer == null)
            {
                ruleMsg = "Server not monitored or printer unknown";
                return "NA";
            }
            serverName = server.ServerName;
            int port;
            if (int.TryParse(server.HttpServerPort, out port))
            {
                normalPort = port;
            }

            UsersEntity user = UsersBLL.GetUserByName(OptionBLL.GetAuthMode() == "COMP" ? job.HostName : job.UserName);
            if (user == null)
            {
                ruleMsg = "Unknown user";
                return "DEL";
            }
            ConfigFunctionEntity config = ConfigsBLL.GetConfigFunctionByUserID(user.UserID);
            if (config != null && job.ColorPages > 0 && config.ColorPrint == "N")
            {
                ruleMsg = "No right to print in colour";
                return "DEL";
            }
            if (config != null && job.Pages > job.ColorPages && config.MonoPrint == "N")
            {
                ruleMsg = "No right to print in mono";
                return "DEL";
            }
            PrintLogsEntity printLog = PrintLogsBLL.NewPrintLog(job, user, printer);
            bool unlimited;
            decimal balance = UsersBLL.GetBalance(user.UserID, out unlimited);
            if (!unlimited && balance < printLog.TotalCost)
            {
                ruleMsg = string.Format("Quota not enough: balance {0}, cost {1}", balance, printLog.TotalCost);
                return "DEL";
            }

            GroupsEntity group = GroupsBLL.GetGroupByID(user.GroupID);
            bool clientAudit = OptionBLL.EnableClient() && printer.IsClientAudit == "Y"
                && (user.IsClientAudit == "Y" || (user.IsClientAudit != "N" && group != null && group.IsClientAudit == "Y"));
            string hold = clientAudit ? "P" : (printer.IsCardAudit == "Y" ? "C" : "") + (printer.IsFollowMe == "Y" ? "F" : "");
            hold = hold == "" ? null : hold;
            if (hold != null)
            {
                PrintQueueBLL.InsertPrintQueue(PrintQueueBLL.NewPrintQueue(job, user, printer, hold));
                ruleMsg = "Held (queue type " + hold + ")";
                return "PC";
            }
            PrintLogsBLL.ChargePrintLog(printLog);
            ruleMsg = "Print";
            return "WP";
        }

        /// <summary>
        /// Posts a message to a client PC's pop-up listener; failures (PC off) are only logged.
        /// </summary>
        private static void SendToClient(string host, int port, object message)
        {
            try
            {
                var http = new HttpHelper { HttpUrl = string.Format("http://{0}:{1}/", host, port), Method = "POST", Data = Utility.GetSerializerJson(message), Timeout = 5000 };
                http.Request();
            }
            catch (Exception ex)
            {
                _commonLog.Warn(string.Format("Send message to client {0}:{1} failed.", host, port), ex);
            }
        }

        public static void SendToClientLogoffMsg(string msgType, string message, string clientIp, int port)
        {
            SendToClient(clientIp, port, new { MsgType = msgType, Message = message });
        }

        /// <summary>
        /// Shows a message (resource key msgKey, in the client's language) about a job on the client
        /// PC that sent it.
        /// </summary>
        public static void ShowClientsMsgWithClientLanguage(string msgKey, JobDetail job, int port, string[] msgParams, string title, string language)
        {
            string host = string.IsNullOrEmpty(job.ClientIP) ? job.HostName : job.ClientIP;
            SendToClient(host, port, new { MsgType = "ShowMsg", MsgKey = msgKey, Language = language ?? "ENG", Title = title, Params = msgParams, job.DocName, job.PrinterName, job.JobID });
        }
    }
}
