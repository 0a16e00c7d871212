/*
 * Runs one device's job log collection through the vendor SDK. BeginListening builds a
 * receive-side MainControlManager on a configured port and subscribes to job log status events,
 * then StartListening starts reception and arms a periodic timer. On each tick,
 * CreateJobLogTimerCallback skips the run if the previous one is still busy, otherwise it calls
 * CreateJobLog. CreateJobLog builds its own send-side manager for the device IP, then creates,
 * confirms, fetches and acknowledges the job log before forwarding its text. The device IP,
 * printer name, registration number, listening manager and timer are shared by these paths, and
 * StopListening undoes StartListening by stopping reception and disposing the timer.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Entity;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.AddressInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.FunctionVersionNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqCreateLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqGetLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResGetLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqNotifyGetLogFileNS;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// Each instance is bound to the single MFP address passed to its constructor; that address
    /// drives the password lookup, the send-side connection and every log message.
    /// </summary>
    public class JobManagementService
    {
        #region Private fields

        /// <summary>
        /// Field initializers run on construction, so the port is read from the options once per
        /// instance and later option changes need a new instance.
        /// </summary>
        private readonly int m_PortNo = Convert.ToInt32(OptionBLL.GetKonicaMinoltaPort(Constant.KonicaMiniltaJobManagementPort));
        private readonly string m_AppID = KMCommonHelper.jobManagementServiceID;
        private readonly string m_AppName = KMCommonHelper.jobManagementServiceName;
        private Timer _timerCheckKMJob;
        /// <summary>
        /// Poll period in milliseconds, kept as a string and parsed only in StartCheck; when the
        /// app setting is absent it is "60000", one minute.
        /// </summary>
        private string checkJobInterval = ConfigurationManager.AppSettings["JobCheckInterval"] ?? "60000";
        /// <summary>
        /// Zero means the registration number is not known yet; CreateJobLog then looks it up
        /// before each run until a non-zero value is found.
        /// </summary>
        private int m_AppNo;
        private KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.JobManagementApplicationInfo m_jobManagementServer;
        private bool m_Ssl;
        private string m_MFPIpAddress;
        private string m_PrinterName;
        /// <summary>
        /// Set by BeginListening and read by StartListening and StopListening; it stays null if
        /// BeginListening was never called.
        /// </summary>
        private MainControlManager m_MainControlManagerJob = null;
        /// <summary>
        /// Set while a timer-driven run is in progress so that a tick arriving during a long run
        /// returns at once instead of starting a second run.
        /// </summary>
        private bool _jobLogTimerIsRunning;

        #endregion

        #region Properties

        /// <summary>
        /// Can be preset by the caller; if left at 0, CreateJobLog fills it in on its first tick.
        /// </summary>
        public int AppNo
        {
            get
            {
                return m_AppNo;
            }
            set
            {
                m_AppNo = value;
            }
        }

        public string AppID { get { return m_AppID; } }

        public string AppName { get { return m_AppName; } }

        public int ListenPort { get { return m_PortNo; } }

        public bool UseSSL { get { return m_Ssl; } }

        public string MFPIpAddress
        {
            get { return m_MFPIpAddress; }
            set
            {
                m_MFPIpAddress = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only records the IP and resolves a display name; no device communication happens until
        /// BeginListening.
        /// </summary>
        public JobManagementService(string mfpIP)
        {
            m_MFPIpAddress = mfpIP;
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(m_MFPIpAddress);
            // An IP with no matching printer record gives an empty name, which then shows as
            // "(ip)" with nothing before it in log lines.
            m_PrinterName = printer != null ? printer.PrinterName : "";
        }
        #endregion

        #region Notification Receiver
        /// <summary>
        /// Starts listening on port for device notification
        /// </summary>
        public void BeginListening()
        {
            AddressInfo addressInfo = new AddressInfo();
            CommonLibrarySetting commonLibrarySetting = new CommonLibrarySetting();
            DeviceCommunicationSetting deviceCommunicationSetting = new DeviceCommunicationSetting();

            // The listener is given this literal instead of m_MFPIpAddress; only the send-side
            // manager in CreateJobMainControlManager is addressed to the device IP.
            addressInfo.IPAddress = "_@_ANY_DEVICE_@_";
            commonLibrarySetting.LogInfo = new LogInfo();
            commonLibrarySetting.LogInfo.OutputType = 2;
            // SDK log output goes to the application's base directory; the same setting is
            // repeated for the send-side manager.
            commonLibrarySetting.LogInfo.OutputFolder = AppDomain.CurrentDomain.BaseDirectory;
            //Device login info is required in order for DeviceCommunicationSetting to initialize properly.
            deviceCommunicationSetting.DeviceLoginSetting = new DeviceLoginSetting();
            deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo = new OperatorInfo();
            deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo.UserName = "Admin";
            // The password is looked up by this instance's IP even though the listener address
            // itself is not device specific.
            deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo.UserPassword = PrintersBLL.GetKMAdminPasswordByPrinterIP(m_MFPIpAddress);
            deviceCommunicationSetting.DeviceLoginSetting.DeviceLock = "2";

            deviceCommunicationSetting.ReceiveSetting = new ReceiveSetting();
            // Receives on the port read at construction, with 60000 ms receive and keep-alive
            // timeouts.
            deviceCommunicationSetting.ReceiveSetting.Port = m_PortNo;
            deviceCommunicationSetting.ReceiveSetting.Timeout = 60000;
            deviceCommunicationSetting.ReceiveSetting.KeepAliveTimeout = 60000;
            string certFile = KMCommonHelper.GetCertFile();
            bool useSSL = false;
            if (useSSL)
            {
                deviceCommunicationSetting.ReceiveSetting.Ssl = true;
                deviceCommunicationSetting.ReceiveSetting.CertificateFilePath = certFile;
            }
            else
            {
                deviceCommunicationSetting.ReceiveSetting.Ssl = false;
            }
            deviceCommunicationSetting.FunctionVersionSetting = new FunctionVersionSetting();
            deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion = new FunctionVersion();
            deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.ApplicationType = "4";//Only value that is valid as of V2.1
            // Major and minor come from helper constants and are converted to strings because the
            // SDK version fields are strings.
            deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Major = KMCommonHelper.JobManagementVersionMajor.ToString();
            deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Minor = KMCommonHelper.JobManagementVersionMinor.ToString();
            deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Special = string.Empty;

            // Kept in a field rather than a local so StopListening can later stop this same
            // manager.
            m_MainControlManagerJob = new MainControlManager(addressInfo);
            //Initialize the common library settings.
            m_MainControlManagerJob.InitCommonLibrarySetting(commonLibrarySetting);
            //Initialize the device communication settings.
            m_MainControlManagerJob.InitDeviceCommunicationSetting(deviceCommunicationSetting, KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS.ReceiveFunctionVersionType.UserSetting);

            //Set callback function
            m_MainControlManagerJob.EventNotifyJobLogStatus += OnEventNotifyJobLogStatus;

            // Settings and the event handler are attached before this call because reception
            // begins inside StartListening.
            StartListening();
        }

        /// <summary>
        /// Start receiving job management events
        /// </summary>
        private void StartListening()
        {
            try
            {
                // If this throws, StartCheck is never reached, so no timer exists; the catch logs
                // the failure and runs StopListening to tidy up.
                m_MainControlManagerJob.StartReceiveEventControl();
                LogHelper.WriteLog(string.Format("Job management is start on {0}({1}), port {2}", m_PrinterName, m_MFPIpAddress, m_PortNo));
                // The poll timer is only armed after reception has started successfully.
                StartCheck();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("Job management unable to start on {0}({1}), port {2}", m_PrinterName, m_MFPIpAddress, m_PortNo), ex);
                StopListening();
            }
        }

        /// <summary>
        /// Stop receiving job management events
        /// </summary>
        public void StopListening()
        {
            try
            {
                // Guards let StopListening run before BeginListening or after a failed start;
                // reception is stopped only if the manager reports it is receiving.
                if (m_MainControlManagerJob != null)
                {
                    if (m_MainControlManagerJob.IsStartingReceiveEvent)
                    {
                        m_MainControlManagerJob.StopReceiveEventControl();
                    }
                }
                LogHelper.WriteLog(string.Format("Job management Stopped on {0}({1})", m_PrinterName, m_MFPIpAddress));
                // Runs after reception is stopped; StopCheck checks for a null timer itself, since
                // a failed start never created one.
                StopCheck();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("Job management stop failed on {0}({1})", m_PrinterName, m_MFPIpAddress), ex);
            }
        }

        private void StartCheck()
        {
            TimerCallback checkJob = new TimerCallback(CreateJobLogTimerCallback);
            // A due time of 0 fires the first callback right away on a thread-pool thread, then
            // every period; with the default "60000" that is once a minute. A non-numeric setting
            // makes Convert.ToInt32 throw here, inside StartListening's try, which logs and calls
            // StopListening.
            _timerCheckKMJob = new Timer(checkJob, null, 0, Convert.ToInt32(checkJobInterval));
        }

        private void StopCheck()
        {
            if (_timerCheckKMJob != null)
            {
                // The field is not cleared after disposal; a later StartCheck simply replaces it
                // with a new timer.
                _timerCheckKMJob.Dispose();
            }
        }

        /// <summary>
        /// Callback function for job log status notifications from the device.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEventNotifyJobLogStatus(object sender, NotifyJobLogStatusEventArgs e)
        {
            //Notification for job logs running out of memory
            switch (e.Report.JobLogStatus.State)
            {
                // Every case only breaks, so received job log state notifications change nothing
                // in this class; the case comments describe what each state means.
                case "1": //Full has been initiated. To continue getting notifications, call the ReqNotifyGetJobLog method.
                    break;

                case "2": //Notification of full status has completed. To continue getting notifications, call the ReqNotifyGetJobLog method.  
                    break;

                case "3": //Less than 75% full has been initiated. To continue getting notifications, call the ReqNotifyGetJobLog method.  
                    break;

                case "4": //Notification of less than 75% full status has completed.To continue getting notifications, call the ReqNotifyGetJobLog method. 
                    break;

                case "5": //Less than 50% full has been initiated. To continue getting notifications, call the ReqNotifyGetJobLog method.  
                    break;

                case "6": //Notification of less than 50% full status has completed. To continue getting notifications, call the ReqNotifyGetJobLog method.   
                    break;

            }
        }

        private void CreateJobLogTimerCallback(object obj)
        {
            try
            {
                // With a 60 s period and a run that includes a 10 s sleep plus several device
                // calls, a slow device can still be busy when the next tick arrives; that tick is
                // logged and dropped.
                if (_jobLogTimerIsRunning)
                {
                    LogHelper.WriteLog("CreateJobLogTimerCallback _jobLogTimerIsRunning true");
                    return;
                }
                _jobLogTimerIsRunning = true;
                CreateJobLog(obj);
                // The flag is cleared only after CreateJobLog returns, and the catch clears it
                // too, so a failure cannot leave every later tick blocked.
                _jobLogTimerIsRunning = false;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("CreateJobLogTimerCallback Error : ", ex);
                _jobLogTimerIsRunning = false;
            }
        }

        /// <summary>
        /// Gets the job log from the device.
        /// </summary>
        /// <param name="obj"></param>
        private void CreateJobLog(object obj)
        {
            try
            {
                //ReqCreateLogFile contains the application registration required to communicate with the device. 
                ReqCreateLogFile reqCreateLogFile = new ReqCreateLogFile();
                reqCreateLogFile.ApplicationRegistration = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqCreateLogFileNS.ApplicationRegistration();
                reqCreateLogFile.ApplicationRegistration.ID = m_AppID;
                // A zero number means registration has not been resolved; one lookup by service
                // name is tried per tick.
                if (m_AppNo == 0)
                {
                    LogHelper.WriteLog(string.Format("JobManagementService APP number is 0 on {0}({1}),try to get APP number again.", m_PrinterName, m_MFPIpAddress));
                    m_AppNo = KMCommonHelper.GetAppNumber(MFPIpAddress, KMCommonHelper.jobManagementServiceName);
                    if (m_AppNo == 0)
                    {
                        LogHelper.WriteLog(string.Format("Cannot create job log on {0}({1})", m_PrinterName, m_MFPIpAddress));
                        // Returning here skips all device calls for this tick; the next tick tries
                        // the lookup again.
                        return; 
                    }
                }
                reqCreateLogFile.ApplicationRegistration.No = m_AppNo.ToString();

                // A fresh send-side manager is built on each run; any exception from building it
                // is caught by this method's catch.
                MainControlManager mainControlManager = CreateJobMainControlManager();
                //Gets the job log.
                StatusInfo statusInfo = mainControlManager.CreateLogFile(reqCreateLogFile);

                // A TotalStatus of "1" is treated as success; on any other value the error is
                // logged but the run still goes on to confirm and fetch.
                if (statusInfo.TotalStatus == "1")
                {
                    LogHelper.WriteLog(string.Format("Job Log on {0} created", MFPIpAddress));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("Create Job Log error, printerIP:{0}, error:{1}", m_MFPIpAddress, GetErrorMessageFromMCM(statusInfo)));
                }

                //Pause prior to confirmation.
                Thread.Sleep(10000);

                //Confirms the job log.
                ReqConfirm reqConfirm = new ReqConfirm();
                // The item code is sent as-is; unlike the other requests, this one carries only
                // the registration number and no ID.
                reqConfirm.Item = "6";
                reqConfirm.ApplicationRegistration = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS.ApplicationRegistration();
                reqConfirm.ApplicationRegistration.No = m_AppNo.ToString();
                ResConfirm resConfirm = new ResConfirm();
                statusInfo = mainControlManager.Confirm(reqConfirm, ref resConfirm);

                if (statusInfo.TotalStatus == "1")
                {
                    // Only states "7", "5" and "6" are logged; any other state passes silently.
                    switch (resConfirm.JobLogStatus.State)
                    {
                        case "7":
                            LogHelper.WriteLog(m_MFPIpAddress + " has plenty of job log memory space available.");
                            break;
                        case "5":
                            LogHelper.WriteLog(m_MFPIpAddress + " is running out of job log memory space.");
                            break;
                        case "6":
                            LogHelper.WriteLog(m_MFPIpAddress + " has completely run out of job log memory space.");
                            break;
                    }
                    // ProgressRate is logged only when it is present and non-empty.
                    if (resConfirm.JobLogStatus.ProgressRate != null && resConfirm.JobLogStatus.ProgressRate != string.Empty)
                    {
                        LogHelper.WriteLog(m_MFPIpAddress + " is filling job log memory space at a rate of \"" + resConfirm.JobLogStatus.ProgressRate);
                    }
                }
                else
                {
                    LogHelper.WriteLog(m_MFPIpAddress + "Memory space retrieval error: " + GetErrorMessageFromMCM(statusInfo));
                }

                // logData stays empty unless the fetch below succeeds, and that emptiness decides
                // whether anything is forwarded at the end.
                string logData = string.Empty;
                ReqGetLogFile reqGetLogFile = new ReqGetLogFile();
                reqGetLogFile.ApplicationRegistration = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqGetLogFileNS.ApplicationRegistration();
                reqGetLogFile.ApplicationRegistration.ID = m_AppID;
                reqGetLogFile.ApplicationRegistration.No = m_AppNo.ToString();
                // The "N" format gives 32 hex digits with no hyphens, so each run writes to a new
                // file name in the job log temp folder.
                string logFile = Path.Combine(KMCommonHelper.GetJobLogsTempPath(), Guid.NewGuid().ToString("N") + ".xml");
                reqGetLogFile.OutputFilePath = logFile;
                ResGetLogFile resGetLogFile = new ResGetLogFile();
                statusInfo = mainControlManager.GetLogFile(reqGetLogFile, ref resGetLogFile);

                if (statusInfo.TotalStatus == "1")
                {
                    LogHelper.WriteLog("Job Log for " + m_MFPIpAddress + " sent. logfile:" + logFile);
                    // The whole file is read into memory before it is deleted; its full text is
                    // also written to the application log.
                    logData = File.ReadAllText(logFile);
                    LogHelper.WriteLog(m_MFPIpAddress + " logData:" + logData);
                    try
                    {
                        // Delete is tried once more after a 2 s wait; if the second try also
                        // fails, the error is swallowed and the file stays in the temp folder.
                        File.Delete(logFile);
                    }
                    catch
                    {
                        Thread.Sleep(2000);
                        try
                        {
                            File.Delete(logFile);
                        }
                        catch { }
                    }

                    //Job log reception notification.
                    ReqNotifyGetLogFile reqNotifyGetLogFile = new ReqNotifyGetLogFile();
                    // The device is told the log was received only after a successful fetch; the
                    // result of this call is logged but does not block forwarding.
                    reqNotifyGetLogFile.ApplicationRegistration = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqNotifyGetLogFileNS.ApplicationRegistration();
                    reqNotifyGetLogFile.ApplicationRegistration.ID = m_AppID;
                    reqNotifyGetLogFile.ApplicationRegistration.No = m_AppNo.ToString();
                    statusInfo = mainControlManager.NotifyGetLogFile(reqNotifyGetLogFile);

                    if (statusInfo.TotalStatus == "1")
                    {
                        LogHelper.WriteLog(m_MFPIpAddress + " Job Log reception notification understood at");
                    }
                    else
                    {
                        LogHelper.WriteLog(m_MFPIpAddress + " Job Log reception notification NOT understood at " + string.Format("statusInfo.TotalStatus {0}", statusInfo.TotalStatus));
                    }
                }
                else
                {
                    LogHelper.WriteLog(m_MFPIpAddress + " Job Log Request error: " + GetErrorMessageFromMCM(statusInfo));
                }

                // Forwarding depends only on non-empty log text, so it runs even when the
                // reception notification was not accepted.
                if (!string.IsNullOrEmpty(logData))
                {
                    KMCommonHelper.SendKMJobResult(logData, MFPIpAddress);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from building the manager or reading the file, ends
                // this run here; the timer keeps its schedule and later ticks run normally.
                LogHelper.WriteLog(string.Format("Failed to CreateJobLog on {0}({1})", m_PrinterName, m_MFPIpAddress), ex);
            }
        }

        /// <summary>
        /// Create a MainControlManager used to request job log info from MFP
        /// </summary>
        /// <returns></returns>
        private MainControlManager CreateJobMainControlManager()
        {
            try
            {
                // Unlike the listener, this manager targets m_MFPIpAddress and configures send
                // settings, so the SDK contacts the device over SSL on the SDK client port.
                AddressInfo addressInfo = new AddressInfo();
                CommonLibrarySetting commonLibrarySetting = new CommonLibrarySetting();
                DeviceCommunicationSetting deviceCommunicationSetting = new DeviceCommunicationSetting();

                addressInfo.IPAddress = m_MFPIpAddress;
                commonLibrarySetting.LogInfo = new LogInfo();
                commonLibrarySetting.LogInfo.OutputType = 2;
                commonLibrarySetting.LogInfo.OutputFolder = AppDomain.CurrentDomain.BaseDirectory;
                //Device login info 
                deviceCommunicationSetting.DeviceLoginSetting = new DeviceLoginSetting();
                deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo = new OperatorInfo();
                // The login name differs from the listener's "Admin", but the password comes from
                // the same per-IP lookup.
                deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo.UserName = "LogAdmin";
                deviceCommunicationSetting.DeviceLoginSetting.OperatorInfo.UserPassword = PrintersBLL.GetKMAdminPasswordByPrinterIP(m_MFPIpAddress);
                deviceCommunicationSetting.DeviceLoginSetting.DeviceLock = "2";
                //Device communication settings.
                deviceCommunicationSetting.SendSetting = new SendSetting();
                deviceCommunicationSetting.SendSetting.OpenAPIVersion = new OpenAPIVersion();
                deviceCommunicationSetting.SendSetting.OpenAPIVersion.ProtocolVersion = new ProtocolVersion();
                // Protocol version 101.0 is fixed here, with empty OpenAPI authentication
                // credentials.
                deviceCommunicationSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Major = "101";
                deviceCommunicationSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Minor = "0";
                deviceCommunicationSetting.SendSetting.OpenAPIAuthentication = new OpenAPIAuthentication();
                deviceCommunicationSetting.SendSetting.OpenAPIAuthentication.UserName = "";
                deviceCommunicationSetting.SendSetting.OpenAPIAuthentication.Password = "";
                //Use SSLCommunication
                deviceCommunicationSetting.SendSetting.Ssl = true;
                // The port and certificate both come from KMCommonHelper, so they are shared with
                // any other code using the same helper.
                deviceCommunicationSetting.SendSetting.Port = KMCommonHelper.SDKClientPort;
                deviceCommunicationSetting.SendSetting.Timeout = 60000;
                deviceCommunicationSetting.SendSetting.CertificateFile = KMCommonHelper.GetCertFile();
                deviceCommunicationSetting.FunctionVersionSetting = new FunctionVersionSetting();
                deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion = new FunctionVersion();
                deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.ApplicationType = "4";
                // Function version is fixed at 1.0 here, whereas the listener takes its major and
                // minor from KMCommonHelper constants.
                deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Major = "1";
                deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Minor = "0";
                deviceCommunicationSetting.FunctionVersionSetting.FunctionVersion.Special = string.Empty;

                MainControlManager mainControlManager = new MainControlManager(addressInfo);

                // Initialize library/MCM-global settings
                mainControlManager.InitCommonLibrarySetting(commonLibrarySetting);
                //Initialize communication with the device.
                mainControlManager.InitDeviceCommunicationSetting(deviceCommunicationSetting, KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS.ReceiveFunctionVersionType.UserSetting);

                // Each caller gets its own initialized manager; CreateJobLog uses it for one run
                // and creates another on the next.
                return mainControlManager;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches string-based error messages from status messages returned by the MCM. Must return non-empty string.
        /// </summary>
        /// <param name="statusInfo"></param>
        /// <returns></returns>
        private string GetErrorMessageFromMCM(StatusInfo statusInfo)
        {
            // Builds one string from every StatusErrorInfo entry. For example, one entry whose
            // Result has ErrorInfo "Busy" with code "5" and no ResultInfo yields "ErrorInfo
            // Description & Code : Busy (5) ".
            string errorMessage = "";

            foreach (StatusErrorInfo statusErrorInfo in statusInfo.ErrorInfoList.StatusErrorInfo)
            {
                if (statusErrorInfo.Result != null)
                {
                    if (statusErrorInfo.Result.ErrorInfo != null)
                    {
                        errorMessage += "ErrorInfo Description & Code : " + statusErrorInfo.Result.ErrorInfo.Description + " (" + statusErrorInfo.Result.ErrorInfo.Code + ") ";
                    }
                    if (!string.IsNullOrEmpty(statusErrorInfo.Result.ResultInfo))
                    {
                        errorMessage += "ResultInfo : " + statusErrorInfo.Result.ResultInfo;
                    }
                }
                if (statusErrorInfo.Fault != null)
                {
                    // Fault details are appended with CRLF after each part, while Result parts run
                    // together separated only by spaces.
                    errorMessage += "Fault Result ErrorDescription: " + statusErrorInfo.Fault.detail.Result.ErrorDescription + "\r\n";
                    errorMessage += "Fault Result ErrorDetails: " + statusErrorInfo.Fault.detail.Result.ErrorDetails + "\r\n";
                    errorMessage += "Fault Result FaultRequest: " + statusErrorInfo.Fault.detail.Result.FaultRequest + "\r\n";
                    errorMessage += "Fault Result ResultInfo: " + statusErrorInfo.Fault.detail.Result.ResultInfo + "\r\n";
                    errorMessage += "Fault faultcode: " + statusErrorInfo.Fault.faultcode + "\r\n";
                    errorMessage += "Fault faultstring: " + statusErrorInfo.Fault.faultstring + "\r\n";
                }
            }
            // The fallback keeps the result non-empty when the list has no entries or none of them
            // carry Result or Fault data, so log lines always show some error text.
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "Unknown Error";
            }

            return errorMessage;
        }

        #endregion
    }
}
