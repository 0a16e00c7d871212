/*
 * Builds a summary of completed print jobs for the current reporting period as XML and sends it to
 * a summary server over a LAN share, MSMQ or FTP. On a machine whose role is "Server Client", it
 * then collects the summaries that other machines have sent. TaskRun reads one settings record and
 * checks whether the period code in F3 (W, M, Q or Y) has rolled over since the last upload time
 * in F7. If it has, TaskRun totals the filtered logs by server, printer, group and user with
 * GetServerReportInfo and writes each set under Root with GenerateSpguXMLFile. Only after a
 * transfer succeeds does it move the period bounds F5/F6 forward, stamp F7 and save, so a failed
 * transfer leaves the period due for the next run. The shared dtStart field names the dated folder
 * on both the sending and the collecting side, and the asynchronous MSMQ handler also reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Messaging;
using System.Xml;
using VelveTia.Entity;

namespace VelveTia.Schedule {
    public class TransferReportSumXml {
        private readonly log4net.ILog log = log4net.LogManager.GetLogger("ScheduleLog");
        /// <summary>
        /// Set from F6 by TaskRun with the time dropped. It is the start bound for the log query
        /// and names the dated ReportSummary folder everywhere, including in
        /// queue_ReceiveCompleted, which only sees the value TaskRun last stored.
        /// </summary>
        public System.DateTime dtStart;
        /// <summary>
        /// Set from F5 with the time dropped, and passed as the end bound to GetPrintLogs.
        /// </summary>
        public System.DateTime dtEnd;

        /// <summary>
        /// The argument is never read. Any exception that escapes the steps below is caught at the
        /// bottom and only its message is logged, so a failing run never reaches the caller.
        /// </summary>
        public void TaskRun(object obj) {
            try {
                // The fields of the settings record are used as follows: F1 is the role, compared
                // with "Server Client"; F2 is the summary host for the share, queue and FTP; F3 is
                // the period code; F4 is a time of day; F5 and F6 are the period end and start; F7
                // is the last upload time; F8 and F9 are the FTP credentials; F10 is the transport
                // (LAN, MQ, or FTP when empty).
                VelveTia.Entity.SettingsEntity settingsEn = VelveTia.Business.OptionBLL.GetSettingByF0(VelveTia.Common.Constant.SettingReportSummary);
                if (settingsEn == null) {
                    log.Info("TransferReprotSumXmlFile Method will not run, caz ReportSummary Settings Nothing .");
                    return;
                }

                // Every transport and the collection step address the host in F2, so without it
                // nothing can be sent or fetched.
                if (string.IsNullOrEmpty(settingsEn.F2)) {
                    log.Info("TransferReprotSumXmlFile Method will not run, caz local Summary Server IP is not set.");
                    return;
                }

                DateTime dtNow = System.DateTime.Now;
                if (string.IsNullOrEmpty(settingsEn.F6)) {
                    // With no period start, the start defaults to the 1st of the current month at
                    // midnight. A run on day 17 of month 5 gives day 1 of month 5.
                    settingsEn.F6 = dtNow.ToString("yyyy-MM-01 00:00:00");
                }

                if (string.IsNullOrEmpty(settingsEn.F5)) {
                    // A missing period end forces monthly mode at midnight, with the end on the
                    // 1st of next month, even if F3 already held another code.
                    settingsEn.F3 = "M";
                    settingsEn.F4 = "00:00:00";
                    settingsEn.F5 = dtNow.AddMonths(1).ToString("yyyy-MM-01 00:00:00");
                }

                DateTime dtLast = System.DateTime.Now;
                if (string.IsNullOrEmpty(settingsEn.F7)) {
                    // With no upload recorded yet, the period start stands in as the last run time
                    // for the due checks below.
                    settingsEn.F7 = settingsEn.F6;
                }

                dtLast = System.DateTime.Parse(settingsEn.F7);
                string serverIp = settingsEn.F2;

                // Both bounds drop their time part, so the log query covers whole days and the
                // folder name is the same for every machine summarising the same period.
                dtStart = System.DateTime.Parse(settingsEn.F6).Date;
                dtEnd = System.DateTime.Parse(settingsEn.F5).Date;

                // 判断本周期是否需要汇总上传
                bool isDue = false;
                // Weekly mode is due only when the last run was before today and either seven or
                // more days have passed, or the last run's DayOfWeek number (Sunday 0 to Saturday
                // 6) is higher than today's, which means a week boundary was crossed. A Friday (5)
                // run followed by a Tuesday (2) run is due. A Monday (1) run followed by a
                // Wednesday (3) run is not.
                if (settingsEn.F3 == "W" && dtLast < dtNow.Date) {
                    if (dtLast.AddDays(7).Date <= dtNow.Date || (int)dtLast.DayOfWeek > (int)dtNow.DayOfWeek) {
                        isDue = true;
                    }
                }

                // Monthly mode compares the 1st of each month, so the task becomes due as soon as
                // the calendar month changes. A last run on day 30 of month 4 and a check on day 1
                // of month 5 is due.
                if (settingsEn.F3 == "M" && Convert.ToDateTime(dtLast.ToString("yyyy-MM-01")) < Convert.ToDateTime(dtNow.ToString("yyyy-MM-01"))) {
                    isDue = true;
                }

                // Quarterly mode needs both a month change and a higher quarter index (Month-1)/3,
                // where months 1–3 give 0 and 4–6 give 1. A year change is accepted too, because
                // going from month 12 (index 3) to month 1 (index 0) lowers the index. Month 3 to
                // month 4 is due; month 4 to month 5 is not.
                if (settingsEn.F3 == "Q" && Convert.ToDateTime(dtLast.ToString("yyyy-MM-01")) < Convert.ToDateTime(dtNow.ToString("yyyy-MM-01"))
                    && ((dtLast.Month - 1) / 3 < (dtNow.Month - 1) / 3 || dtLast.Year < dtNow.Year)) {
                    isDue = true;
                }

                // Yearly mode is due once the year number increases. When no mode is due, control
                // skips straight to the collection step.
                if (settingsEn.F3 == "Y" && dtLast.Year < dtNow.Year) {
                    isDue = true;
                }

                if (isDue) {
                    System.Threading.Thread.Sleep(100);
                    log.Info("TransferReportSumXml public void TaskRun(object obj) begin...");

                    // The host name starts the XML file name. The IP from Utility fills every
                    // ServerIP element and the local share path. A null result is replaced with
                    // empty text before that use.
                    string hostName = System.Net.Dns.GetHostName();         //获取当前服务器主机名
                    string localServerIp = VelveTia.Common.Utility.GetIPbyHostName(hostName);  //接口获取本机IP，非运行IP
                    if (localServerIp == null) {
                        localServerIp = "";
                    }

                    string dirFolder = "";
                    string dirFolderServer = "";
                    // An empty F10 or "FTP" stages the file under the install folder. Any other
                    // value builds UNC paths to the ReportSummary share on this host and on the F2
                    // host, both ending in the dtStart date folder.
                    if (string.IsNullOrEmpty(settingsEn.F10) || settingsEn.F10 == "FTP") {
                        dirFolder = VelveTia.Common.Utility.GetInstallPath() + "\\ReportSummary\\" + dtStart.ToString("yyyy-MM-dd").Trim();//判断如果没有打印ServerIP则进行目前采集文件存放路径
                    } else {
                        dirFolder = @"\\" + localServerIp + @"\ReportSummary\" + dtStart.ToString("yyyy-MM-dd");
                        dirFolderServer = @"\\" + serverIp + @"\ReportSummary\" + dtStart.ToString("yyyy-MM-dd");
                    }
                    // The GUID keeps repeated runs on the same day from overwriting each other.
                    // The .txt name shares the XML stem, and the LAN branch creates that empty
                    // file only after the XML copy has finished.
                    string xmlfilename = hostName + "_" + dtNow.ToString("yyyy-MM-dd") + "_" + System.Guid.NewGuid().ToString("N") + ".xml";
                    string txtfilename = xmlfilename.Substring(0, xmlfilename.LastIndexOf(".xml")) + ".txt";
                    System.Xml.XmlDocument myXmlDoc = new System.Xml.XmlDocument();
                    //创建根结点<Root>
                    System.Xml.XmlElement rootElement = myXmlDoc.CreateElement("Root");
                    myXmlDoc.AppendChild(rootElement);

                    // The logs are fetched for dtStart to dtEnd and then reduced to status "P"
                    // with log types P, C, S or F. All four summaries below are built from this
                    // one filtered list.
                    List<PrintLogsEntity> logList = VelveTia.Business.PrintLogsBLL.GetPrintLogs(dtStart, dtEnd, string.Empty);
                    List<string> status = new List<string>() { "P" };
                    List<string> jobType = new List<string>() { "P", "C", "S", "F" };
                    logList = logList.Where(p => status.Contains(p.Status) && jobType.Contains(p.LogType)).ToList();

                    // The Server summary keeps every server. The other three are sorted by cost
                    // and cut to ten entries inside GetServerReportInfo.
                    List<MasterDetailClass> rptServerSum = this.GetServerReportInfo(logList, "Server");
                    List<MasterDetailClass> rptPrinterSum = this.GetServerReportInfo(logList, "Printer");
                    List<MasterDetailClass> rptGroupSum = this.GetServerReportInfo(logList, "Group");
                    List<MasterDetailClass> rptUserSum = this.GetServerReportInfo(logList, "User");

                    // Each call appends one section under Root, in the order Servers, Printers,
                    // Groups, Users, and returns the same document instance.
                    myXmlDoc = GenerateSpguXMLFile(rptServerSum, myXmlDoc, rootElement, "Server", localServerIp);
                    myXmlDoc = GenerateSpguXMLFile(rptPrinterSum, myXmlDoc, rootElement, "Printer", localServerIp);
                    myXmlDoc = GenerateSpguXMLFile(rptGroupSum, myXmlDoc, rootElement, "Group", localServerIp);
                    myXmlDoc = GenerateSpguXMLFile(rptUserSum, myXmlDoc, rootElement, "User", localServerIp);

                    // In LAN mode the file is saved locally, copied over any same-named file on
                    // the server share, and then the empty .txt is created beside it. Any failure
                    // logs and returns before the settings are advanced, so the period stays due
                    // and the next run retries with a new file name.
                    if (!string.IsNullOrEmpty(settingsEn.F10) && settingsEn.F10 == "LAN") {
                        try {
                            if (!System.IO.Directory.Exists(dirFolder)) {
                                System.IO.Directory.CreateDirectory(dirFolder);
                            }

                            myXmlDoc.Save(dirFolder + "\\" + xmlfilename);

                            if (!System.IO.Directory.Exists(dirFolderServer)) {
                                System.IO.Directory.CreateDirectory(dirFolderServer);
                            }

                            System.IO.File.Copy(dirFolder + "\\" + xmlfilename, dirFolderServer + "\\" + xmlfilename, true);
                            System.IO.File.CreateText(dirFolderServer + "\\" + txtfilename).Dispose();
                        }
                        catch (System.Exception ex) {
                            log.Error(dirFolder + "\\" + xmlfilename + " can not be copied to " + dirFolderServer + "\\" + xmlfilename);
                            log.Error(ex.Message);
                            return;
                        }
                    }

                    else if (!string.IsNullOrEmpty(settingsEn.F10) && settingsEn.F10 == "MQ") {
                        // The send path uses a direct TCP format name for the private PrintUsageMQ
                        // queue on the F2 host. The local queue is created here only for the
                        // "Server Client" role, because that machine also receives from it later
                        // in this run.
                        string queuePath = string.Format("FormatName:DIRECT=TCP:{0}\\Private$\\{1}", settingsEn.F2, "PrintUsageMQ");
                        string queuePathLocal = string.Format(".\\Private$\\{0}", "PrintUsageMQ");
                        if (settingsEn.F1 == "Server Client" && !MessageQueue.Exists(queuePathLocal)) {
                            GenerateMessageQueue(queuePathLocal);
                        }

                        try {
                            // A failed send returns early, skipping the settings update so the
                            // upload is retried on the next run.
                            SentMessage(queuePath, myXmlDoc);
                        }
                        catch (Exception ex) {
                            log.Error(string.Format("Failed to send message to message queue:{0}", queuePath));
                            log.Error(ex.Message);
                            return;
                        }
                    }

                    else {
                        // In FTP mode an existing staging folder is deleted with its contents and
                        // recreated, so it holds only this run's file when the document is saved.
                        string fn = dirFolder + "\\" + xmlfilename;
                        string ftpHostIP = settingsEn.F2;
                        string username = settingsEn.F8;
                        string password = settingsEn.F9;
                        string ftpdirName = "PrintUsage";
                        // The remote path has three levels: PrintUsage, then ReportSummary, then
                        // the dtStart date. Each level is checked and created in turn because
                        // MakeDir issues a single make-directory request for the full path it is
                        // given.
                        string dirFolder1 = ftpdirName + "\\ReportSummary";
                        string remoteDir = dirFolder1 + "\\" + dtStart.ToString("yyyy-MM-dd").Trim();

                        try {
                            if (!System.IO.Directory.Exists(dirFolder)) {
                                System.IO.Directory.CreateDirectory(dirFolder);
                            }
                            else {
                                System.IO.Directory.Delete(dirFolder, true);
                                System.IO.Directory.CreateDirectory(dirFolder);
                            }

                            myXmlDoc.Save(fn);
                            if (!ftpIsExistsFile(ftpdirName, ftpHostIP, username, password)) {
                                MakeDir(ftpdirName, ftpHostIP, username, password);
                            }

                            if (!ftpIsExistsFile(dirFolder1, ftpHostIP, username, password)) {
                                MakeDir(dirFolder1, ftpHostIP, username, password);
                            }
                            if (!ftpIsExistsFile(remoteDir, ftpHostIP, username, password)) {
                                MakeDir(remoteDir, ftpHostIP, username, password);
                            }

                            System.IO.FileInfo fi = new System.IO.FileInfo(fn);

                            UploadFile(fi, remoteDir, ftpHostIP, username, password);
                        }
                        catch (System.Exception ex) {
                            log.Info("上传" + fn + "上传到FTP://" + ftpHostIP +
                              "/" + remoteDir + "/" + xmlfilename + "失败.");
                            log.Error(ex.Message);
                            return;
                        }
                    }

                    // After a successful transfer, F6 becomes the start of the period containing
                    // now and F5 the start of the next, both carrying the F4 time. Because this
                    // window is still in progress, the next due run summarises it once it has
                    // ended. For a run on day 17 of month 5 in M mode, F6 is day 1 of month 5 and
                    // F5 is day 1 of month 6.
                    switch (settingsEn.F3) {
                        case "M":
                            settingsEn.F5 = dtNow.AddMonths(1).ToString("yyyy-MM-01") + " " + settingsEn.F4;
                            settingsEn.F6 = dtNow.ToString("yyyy-MM-01") + " " + settingsEn.F4;
                            break;

                        case "W":
                            // GetMondayDate gives this week's Monday, so the window runs from that
                            // Monday to the following Monday.
                            settingsEn.F5 = GetMondayDate(dtNow).AddDays(7).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            settingsEn.F6 = GetMondayDate(dtNow).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            break;

                        case "Q":
                            // AddDays(1-Day) moves to the 1st of the month, then the month offset
                            // jumps to the next quarter start. In month 5, (5-1)%3 is 1, so adding
                            // 2 months gives month 7. In month 12 the offset is 1 month, which
                            // lands on January of the next year.
                            settingsEn.F5 = dtNow.AddDays(Convert.ToDouble(1 - dtNow.Day)).AddMonths(3 - (dtNow.Month - 1) % 3).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            // Stepping back (Month-1)%3 months from the 1st reaches the quarter
                            // start. Month 5 goes back one month to month 4, and month 12 goes
                            // back two months to month 10.
                            settingsEn.F6 = dtNow.AddDays(Convert.ToDouble(1 - dtNow.Day)).AddMonths(-((dtNow.Month - 1) % 3)).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            break;

                        case "Y":
                            settingsEn.F5 = (new System.DateTime(dtNow.AddYears(1).Year, 1, 1)).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            settingsEn.F6 = (new System.DateTime(dtNow.Year, 1, 1)).ToString("yyyy-MM-dd") + " " + settingsEn.F4;
                            break;

                        default:
                            // Any unknown period code is reset to monthly, and the bounds are
                            // computed as in the M case.
                            settingsEn.F3 = "M";
                            settingsEn.F5 = dtNow.AddMonths(1).ToString("yyyy-MM-01") + " " + settingsEn.F4;
                            settingsEn.F6 = dtNow.ToString("yyyy-MM-01") + " " + settingsEn.F4;
                            break;
                    }

                    // The upload time is recorded with seconds and saved with the new bounds, so
                    // the next run's due checks measure from this moment.
                    settingsEn.F7 = dtNow.ToString("yyyy-MM-dd HH:mm:ss");
                    VelveTia.Business.OptionBLL.SaveSetting(settingsEn);
                    log.Info("TransferReportSumXml public void TaskRun(object obj) Ending...");
                }

                // 下载符合条件的xml
                if (settingsEn.F1 == "Server Client") {
                    // A collector on the LAN transport has nothing to fetch, because senders copy
                    // their files straight to its share. The return ends the whole run.
                    if (!string.IsNullOrEmpty(settingsEn.F10) && settingsEn.F10 == "LAN") {
                        log.Info("TransferReprotSumXmlFile Method will not run, caz Local setting is Summary Server Client.");
                        return;
                    }

                    else if (!string.IsNullOrEmpty(settingsEn.F10) && settingsEn.F10 == "MQ") {
                        log.Info("TransferReprotSumXmlFile run DownloadFile from MQ server.");
                        // The receive side reads the PrintUsageMQ queue on the F2 host through a
                        // direct format name. Receive errors are logged here and not rethrown.
                        string queuePath = string.Format("FormatName:DIRECT=TCP:{0}\\Private$\\{1}", settingsEn.F2, "PrintUsageMQ");
                        string queuePathLocal = string.Format(".\\Private$\\{0}", "PrintUsageMQ");
                        try {
                            if (!MessageQueue.Exists(queuePathLocal)) {
                                GenerateMessageQueue(queuePathLocal);
                            }

                            ReceiveMQMessage(queuePath);
                        }
                        catch (Exception ex) {
                            log.Error(string.Format("failed to receive messages from message queue: {0}", queuePath));
                            log.Error(ex.Message);
                        }
                    }
                    else {
                        log.Info("TransferReprotSumXmlFile run DownloadFile  from FTP server.");
                        // The local target folder mirrors the sender's dated staging folder under
                        // the install path. The remote folder is built exactly as in the upload
                        // branch, so both sides meet in the same dtStart directory.
                        string localDir = VelveTia.Common.Utility.GetInstallPath() + "\\ReportSummary\\" + dtStart.ToString("yyyy-MM-dd").Trim();

                        string ftpHostIP = settingsEn.F2;
                        string username = settingsEn.F8;
                        string password = settingsEn.F9;
                        string ftpdirName = "PrintUsage";
                        string dirFolder1 = ftpdirName + "\\ReportSummary";
                        string remoteDir = dirFolder1 + "\\" + dtStart.ToString("yyyy-MM-dd").Trim();

                        try {
                            //FTP服务器没有此文件
                            if (!ftpIsExistsFile(remoteDir, ftpHostIP, username, password)) {
                                // ftpIsExistsFile also returns false on connection or login
                                // errors, so those cases end the run here quietly as well.
                                return;
                            }

                            List<string> list = ListDirectory(remoteDir, ftpHostIP, username, password, string.Empty);

                            if (list.Count > 0) {
                                if (!System.IO.Directory.Exists(localDir)) {
                                    System.IO.Directory.CreateDirectory(localDir);
                                }

                                System.IO.DirectoryInfo dioFolder = new System.IO.DirectoryInfo(localDir);
                                // Names already present locally are skipped. DownloadFile removes
                                // each remote file after moving it into place, so a file fetched
                                // once is not listed again.
                                foreach (string targetfile in list) {
                                    if (!this.IsAlreadyDownloaded(dioFolder, targetfile)) {
                                        this.DownloadFile(localDir, remoteDir, targetfile, ftpHostIP, username, password);
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex) {
                            log.Error("从服务器FTP://" + ftpHostIP +
                               "/" + remoteDir + "目录下载失败.");
                            log.Error(ex.Message);
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Creates the private queue only when it is missing and grants Everyone read, write and
        /// delete-queue rights. MessageQueueException is logged and rethrown to the caller.
        /// </summary>
        private void GenerateMessageQueue(string queuePath) {
            try {
                if (!MessageQueue.Exists(queuePath)) {
                    this.log.Info(string.Format("Message queue {0} not existed, try to creating ...", queuePath));
                    MessageQueue queue = MessageQueue.Create(queuePath);
                    queue.SetPermissions("Everyone", System.Messaging.MessageQueueAccessRights.GenericRead);
                    queue.SetPermissions("Everyone", System.Messaging.MessageQueueAccessRights.GenericWrite);
                    queue.SetPermissions("Everyone", System.Messaging.MessageQueueAccessRights.DeleteQueue);
                    this.log.Info("Message queue have been created.");
                }
            }
            catch (MessageQueueException ex) {
                this.log.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// GetAllMessages takes a snapshot without removing anything. For each message in that
        /// snapshot one asynchronous receive is started, and each completed receive is handled by
        /// queue_ReceiveCompleted. The number of receives therefore equals the queue length at
        /// snapshot time. Every exception is logged and rethrown, and TaskRun then logs it again.
        /// </summary>
        private void ReceiveMQMessage(string path) {
            MessageQueue queue = new MessageQueue(path);
            queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(System.Xml.XmlDocument) });
            try {
                MessageQueueTransaction trans = new System.Messaging.MessageQueueTransaction();
                queue.ReceiveCompleted += new ReceiveCompletedEventHandler(queue_ReceiveCompleted);
                Message[] messages = queue.GetAllMessages();

                foreach (Message msg in messages) {
                    trans.Begin();

                    queue.BeginReceive();
                    trans.Commit();
                    this.log.Info(string.Format("Successfully to receive messages from message queue: {0}", path));
                }
            }
            catch (MessageQueueException exp) {
                this.log.Error(exp.Message);
                throw exp;
            }
            catch (InvalidCastException exp) {
                this.log.Error(exp.Message);
                throw exp;
            }
            catch (Exception exp) {
                this.log.Error(exp.Message);
                throw exp;
            }
        }

        /// <summary>
        /// Runs when an asynchronous receive completes, outside TaskRun's try block, so every
        /// exception is caught and logged here. A body that is not an XmlDocument leaves xmlDoc
        /// null, so Save throws and the error is logged.
        /// </summary>
        private void queue_ReceiveCompleted(Object sender, ReceiveCompletedEventArgs e) {
            try {
                // Connect to the queue.
                MessageQueue queue = (MessageQueue)sender;
                // End the asynchronous receive operation.
                Message msg = queue.EndReceive(e.AsyncResult);
                msg.Formatter = new XmlMessageFormatter(new Type[] { typeof(System.Xml.XmlDocument) });
                System.Xml.XmlDocument xmlDoc = msg.Body as System.Xml.XmlDocument;
                string targetDir = VelveTia.Common.Utility.GetInstallPath() + "\\ReportSummary\\" + dtStart.ToString("yyyy-MM-dd").Trim();
                // Each message is saved under a fresh GUID name in the dtStart folder, so messages
                // never overwrite one another.
                string fileName = System.Guid.NewGuid().ToString();
                if (!System.IO.Directory.Exists(targetDir))
                    System.IO.Directory.CreateDirectory(targetDir);

                string fullName = String.Format("{0}\\{1}.xml", targetDir, fileName);
                xmlDoc.Save(fullName);
                this.log.Info(string.Format("Collection data is saved successful on path {0}.", fullName));
            }
            catch (Exception exp) {
                this.log.Error(exp.Message);
            }
        }

        /// <summary>
        /// The formatter is set for XmlDocument, matching the one the receiver applies. Exceptions
        /// are logged and rethrown so that TaskRun returns without advancing the period.
        /// </summary>
        private void SentMessage(string path, System.Xml.XmlDocument content) {
            try {
                MessageQueue queue = new MessageQueue(path);
                Message msg = new Message();
                msg.Body = content;
                msg.Formatter = new XmlMessageFormatter(new Type[] { typeof(XmlDocument) });
                MessageQueueTransaction trans = new MessageQueueTransaction();
                trans.Begin();
                queue.Send(msg);
                trans.Commit();
                this.log.Info(string.Format("Successfully to send messages from message queue: {0}", path));
            }
            catch (ArgumentException exp) {
                this.log.Error(exp.Message);
                throw exp;
            }
            catch (Exception exp) {
                this.log.Error(exp.Message);
                throw exp;
            }
        }

        /// <summary>
        /// Returns true only when a file in the folder has exactly this name, compared
        /// case-sensitively. A null, missing or empty folder gives false.
        /// </summary>
        private bool IsAlreadyDownloaded(System.IO.DirectoryInfo dioFolder, string fileName) {
            bool bDownload = false;
            if ((dioFolder != null) && (dioFolder.Exists)) {
                if (dioFolder.GetFiles().Length > 0) {
                    //遍历这个文件夹是否有这个文件
                    foreach (System.IO.FileInfo item in dioFolder.GetFiles()) {
                        if (item.Name.Equals(fileName)) {
                            bDownload = true;
                            break;
                        }
                    }
                }
            }

            return bDownload;
        }

        /// <summary>
        /// DayOfWeek counts Sunday as 0, so i is the number of days since Monday, with Sunday
        /// mapped to 6. Wednesday (3) subtracts 2 days and Sunday subtracts 6. The time of day is
        /// kept, and callers format only the date.
        /// </summary>
        private System.DateTime GetMondayDate(System.DateTime someDate) {
            int i = (int)someDate.DayOfWeek - 1;
            if (i == -1)
                i = 6;
            System.TimeSpan ts = new System.TimeSpan(i, 0, 0, 0);
            return someDate.Subtract(ts);
        }

        private System.Xml.XmlDocument GenerateSpguXMLFile(List<MasterDetailClass> rptSpguSum, System.Xml.XmlDocument myXmlDoc, System.Xml.XmlElement rootElement, string strSpguFlag, string localServerIp) {
            // The section element is the flag plus "s", for example Users. It is appended even
            // when the list is empty, so every section appears in the output.
            System.Xml.XmlElement xchild = myXmlDoc.CreateElement(strSpguFlag + "s");
            rootElement.AppendChild(xchild); //收集数据根节点
            if ((rptSpguSum != null) && (rptSpguSum.Count > 0)) {

                System.Xml.XmlElement xsubnode = null; //创建中间节点
                System.Xml.XmlElement xsub = null; //创建叶子节点

                foreach (MasterDetailClass m in rptSpguSum) {
                    // Each entry gets ID, Name, TotalPages, TotalCost, TotalJobs and ServerIP, in
                    // that order. User entries also get FullName after Name. The mono and colour
                    // page totals are not written.
                    xsubnode = myXmlDoc.CreateElement(strSpguFlag);
                    xchild.AppendChild(xsubnode);

                    xsub = myXmlDoc.CreateElement("ID");
                    xsub.InnerText = m.Key; //设置文本节点
                    xsubnode.AppendChild(xsub);

                    xsub = myXmlDoc.CreateElement("Name");
                    xsub.InnerText = m.Name; //设置文本节点
                    xsubnode.AppendChild(xsub);

                    if (strSpguFlag == "User") {
                        xsub = myXmlDoc.CreateElement("FullName");
                        xsub.InnerText = m.Name; //设置文本节点
                        xsubnode.AppendChild(xsub);
                    }

                    xsub = myXmlDoc.CreateElement("TotalPages");
                    // The numbers are written with ToString, so their format, such as the decimal
                    // separator in TotalCost, follows the current culture.
                    xsub.InnerText = m.TotalPages.ToString(); //设置文本节点
                    xsubnode.AppendChild(xsub);

                    xsub = myXmlDoc.CreateElement("TotalCost");
                    xsub.InnerText = m.TotalCost.ToString(); //设置文本节点
                    xsubnode.AppendChild(xsub);

                    xsub = myXmlDoc.CreateElement("TotalJobs");
                    xsub.InnerText = m.TotalJobs.ToString(); //设置文本节点
                    xsubnode.AppendChild(xsub);

                    xsub = myXmlDoc.CreateElement("ServerIP");
                    xsub.InnerText = localServerIp; //设置文本节点
                    xsubnode.AppendChild(xsub);
                }

            }
            return myXmlDoc;
        }


        /// <summary>
        /// Groups the logs by an ID and name pair, so one ID seen with two different names produces
        /// two entries. Any flag other than Group, User or Server groups by printer. A null or
        /// empty input returns an empty list.
        /// </summary>
        private List<MasterDetailClass> GetServerReportInfo(List<PrintLogsEntity> printLogsEnLst, string strGroupBy, bool isAsc = false) {
            List<MasterDetailClass> lstReturn = new List<MasterDetailClass>();
            if ((printLogsEnLst != null) && printLogsEnLst.Count > 0) {

                if (strGroupBy == "Group") {
                    // When the option is on, only logs without a project ID count toward group
                    // totals. This filter does not apply to the other groupings.
                    if (Business.OptionBLL.EnableChargeOnlyOnProject()) {
                        printLogsEnLst = (from q in printLogsEnLst where q.ProjectID == "" || q.ProjectID == null select q).ToList();
                    }
                }

                if (strGroupBy == "Group") {
                    lstReturn = (from q in printLogsEnLst
                                 group q by new { q.GroupID, q.GroupName } into _printLog
                                 select new MasterDetailClass {
                                     Key = _printLog.Key.GroupID.ToString(),
                                     Name = _printLog.Key.GroupName,
                                     TotalPages = _printLog.Sum(log => Convert.ToInt32(log.TotalPages)),
                                     TotalMonoPages = _printLog.Sum(log => log.MonoPages * Convert.ToInt32(log.Copies)),
                                     TotalColorPages = _printLog.Sum(log => log.ColorPages * Convert.ToInt32(log.Copies)),
                                     TotalCost = _printLog.Sum(log => log.TotalCost),
                                     TotalJobs = _printLog.Count()
                                 }).ToList();
                }
                else if (strGroupBy == "User") {
                    lstReturn = (from q in printLogsEnLst
                                 group q by new { q.UserID, q.User } into _printLog
                                 select new MasterDetailClass {
                                     Key = _printLog.Key.UserID.ToString(),
                                     Name = _printLog.Key.User,
                                     TotalPages = _printLog.Sum(log => Convert.ToInt32(log.TotalPages)),
                                     TotalMonoPages = _printLog.Sum(log => log.MonoPages * Convert.ToInt32(log.Copies)),
                                     TotalColorPages = _printLog.Sum(log => log.ColorPages * Convert.ToInt32(log.Copies)),
                                     TotalCost = _printLog.Sum(log => log.TotalCost),
                                     TotalJobs = _printLog.Count()
                                 }).ToList();
                }
                else if (strGroupBy == "Server") {
                    lstReturn = (from q in printLogsEnLst
                                 group q by new { q.ServerID, q.PrinterServer } into _printLog
                                 select new MasterDetailClass {
                                     Key = _printLog.Key.ServerID.ToString(),
                                     Name = _printLog.Key.PrinterServer,
                                     TotalPages = _printLog.Sum(log => Convert.ToInt32(log.TotalPages)),
                                     TotalMonoPages = _printLog.Sum(log => log.MonoPages * Convert.ToInt32(log.Copies)),
                                     TotalColorPages = _printLog.Sum(log => log.ColorPages * Convert.ToInt32(log.Copies)),
                                     TotalCost = _printLog.Sum(log => log.TotalCost),
                                     TotalJobs = _printLog.Count()
                                 }).ToList();
                }
                else {
                    lstReturn = (from q in printLogsEnLst
                                 group q by new { q.PrinterID, q.PrinterName } into _printLog
                                 select new MasterDetailClass {
                                     Key = _printLog.Key.PrinterID.ToString(),
                                     Name = _printLog.Key.PrinterName,
                                     TotalPages = _printLog.Sum(log => Convert.ToInt32(log.TotalPages)),
                                     TotalMonoPages = _printLog.Sum(log => log.MonoPages * Convert.ToInt32(log.Copies)),
                                     TotalColorPages = _printLog.Sum(log => log.ColorPages * Convert.ToInt32(log.Copies)),
                                     TotalCost = _printLog.Sum(log => log.TotalCost),
                                     TotalJobs = _printLog.Count()
                                 }).ToList();
                }

                // Everything except Server is sorted by cost, highest first, unless isAsc is set,
                // in which case grouping order is kept. It is then cut to the first ten entries.
                // Server summaries are neither sorted nor capped.
                if (strGroupBy != "Server") {
                    if (!isAsc) {
                        lstReturn = lstReturn.OrderByDescending(p => p.TotalCost).ToList();
                    }

                    if (lstReturn.Count > 10) { //最多十条记录
                        lstReturn = lstReturn.Take(10).ToList();
                    }
                }

            }

            return lstReturn;
        }


        /// <summary>
        /// 上传文件到FTP服务器
        /// </summary>
        /// <param name="fileinfo">封装上传文件信息</param>
        /// <param name="targetDir">目标目录</param>
        /// <param name="hostname">FTP主机</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        public void UploadFile(System.IO.FileInfo fileinfo, string targetDir, string hostname, string username,
          string password) {
            // A blank target directory makes the upload a silent no-op.
            if (targetDir.Trim() == "") {
                //在FTP制定目录不能为空
                return;
            }

            // The data is first sent under a GUID name and renamed to the real file name
            // afterwards, so the final name only appears once the whole file is on the server.
            string uri = "FTP://" + hostname + "/" + targetDir + "/" + Guid.NewGuid().ToString();
            // 按照<WebRequest>中关于的请求  
            System.Net.FtpWebRequest ftp = GetRequest(uri, username, password);

            // 指定数据传输类型  
            ftp.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
            ftp.UseBinary = true;

            ftp.UsePassive = true;  // 被动地址，从客户端向FTP服务器传数据
            ftp.ContentLength = fileinfo.Length; // 上传文件大小  

            // 缓冲大小设置为2kb  
            const int BufferSize = 2048;
            // The loop stops at the first read shorter than the 2048-byte buffer. A 5000-byte file
            // is read as 2048, 2048 and 904 bytes. A file of exactly 4096 bytes ends with a
            // zero-byte read whose empty write is harmless.
            byte[] content = new byte[BufferSize - 1 + 1];
            System.IO.FileStream fs;
            // 打开一个文件流 (System.IO.FileStream) 去读上传的文件  
            using (fs = fileinfo.OpenRead()) {
                try {
                    using (System.IO.Stream stream = ftp.GetRequestStream()) {
                        int dataRead;
                        // 把上传的文件写入流  
                        do {
                            dataRead = fs.Read(content, 0, BufferSize);
                            stream.Write(content, 0, dataRead);
                        }
                        while (!(dataRead < BufferSize));

                        stream.Close();
                    }
                }
                finally {
                    fs.Close();
                }
            }

            ftp = null;

            // 按照<WebRequest>中关于的请求  
            ftp = GetRequest(uri, username, password);

            // 指定操作方法
            ftp.Method = System.Net.WebRequestMethods.Ftp.Rename;

            // ftp fileinfo.Name exists file name
            ftp.RenameTo = fileinfo.Name;

            try {
                // If the rename fails, the temporary GUID file is deleted and the original
                // exception is rethrown. If that delete also fails, its exception propagates
                // instead.
                ftp.GetResponse();
            }
            catch (Exception ex) {
                ftp = GetRequest(uri, username, password);
                ftp.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;
                ftp.GetResponse();

                throw ex;
            }

            log.Info("上传" + fileinfo.FullName + "上传到FTP://" + hostname + "/" + targetDir + "/" + fileinfo.Name + "成功.");
            ftp = null;
        }

        /// <summary>
        /// 从FTP服务器下载文件
        /// </summary>
        /// <param name="localDir">本地存放位置</param>
        /// <param name="FtpDir">FTP文件位置</param>
        /// <param name="FtpFile">文件名</param>
        /// <param name="hostname">FTP主机</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param> 
        public void DownloadFile(string localDir, string FtpDir, string FtpFile, string hostname, string username,
          string password) {
            // The remote name must resolve to a path strictly inside localDir. Names such as
            // "..\a.xml", or an empty name that resolves to the folder itself, are rejected before
            // any network call.
            string localFile = GetPathInFolder(localDir, FtpFile);
            if (localFile == null) {
                throw new ArgumentException("Invalid file name: " + FtpFile, "FtpFile");
            }

            // 按照<WebRequest>中关于的请求  
            string uriTemp = "FTP://" + hostname + "/" + FtpDir + "/" + FtpFile;

            string GuidFileName = System.Guid.NewGuid().ToString();
            // The download lands in a GUID-named temporary file in the same folder.
            // FileMode.CreateNew refuses to overwrite, and the real name is only replaced once the
            // whole stream has been read.
            string fileTemp = localDir + "\\" + GuidFileName;

            System.Net.FtpWebRequest ftp = GetRequest(uriTemp, username, password);

            // 指定数据传输类型  
            ftp.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;

            ftp.UseBinary = true;
            // This request uses active mode, unlike the passive mode used for upload and listing.
            ftp.UsePassive = false;

            System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftp.GetResponse();
            try {
                using (System.IO.Stream s = response.GetResponseStream()) {
                    //创建一个文件流 (System.IO.FileStream) 去写下载下来的文件 
                    using (
                      System.IO.FileStream stream = new System.IO.FileStream(fileTemp, System.IO.FileMode.CreateNew)) {
                        // 下载文件
                        try {
                            byte[] buffer = new byte[2048];
                            int read = 0;
                            do {
                                read = s.Read(buffer, 0, buffer.Length);
                                stream.Write(buffer, 0, read);
                            }
                            while (!(read == 0));
                            s.Close();
                            stream.Flush();
                            stream.Close();
                        }
                        catch (Exception) {
                            // 下载异常处理
                            stream.Close();
                            System.IO.File.Delete(fileTemp);
                            throw;
                        }
                    }

                    s.Close();
                }
                response.Close();
            }
            finally {
                if (null != response)
                    response.Close();
            }

            try {
                // File.Delete does nothing when the file does not exist, so a first download goes
                // straight to the move. After the move the remote file is deleted, so each remote
                // file is collected only once.
                System.IO.File.Delete(localFile);
                System.IO.File.Move(fileTemp, localFile);

                // 远程删除ftp文件
                ftp = null;
                ftp = GetRequest(uriTemp, username, password);
                ftp.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;
                ftp.GetResponse();

            }
            catch (System.Exception ex) {
                System.IO.File.Delete(fileTemp);
                throw ex;
            }
            ftp = null;
        }

        /// <summary>
        /// 获取FTP服务器上的文件列表--对服务器上对某个目录进行文件列表查询
        /// </summary>
        /// <param name="targetDir">FTP相对目录下的文件</param>
        /// <param name="hostname">ftp主机名</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>文件信息列表</returns>
        public static List<string> ListDirectory(string targetDir, string hostname, string username, string password,
          string SearchPattern) {
            // Sends a name-list request for the directory plus pattern. Any exception makes the
            // method return null, and an empty response gives an empty list.
            List<string> list = new List<string>();
            try {
                string uriString = "FTP://" + hostname + "/" + targetDir + "/" + SearchPattern;
                System.Net.FtpWebRequest request = GetRequest(uriString, username, password);
                request.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
                request.UsePassive = true;
                request.UseBinary = true;
                // CRLF and bare LF are both turned into CR and the trailing separators are trimmed
                // before splitting. "a.xml\r\nb.xml\r\n" becomes "a.xml\rb.xml", which gives two
                // names.
                string result = GetStringResponse(request).Replace("\r\n", "\r").TrimEnd('\r');
                result = result.Replace("\n", "\r");
                if (result != string.Empty) {
                    list.AddRange(result.Split('\r'));
                }

                return list;
            }
            catch {
            }
            return null;
        }

        /// <summary>
        ///  读取FTP响应字符串
        /// </summary>
        private static string GetStringResponse(System.Net.FtpWebRequest ftp) {
            // Reads the whole response body as text using Encoding.Default, which on the .NET
            // Framework is the system ANSI code page.
            string result = "";
            using (System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftp.GetResponse()) {
                long size = response.ContentLength;
                using (System.IO.Stream datastream = response.GetResponseStream()) {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(datastream, System.Text.Encoding.Default)) {
                        result = sr.ReadToEnd();
                        sr.Close();
                    }

                    datastream.Close();
                }

                response.Close();
            }

            return result;
        }

        /// <summary>
        /// 在FTP服务器上创建一个文件夹
        /// </summary>
        /// <param name="dirName">文件夹名称</param>
        public void MakeDir(string dirName, string ftpHostIP, string username, string password) {
            // Sends one make-directory request for the path as given. Errors, including an
            // existing directory, are only logged, so the caller carries on and any real problem
            // surfaces when the upload fails.
            try {
                string uri = "ftp://" + ftpHostIP + "/" + dirName;
                System.Net.FtpWebRequest reqFTP;
                reqFTP = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri(uri));

                reqFTP.Credentials = new System.Net.NetworkCredential(username, password);
                reqFTP.KeepAlive = false;
                reqFTP.Method = System.Net.WebRequestMethods.Ftp.MakeDirectory;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)reqFTP.GetResponse();
                response.Close();
            }
            catch (System.Exception ex) {
                this.log.Error(ex.Message);
            }
        }

        /// <summary>
        /// 删除FTP上的指定文件夹
        /// </summary>
        /// <param name="dirName">文件夹名称</param>
        public void DelDir(string dirName, string ftpHostIP, string username, string password) {
            // Sends one remove-directory request. Errors are logged and not rethrown.
            try {
                string uri = "ftp://" + ftpHostIP + "/" + dirName;

                System.Net.FtpWebRequest reqFTP;
                reqFTP = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri(uri));

                reqFTP.Credentials = new System.Net.NetworkCredential(username, password);
                reqFTP.KeepAlive = false;

                reqFTP.Method = System.Net.WebRequestMethods.Ftp.RemoveDirectory;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)reqFTP.GetResponse();
                response.Close();
            }
            catch (System.Exception ex) {
                this.log.Error(ex.Message);
            }
        }

        /// <summary>
        /// 改名
        /// </summary>
        /// <param name="currentFilename"></param>
        /// <param name="newFilename"></param>
        public void Rename(string currentFilename, string newFilename, string ftpServerIP, string username, string password) {
            // Only the file-name part of currentFilename is used, addressed at the FTP root.
            // Errors are logged and not rethrown.
            try {
                var fi = new System.IO.FileInfo(currentFilename);
                string uri = "ftp://" + ftpServerIP + "/" + fi.Name;

                System.Net.FtpWebRequest reqFTP;
                reqFTP = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri(uri));

                reqFTP.Credentials = new System.Net.NetworkCredential(username, password);
                reqFTP.KeepAlive = false;

                reqFTP.Method = System.Net.WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = newFilename;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)reqFTP.GetResponse();
                response.Close();
            }
            catch (System.Exception ex) {
                this.log.Error(ex.Message);
            }
        }

        private static string GetPathInFolder(string folder, string fileName) {
            // The base path is normalised to exactly one trailing separator, so "C:\R" and "C:\R\"
            // both become "C:\R\". "a.xml" resolves to "C:\R\a.xml" and is accepted; "..\a.xml"
            // resolves to "C:\a.xml" and gets null. A rooted fileName replaces the base in Combine
            // and is rejected unless it points inside the folder.
            string baseDir = System.IO.Path.GetFullPath(folder).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, fileName));
            if (fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)) {
                return fullPath;
            }
            return null;
        }

        private static System.Net.FtpWebRequest GetRequest(string URI, string username, string password) {
            //根据服务器信息FtpWebRequest创建类的对象
            System.Net.FtpWebRequest result = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(URI);
            //提供身份验证信息
            result.Credentials = new System.Net.NetworkCredential(username, password);
            //设置请求完成之后是否关闭网络连接
            result.KeepAlive = false;
            return result;
        }

        /// <summary>
        /// Treats a successful directory listing as proof that the path exists. Any exception,
        /// including network or login failures, gives false.
        /// </summary>
        private bool ftpIsExistsFile(string dirName, string ftpHostIP, string username, string password) {
            bool isExistsFile = true;
            try {
                string uri = "ftp://" + ftpHostIP + "/" + dirName;
                //根据uri创建FtpWebRequest对象 
                System.Net.FtpWebRequest reqFTP = GetRequest(uri, username, password);
                //指定数据传输类型
                reqFTP.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;

                //向服务器发出请求会返回一个FtpWebResponse的对象 
                System.Net.FtpWebResponse ftpRes = (System.Net.FtpWebResponse)reqFTP.GetResponse();
                ftpRes.Close();
            }
            catch (System.Exception) {
                isExistsFile = false;
            }

            return isExistsFile;
        }
    }

}
