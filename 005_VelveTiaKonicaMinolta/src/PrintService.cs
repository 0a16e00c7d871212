/*
 * Runs a Konica Minolta pull-print server for one device: it answers the panel's screen and data
 * requests, lists the signed-in user's queued jobs, and releases or denies the jobs the user
 * picks. The constructor looks up the printer name and wires every server event to a handler here,
 * and StartService then starts listening. After a user signs in, BindPrintObject reloads that
 * user's queue rows into printQueues and rebuilds m_PrintObjects from them. The list screens, the
 * job start handler and the delete handler all share those two collections. Released jobs go to
 * IPlugInService on a worker thread, and deleted jobs go to the same service in one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings;
using KONICAMINOLTA.OpenAPISDK.UtilityLibrary.Convert;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Contracts;
using VelveTia.Entity;
using System.Globalization;

namespace VelveTia.KonicaMinolta
{
    public class PrintService
    {
        /// <summary>
        /// Server whose events are all routed, in the constructor, to handlers on this instance.
        /// </summary>
        private PullPrintServer m_PrintServer;
        /// <summary>
        /// Source of the entries in OnGetControlDataSelection, read as user ID and name pairs.
        /// </summary>
        private SortedList<string, PullPrintUser> m_PrintUsers;
        /// <summary>
        /// Replaced on every BindPrintObject call and keyed by generated IDs of the form
        /// PrintObject000; the panel sends these IDs back in screen, selection and info requests.
        /// </summary>
        private SortedList<string, PrintObject> m_PrintObjects;
        /// <summary>
        /// Read only through UseSSL; the constructor switches the server's SSL off directly instead
        /// of copying this field.
        /// </summary>
        private bool m_Ssl;
        /// <summary>
        /// Runs as a field initializer, before the constructor body, so a port option that
        /// Convert.ToInt32 cannot parse throws while the object is being constructed.
        /// </summary>
        private int m_PortNo = Convert.ToInt32(OptionBLL.GetKonicaMinoltaPort(Constant.KonicaMinoltaPullPrintPort));
        private string m_AppID = KMCommonHelper.PrintServiceID;
        private string m_AppName = KMCommonHelper.PrintServiceName;
        private string m_AppNode = "ISD03G";
        /// <summary>
        /// Keeps the file path of the last print object matched in OnBitmapScreenDisplay across
        /// requests, so a request whose ID matches nothing reuses the earlier path.
        /// </summary>
        private string path = "";

        /// <summary>
        /// Read and written only through AppNo.
        /// </summary>
        private int m_AppNo = 0;

        public int AppNo
        {
            get { return this.m_AppNo; }
            set { this.m_AppNo = value; }
        }

        public string AppID
        {
            get { return this.m_AppID; }
        }
        public string AppName
        {
            get { return this.m_AppName; }
        }
        public string AppNode
        {
            get { return this.m_AppNode; }
        }
        public int ListenPort
        {
            get { return this.m_PortNo; }
        }
        public bool UseSSL
        {
            get { return this.m_Ssl; }
        }

        /// <summary>
        /// Results listed by the status screen; OnJobStatus removes an entry once its driver job
        /// completes or is canceled, and SendToRawResultEventHandler appends them.
        /// </summary>
        private List<SendToRawResultEventArgs> m_SendToRaw = new List<SendToRawResultEventArgs>();

        /// <summary>
        /// Replaced wholesale by GetPrintQueueList; a row's index here becomes the number in its
        /// PrintObject ID.
        /// </summary>
        private List<PrintQueueEntity> printQueues = new List<PrintQueueEntity>();

        private string m_UserName;
        private string m_MFPIpAddress;
        private string m_PrinterName;

        /// <summary>
        /// Sets up the server for the given device IP; the service does not listen until
        /// StartService is called.
        /// </summary>
        public PrintService(string mfpIP)
        {
            this.m_MFPIpAddress = mfpIP;
            // The printer name is used only in log messages, and an unknown IP leaves it empty.
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(m_MFPIpAddress);
            this.m_PrinterName = (printer != null) ? printer.PrinterName : "";

            this.m_PrintServer = new PullPrintServer("_@_ANY_DEVICE_@_");
            this.m_PrintServer.SessionBegin += new SessionBeginEventHandler(this.OnConnect);
            this.m_PrintServer.InitialPanelScreenRequest += new InitialPanelScreenRequestEventHandler(this.OnGetScreenInit);
            this.m_PrintServer.PanelScreenRequest += new PanelScreenRequestEventHandler(this.OnGetScreen);
            this.m_PrintServer.ApplicationAuthenticate += new ApplicationAuthenticateEventHandler(this.OnApplicationAuthenticate);
            this.m_PrintServer.AuthenticationScreenItemsRequest += new AuthenticationScreenItemsRequestEventHandler(this.OnGetDataAuthenticate);
            this.m_PrintServer.DirectoryScreenItemsRequest += new DirectoryScreenItemsRequestEventHandler(this.OnGetDataDirectory);
            this.m_PrintServer.PrintObjectScreenItemsRequest += new PrintObjectScreenItemsRequestEventHandler(this.OnGetDataPrintObject);
            this.m_PrintServer.CustomSettingScreenItemsRequest += new CustomSettingScreenItemsRequestEventHandler(this.OnGetDataCustomSetting);
            this.m_PrintServer.MessageScreenItemsRequest += new MessageScreenItemsRequestEventHandler(this.OnGetDataMessage);
            this.m_PrintServer.ServerStatusScreenItemsRequest += new ServerStatusScreenItemsRequestEventHandler(this.OnGetDataDynamicLink);
            this.m_PrintServer.ApplicationAuthenticateWithScreen += new ApplicationAuthenticateWithScreenEventHandler(this.OnAuthenticate);
            this.m_PrintServer.PrintSettingRequest += new PrintSettingRequestEventHandler(this.OnGetApplicationConfiguration);
            this.m_PrintServer.PrintLimitNotify += new PrintLimitNotifyEventHandler(this.OnSetPrintLimitation);
            this.m_PrintServer.SelectionListItemsRequest += new SelectionListItemsRequestEventHandler(this.OnGetControlDataSelection);
            this.m_PrintServer.JobStart += new JobStartEventHandler(this.OnStartJob);
            this.m_PrintServer.PrintObjectDelete += new PrintObjectDeleteEventHandler(this.OnDeleteObject);
            this.m_PrintServer.JobStatusNotify += new JobStatusNotifyEventHandler(this.OnJobStatus);
            this.m_PrintServer.SessionEnd += new SessionEndEventHandler(this.OnDisconnect);
            this.m_PrintServer.BitmapScreenItemsRequest += new BitmapScreenItemsRequestEventHandler(this.OnBitmapScreenDisplay);
            // SSL is fixed off and the port comes from the option read above, both set before
            // StartService uses the server.
            this.m_PrintServer.Ssl = false;
            this.m_PrintServer.Port = this.m_PortNo;
        }

        /// <summary>
        /// Accepts every session and replaces the constructor's IP with the connecting device's
        /// address, which the later queue lookups and releases use.
        /// </summary>
        private void OnConnect(object sender, SessionBeginEventArgs e)
        {
            e.Response.Result = true;
            this.m_MFPIpAddress = e.IPAddress;
        }

        /// <summary>
        /// Start screen is the job list with select-all and delete enabled and the info button off;
        /// the requested language is also kept as text for the job start message in OnStartJob.
        /// </summary>
        private void OnGetScreenInit(object sender, InitialPanelScreenRequestEventArgs e)
        {
            PrintObjectScreen screen = new PrintObjectScreen("PRINTOBJECTSALES", "");
            screen.EnableSelectAllButton = true;
            screen.EnableDeleteButton = true;
            screen.EnablePrintObjectInfoButton = false;
            screen.Language = e.Request.Language;
            this.currentLanguage = e.Request.Language.ToString();

            e.Response.PanelScreen = screen;
            e.Response.Result = true;
        }

        /// <summary>
        /// Chooses the next screen by the current screen ID and then by the pressed control ID; a
        /// combination not listed leaves the response untouched.
        /// </summary>
        private void OnGetScreen(object sender, PanelScreenRequestEventArgs e)
        {
            switch (e.Request.EventSource.ScreenID)
            {
                case "ROOTDIRECTORY":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // Opens the child directory, whose department buttons lead to the job list
                        // below.
                        case "DIRSALES":
                            e.Response.Result = true;
                            DirectoryScreen childScreen = new DirectoryScreen("CHILDDIRECTORY", "");
                            childScreen.ButtonSize = ButtonSize.Auto;
                            e.Response.PanelScreen = childScreen;
                            break;
                        case "DIRISD":
                            e.Response.Result = true;
                            PrintObjectScreen poScreen = new PrintObjectScreen("PRINTOBJECTISD", "");
                            poScreen.CustomButton.Enable = true;
                            poScreen.CustomButton.ID = "CUSTOM";
                            poScreen.CustomButton.Name = "Custom";
                            poScreen.EnableSelectAllButton = true;
                            poScreen.EnableDeleteButton = true;
                            poScreen.EnablePrintObjectInfoButton = true;
                            e.Response.PanelScreen = poScreen;
                            break;
                        case "LINK":
                            e.Response.Result = true;
                            MessageScreen MS = new MessageScreen("MESSAGE", "Message");
                            e.Response.PanelScreen = MS;
                            break;
                        // Opens the status screen that polls OnGetDataDynamicLink every 10 units
                        // of the SDK's interval.
                        case "STATUS":
                            e.Response.Result = true;
                            ServerStatusScreen SSS = new ServerStatusScreen("DYNAMICLINK", "Message");
                            SSS.PollingInterval = 10;
                            e.Response.PanelScreen = SSS;
                            break;
                    }

                    break;

                case "CHILDDIRECTORY":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // The four department buttons all open the same job list screen.
                        case "DIRBEU":
                        case "DIRBUS":
                        case "DIRBSA":
                        case "DIRBAU":
                            e.Response.Result = true;
                            PrintObjectScreen posScreen = new PrintObjectScreen("PRINTOBJECTSALES", "");
                            posScreen.CustomButton.Enable = true;
                            posScreen.CustomButton.ID = "CUSTOM";
                            posScreen.CustomButton.Name = "Custom Settomg";
                            posScreen.EnableSelectAllButton = true;
                            posScreen.EnableDeleteButton = true;

                            e.Response.PanelScreen = posScreen;
                            break;
                    }

                    break;

                // Controls here whose IDs start with PrintObject are the info buttons, because
                // BindPrintObject gives each info button its object's ID. The message screen
                // reuses that ID as its screen ID so OnGetDataMessage can tell which job was asked
                // for.
                case "PRINTOBJECTISD":
                    if (e.Request.EventSource.ControlID.Equals("STATUS"))
                    {
                        e.Response.Result = true;
                        ServerStatusScreen stateScreen = new ServerStatusScreen("DYNAMICLINK", "Message wiz Link");
                        stateScreen.PollingInterval = 10;
                        e.Response.PanelScreen = stateScreen;
                    }
                    else if (e.Request.EventSource.ControlID.StartsWith("PrintObject"))
                    {
                        e.Response.Result = true;
                        MessageScreen messageScreen = new MessageScreen(e.Request.EventSource.ControlID, "Message");
                        e.Response.PanelScreen = messageScreen;
                    }
                    else if (e.Request.EventSource.ControlID.Equals("CUSTOM"))
                    {
                        CustomSettingScreen customScreen = new CustomSettingScreen("CUSTOM", "Custom Setting");
                        customScreen.LinkButton.Enable = false;
                        e.Response.Result = true;
                        e.Response.PanelScreen = customScreen;
                    }
                    break;
            }
        }
        /// <summary>
        /// Accepts the name the device sends without checking it, echoes it back, and loads that
        /// user's jobs so the first list request has data.
        /// </summary>
        private void OnApplicationAuthenticate(object sender, ApplicationAuthenticateEventArgs e)
        {
            this.m_UserName = e.Request.UserName;
            e.Response.Result = true;
            e.Response.UserName = m_UserName;

            this.BindPrintObject();
        }
        private void OnGetDataAuthenticate(object sender, AuthenticationScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;
        }
        private void OnGetDataDirectory(object sender, DirectoryScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;
        }
        /// <summary>
        /// Reloads from the store on every request and returns the whole list as one page, since
        /// TotalLength equals the count and Ended is true.
        /// </summary>
        private void OnGetDataPrintObject(object sender, PrintObjectScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;

            this.BindPrintObject();
            foreach (PrintObject po in this.m_PrintObjects.Values)
            {
                e.Response.PrintObjects.Add(po);
            }
            e.Response.TotalLength = e.Response.PrintObjects.Count;
            e.Response.Ended = true;
        }

        /// <summary>
        /// Reports the current time in the en-AU culture, so the weekday name is English. Polling
        /// continues while m_SendToRaw holds results, each listed by file name, and stops once the
        /// list is empty.
        /// </summary>
        private void OnGetDataDynamicLink(object sender, ServerStatusScreenItemsRequestEventArgs e)
        {
            DateTime now = DateTime.Now;
            e.Response.Result = true;
            e.Response.Text = now.ToString("yyyy-MM-dd (dddd) HH:mm:ss", new CultureInfo("en-AU"));

            if (this.m_SendToRaw.Count > 0)
            {
                e.Response.PollingEnd = false;
                e.Response.Text += "\n";
                foreach (SendToRawResultEventArgs result in this.m_SendToRaw)
                {
                    e.Response.Text += string.Format("   {0}\n", result.SendToRawRequest.FileName);
                }
                e.Response.Text += "\n\n\nCountinue...";
            }
            else
            {
                e.Response.PollingEnd = true;
                e.Response.Text += "\n\n\nEnd.";
            }
        }
        /// <summary>
        /// Info screens, whose IDs start with PrintObject, get the text built in sbInfo; every
        /// other screen gets the fixed directory message.
        /// </summary>
        private void OnGetDataMessage(object sender, MessageScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;

            if (e.Request.ScreenID.StartsWith("PrintObject"))
            {
                StringBuilder sbInfo = new StringBuilder();
                foreach (PrintObject po in this.m_PrintObjects.Values)
                {
                    if (e.Request.ScreenID.Equals(po.ID))
                    {
                        break;
                    }
                }
                e.Response.Text = sbInfo.ToString();
            }
            else
            {
                e.Response.Text = "Message for the directory screen";
            }
        }
        /// <summary>
        /// Offers one optional alphanumeric text field of 0 to 64 characters whose input is always
        /// shown as asterisks.
        /// </summary>
        private void OnGetDataCustomSetting(object sender, CustomSettingScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;
            StringControl control1 = new StringControl("CTRL1", "String", "");
            control1.MeaningType = MeaningType.None;
            control1.UsageType = UsageType.Option;
            control1.EditType = EditType.Normal;
            control1.Text = null;
            control1.KeyBoardType = KeyBoardType.AlphaNumeric;
            control1.AsteriskDisplayType = AsteriskDisplayType.Always;
            control1.MinLength = 0;
            control1.MaxLength = 64;
            e.Response.InputControls.Add(control1);
        }

        private void OnAuthenticate(object sender, ApplicationAuthenticateWithScreenEventArgs e)
        {
        }
        /// <summary>
        /// Answers with a print setting that is disabled, so the device is given no print options
        /// from this service.
        /// </summary>
        private void OnGetApplicationConfiguration(object sender, PrintSettingRequestEventArgs e)
        {
            PrintSetting setting = new PrintSetting();
            setting.Enabled = false;
            e.Response.PrintSetting = setting;
            e.Response.Result = true;
        }

        /// <summary>
        /// Returns every entry of m_PrintUsers as an ID and name pair in a single page, ending the
        /// list at once.
        /// </summary>
        private void OnGetControlDataSelection(object sender, SelectionListItemsRequestEventArgs e)
        {
            e.Response.Result = true;
            foreach (PullPrintUser user in this.m_PrintUsers.Values)
            {
                e.Response.Selections.Add(new Selection(user.UserID, user.UserName));
            }
            e.Response.TotalLength = e.Response.Selections.Count;
            e.Response.Ended = true;
        }

        private void OnSetPrintLimitation(object sender, PrintLimitNotifyEventArgs e)
        {
            e.Response.Result = true;
        }

		/// <summary>
		/// Set by OnGetScreenInit and read by OnStartJob to choose the language of the job start
		/// message.
		/// </summary>
		private string currentLanguage;

        /// <summary>
        /// Answers the panel at once and leaves the release to a worker thread, so the service
        /// calls do not hold up the response. Select-all takes every listed job; otherwise each
        /// selected ID is matched and removed. The list is then rebuilt from the store before the
        /// thread starts.
        /// </summary>
        private void OnStartJob(object sender, JobStartEventArgs e)
        {
            e.Response.JobStartMessage = KMCommonHelper.GetResourceStr(currentLanguage, "PrintService_JobStartMessage");
            e.Response.Result = true;
           
            List<PrintObject> filePathList = new List<PrintObject>();
            if (e.Request.IsSelectAll)
            {
                foreach (PrintObject po in this.m_PrintObjects.Values)
                {
                    filePathList.Add(po);
                }
                this.m_PrintObjects.Clear();
            }
            else
            {
                foreach (SelectedPrintObject spo in e.Request.SelectedPrintObjects)
                {
                    // Each match is removed and the loop breaks at once, because continuing to
                    // enumerate a SortedList after Remove throws InvalidOperationException.
                    foreach (PrintObject po in this.m_PrintObjects.Values)
                    {
                        if (spo.ID.Equals(po.ID))
                        {
                            filePathList.Add(po);
                            this.m_PrintObjects.Remove(po.ID);
                            break;
                        }
                    }
                }
            }

            this.BindPrintObject();

            // The thread gets its own list of the chosen objects, so the rebuild of m_PrintObjects
            // above does not change what it releases.
            Thread job = new Thread(new ParameterizedThreadStart(SendToRaw));
            job.Start(filePathList);
        }

		/// <summary>
		/// Collects queue IDs, which BindPrintObject stores in FilePath, and denies them in one
		/// service call. Select-all takes the IDs from printQueues rather than from the listed
		/// objects. Errors are only logged, and the finally block always rebuilds the list and
		/// reports success.
		/// </summary>
		private void OnDeleteObject(object sender, PrintObjectDeleteEventArgs e)
        {
            List<string> filePathList = new List<string>();
            try
            {
                if (!e.Request.SelectAll)
                {
                    foreach (SelectedPrintObject spo in e.Request.SelectedPrintObjects)
                    {
                        foreach (PrintObject po in this.m_PrintObjects.Values)
                        {
                            if (spo.ID.Equals(po.ID))
                            {
                                filePathList.Add(po.FilePath);
                                // Breaks right after Remove for the same reason as in OnStartJob:
                                // enumerating further would throw.
                                this.m_PrintObjects.Remove(spo.ID);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    this.m_PrintObjects.Clear();
                    foreach (PrintQueueEntity queue in printQueues)
                    {
                        filePathList.Add(queue.QUEUE_ID);
                    }
                }
                DeletePrintQueue(filePathList);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("PrintService OnDeleteObject error.", ex);
            }
            finally
            {
                this.BindPrintObject();
                e.Response.Result = true;
            }
        }
        /// <summary>
        /// On a completed or canceled job, removes the first result with the same driver job ID.
        /// The break is needed because continuing a foreach over a List after Remove throws.
        /// </summary>
        private void OnJobStatus(object sender, JobStatusNotifyEventArgs e)
        {
            if (e.Report.Status == JobStatusType.Completed || e.Report.Status == JobStatusType.Canceled)
            {
                foreach (SendToRawResultEventArgs result in this.m_SendToRaw)
                {
                    if (result.DriverJobID == e.Report.DriverJobID)
                    {
                        this.m_SendToRaw.Remove(result);
                        break;
                    }
                }
            }
        }
        private void OnDisconnect(object sender, SessionEndEventArgs e)
        {
        }

        /// <summary>
        /// Start failures are logged and not rethrown, so a caller cannot tell from the call
        /// whether the server is listening.
        /// </summary>
        public void StartService()
        {
            try
            {
                this.m_PrintServer.StartService();
                LogHelper.WriteLog(string.Format("PullPrintService is started on {0}({1}), port {2}", this.m_PrinterName, this.m_MFPIpAddress, this.m_PortNo));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("PullPrintService unable to start on {0}({1}), port {2}", this.m_PrinterName, this.m_MFPIpAddress, this.m_PortNo), ex);
            }
        }
        public void StopService()
        {
            try
            {
                this.m_PrintServer.StopService();
                LogHelper.WriteLog(string.Format("PullPrintService Stopped on {0}({1})", this.m_PrinterName, this.m_MFPIpAddress));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("PullPrintService stop failed on {0}({1})", this.m_PrinterName, this.m_MFPIpAddress), ex);
            }
        }
        /// <summary>
        /// Runs on the worker thread from OnStartJob and releases the jobs in list order. The catch
        /// sits outside the loop, so the first failed release skips every job after it, and only
        /// releases that succeed are logged.
        /// </summary>
        private void SendToRaw(object param)
        {
            List<PrintObject> selectedQueueIDs = (List<PrintObject>)param;
            try
            {
                foreach (PrintObject queue in selectedQueueIDs)
                {
                    this.ReleasePrintQueue(queue.FilePath);
                    LogHelper.WriteLog(string.Format("Release FollowMeQueue {0}", queue.FilePath));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("Release FollowMeQueue error.", ex);
            }
        }

        private void SendToRawResultEventHandler(object sender, SendToRawResultEventArgs e)
        {
            this.m_SendToRaw.Add(e);
        }

        /// <summary>
        /// Finds the object whose ID equals the screen ID and writes its file name, size and
        /// creation time. For example, a length of 1234567 prints as 1,234,567 bytes under an
        /// English culture. Each escaped literal puts backslash characters after its item.
        /// </summary>
        private void OnBitmapScreenDisplay(object sender, BitmapScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;

            StringBuilder sbInfo = new StringBuilder();
            foreach (PrintObject po in this.m_PrintObjects.Values)
            {
                if (e.Request.ScreenID.Equals(po.ID))
                {
                    FileInfo poInfo = new FileInfo(po.FilePath);
                    path = po.FilePath;
                    sbInfo.Append(string.Format("{0}\\\\", poInfo.Name));
                    sbInfo.Append(string.Format("SIZE : {0:#,0} bytes\\", poInfo.Length));
                    sbInfo.Append(string.Format("CREATE : {0}\\", poInfo.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
                    break;
                }
            }
            e.Response.Text = sbInfo.ToString();

            // When the converter accepts the path, the converted image is written next to it with
            // a .tmp suffix and opened for the response. That stream is handed to the SDK and not
            // closed here.
            BitmapConverter conv = new BitmapConverter();
            if (conv.CanConvert(path))
            {
                string nFilePath = path + ".tmp";
                // The cast throws InvalidCastException if Convert returns any stream type other
                // than MemoryStream.
                MemoryStream ms = (MemoryStream)conv.Convert(path);
                byte[] bytes = new byte[ms.Length];
                ms.Read(bytes, 0, (int)ms.Length);
                File.WriteAllBytes(nFilePath, bytes);//图片类型
                FileStream fs = File.OpenRead(nFilePath);
                e.Response.FileStream = fs;
            }

        }
        /// <summary>
        /// Reloads the queue and numbers its rows in order. For example, three rows give
        /// PrintObject000, PrintObject001 and PrintObject002, each named with its title and submit
        /// time. The D3 format keeps the sorted key order equal to row order up to 999 rows. At
        /// 1000 rows the order breaks, because PrintObject1000 sorts before PrintObject101.
        /// </summary>
        private void BindPrintObject()
        {
            this.GetPrintQueueList();
            m_PrintObjects = new SortedList<string, PrintObject>();
            for (int i = 0; i < printQueues.Count; i++)
            {
                PrintObject po = new PrintObject();
                po.ID = string.Format("PrintObject{0:D3}", i);
                po.Name = printQueues[i].DOCUMENT_TITLE + " (" + printQueues[i].SUBMIT_TIME.ToString("yyyy-MM-dd HH:mm:ss") + ")";
                po.FilePath = printQueues[i].QUEUE_ID;
                // Giving the info button the object's ID is what lets OnGetScreen and the message
                // and bitmap handlers find the job again.
                po.InfoButton.ID = po.ID;
                m_PrintObjects.Add(po.ID, po);
            }
        }
        /// <summary>
        /// Fetches the user's rows for this device twice, with type "F" and then "CF", and joins
        /// them in that order; the log labels the two results.
        /// </summary>
        private void GetPrintQueueList()
        {
            try
            {
                // The Clear matters only when there is no user name, since then printQueues stays
                // empty and no jobs are listed; otherwise the list is replaced below.
                printQueues.Clear();
                if (!string.IsNullOrEmpty(this.m_UserName))
                {
                    printQueues = PrintQueueBLL.GetFollowMeQueueWithGroup(this.m_UserName, this.m_MFPIpAddress, "F");
                    LogHelper.WriteLog("GetPrintQueueList: FollowMeQueue: " + printQueues.Count);
                    List<PrintQueueEntity> cardAndfollowMePrintQueue = PrintQueueBLL.GetFollowMeQueueWithGroup(this.m_UserName, this.m_MFPIpAddress, "CF");
                    LogHelper.WriteLog("GetPrintQueueList: CardAndFollowMeQueue: " + cardAndfollowMePrintQueue.Count);
                    printQueues.AddRange(cardAndfollowMePrintQueue);
                    LogHelper.WriteLog("GetPrintQueueList: TotalQueue: " + printQueues.Count);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Releases one queued job to this device through the plug-in service. An empty ID is
        /// skipped, and the proxy is closed in finally. Any exception reaches SendToRaw, which logs
        /// it.
        /// </summary>
        private void ReleasePrintQueue(string selectedQueueID)
        {
            IPlugInService proxy = SvcHepler.GetSvcProxy<IPlugInService>();

            if (string.IsNullOrEmpty(selectedQueueID))
            {
                return;
            }
            try
            {
                proxy.ReleaseFollowMeJob(selectedQueueID, this.m_MFPIpAddress);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                SvcHepler.Close<IPlugInService>(proxy);
            }
        }
        /// <summary>
        /// Denies every given ID in one service call with the reason Manual Delete. Exceptions
        /// reach OnDeleteObject, which logs them, and the proxy is always closed.
        /// </summary>
        private void DeletePrintQueue(List<string> selectedQueueIds)
        {
            IPlugInService proxy = SvcHepler.GetSvcProxy<IPlugInService>();

            try
            {
                proxy.DenyPrintQueues(selectedQueueIds, "Manual Delete");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                SvcHepler.Close<IPlugInService>(proxy);
            }
        }
    }
}
