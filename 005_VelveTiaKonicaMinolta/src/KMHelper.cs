/*
 * Drives a multifunction printer through the device OpenAPI SDK, acting both as an installer and
 * as a run-time client. The constructor sets the SDK's process-wide client and log settings,
 * resolves the data server addresses, creates the four local listening services (authentication,
 * scan, pull print, job management) and reads each one's installed application number from the
 * device. SetApplications registers those services on the device as applications that call back to
 * the data server, in a fixed order ending with relay authentication. DeleteApplications turns
 * relay authentication off and then unregisters them. Each setup step catches its own errors and
 * adds a SetupResultInfo entry, so callers get a per-step report instead of an exception. At run
 * time a card reader event is mapped to a printer and a user and either logs the user in on the
 * panel or starts card binding.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using VelveTia.Entity;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.DeviceInfos;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.ResultStatusNS;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.Types;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using VelveTia.Common;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.CollectionClasses;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.Collections;
using log4net;
using VelveTia.Business;
using SharpSDK.Setup;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// One instance is tied to one device address and admin password for its lifetime, and every
    /// request it builds targets that address, except NetworkLogin and BindingCard, which send to
    /// the printer passed in. The function version fields are static, so constructing a helper for
    /// any device reassigns them for all existing instances.
    /// </summary>
    public class KMHelper
    {
        /// <summary>
        /// Function versions are loaded from KMCommonHelper in InitialSetting. Requests copy Major
        /// and Minor from the matching one into their ClientProtocol. They are null until the first
        /// constructor runs. GetAllAPPNumbers checks only the setup version for null; any request
        /// built from a null version throws, and the calling setup step catches that and records it
        /// as a failure.
        /// </summary>
        private static FunctionVersion m_SetupFunctionVersion = null;
        private static FunctionVersion m_AuthFunctionVersion = null;
        private static FunctionVersion m_ScanFunctionVersion = null;
        private static FunctionVersion m_PullFunctionVersion = null;
        private static FunctionVersion m_JobManagementVersion = null;
        /// <summary>
        /// Expected to be dotted IPv4 text. SetApplications parses each octet as an integer to
        /// build m_MfpNode, so a host name here makes that part fail.
        /// </summary>
        private string MfpIpAddress = string.Empty;
        private string AdminPassword = string.Empty;
        /// <summary>
        /// The address the device is told to call back for every registered application and for
        /// both charge special addresses. The constructor takes it from the configured master
        /// server and, when none is configured, from this host's own resolved address.
        /// </summary>
        private string dataServerPrimaryIP = string.Empty;
        /// <summary>
        /// Resolved the same way as the primary address, from the secondary master server setting
        /// with the same local-host fallback.
        /// </summary>
        private string dataServerSecondaryIP = string.Empty;
        private string printerName = string.Empty;
        private int AuthAppNo;
        private int PullAppNo;
        private int ScanAppNo;
        private int JobManagementAppNo;
        /// <summary>
        /// Copied from each service's ListenPort in InitialSetting. These become the PortNo values
        /// the device is configured to call, so they only work if each service really listens on
        /// its ListenPort once StartService runs.
        /// </summary>
        private int AuthAppportNo;
        private int PullAppPortNo;
        private int ScanAppPortNo;
        private int JobManagementPortNo;
        /// <summary>
        /// Identifiers taken from the service objects and sent as the application ID in each
        /// SetApplicationRequest. AuthAppID is also the ApplicationID in the charge configuration.
        /// </summary>
        private string AuthAppID;
        private string PullAppID;
        private string ScanAppID;
        private string JobManagementID;
        /// <summary>
        /// Names taken from the service objects. DeleteApplications finds installed applications by
        /// exact match on these names, and SetupApplication* registers them under the same names,
        /// so the two stay consistent only while the services report the same names.
        /// </summary>
        private string AuthAppName;
        private string PullAppName;
        private string ScanAppName;
        private string JobManagementName;
        private string PullAppNode;

        /// <summary>
        /// Local listeners the device calls back. They are created in InitialSetting against the
        /// device address and started or stopped together by StartService and StopService.
        /// GetAllAPPNumbers writes each one's AppNo.
        /// </summary>
        private AuthService m_AuthService;
        private ScanService m_STAService;
        private PrintService m_PullService;
        private JobManagementService m_JobManagementService;

        /// <summary>
        /// Authentication devices reported by GetDeviceInfo. SetupApplicationAuth loops over this
        /// collection, so GetDeviceInfo has to succeed first. Otherwise the loop dereferences null,
        /// the exception is caught, and the auth registration is recorded as failed.
        /// </summary>
        private AuthenticationDeviceInfoCollection m_AuthDevices;
        private string m_MfpNode;

        /// <summary>
        /// The order of steps matters. SDK globals are set before any service or request exists.
        /// InitialSetting must run before GetAllAPPNumbers, because that method writes AppNo into
        /// the service objects InitialSetting creates and reads the setup function version it
        /// loads.
        /// </summary>
        public KMHelper(string KMIpAddress, string KMAdminPassword)
        {
            this.InitSDKServicePointManager();

            this.MfpIpAddress = KMIpAddress;
            this.AdminPassword = KMAdminPassword;
            // When no master server address is configured, the host's own address is used. In that
            // case the device is pointed back at the machine running this code.
            string serverIP = OptionBLL.GetMasterServerPrimaryIp();
            if (string.IsNullOrEmpty(serverIP))
            {
                serverIP = Utility.GetIPbyHostName(System.Net.Dns.GetHostName());
            }
            this.dataServerPrimaryIP = serverIP;

            // The secondary address follows the same fallback. Without configuration, both
            // addresses therefore resolve to the same local address.
            serverIP = OptionBLL.GetMasterServerSecondaryIp();
            if (string.IsNullOrEmpty(serverIP))
            {
                serverIP = Utility.GetIPbyHostName(System.Net.Dns.GetHostName());
            }
            this.dataServerSecondaryIP = serverIP;

            this.InitialSetting();
            this.GetAllAPPNumbers();
        }

        /// <summary>
        /// Creates one service object per device function, all bound to the device address. It then
        /// copies their port, ID and name into fields, so the setup requests can be built from
        /// plain values, and loads the static function versions from KMCommonHelper.
        /// </summary>
        private void InitialSetting()
        {
            m_AuthService = new AuthService(MfpIpAddress);
            m_STAService = new ScanService(MfpIpAddress);
            m_PullService = new PrintService(MfpIpAddress);
            m_JobManagementService = new JobManagementService(MfpIpAddress);

            // Each port must be read after its service is constructed. Registration then tells the
            // device to connect to exactly these ports.
            this.AuthAppportNo = m_AuthService.ListenPort;
            this.ScanAppPortNo = m_STAService.ListenPort;
            this.PullAppPortNo = m_PullService.ListenPort;
            this.JobManagementPortNo = m_JobManagementService.ListenPort;

            this.AuthAppID = m_AuthService.AppID;
            this.ScanAppID = m_STAService.AppID;
            this.PullAppID = m_PullService.AppID;
            this.JobManagementID = m_JobManagementService.AppID;

            this.AuthAppName = m_AuthService.AppName;
            this.ScanAppName = m_STAService.AppName;
            this.PullAppName = m_PullService.AppName;
            this.JobManagementName = m_JobManagementService.AppName;

            this.PullAppNode = m_PullService.AppNode;

            // Every later request copies Major and Minor from these. A null version surfaces only
            // later, as an exception inside whichever step first uses it.
            m_SetupFunctionVersion = KMCommonHelper.GetSetupFunctionVersion();
            m_AuthFunctionVersion = KMCommonHelper.GetAuthFunctionVersion();
            m_ScanFunctionVersion = KMCommonHelper.GetScanFunctionVersion();
            m_PullFunctionVersion = KMCommonHelper.GetPullFunctionVersion();
            m_JobManagementVersion = KMCommonHelper.GetJobManagementVersion();
        }

        /// <summary>
        /// Configures process-wide SDK settings. They apply to every request sent afterwards by any
        /// helper instance, not just to this device.
        /// </summary>
        private void InitSDKServicePointManager()
        {
            //Log
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Log.LogLevel = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKLogLevel.All;
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Log.MaxFileSize = 10;
            string format = "{0}{1}{2}";
            // Logs go to a Log folder next to the parent of the application's base directory. For
            // a base of C:\app\bin\, the parent is C:\app and the output directory is C:\app\Log.
            string baseDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
            string fileName = string.Format(format, baseDir, Path.DirectorySeparatorChar, "Log");
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Log.OutputDirectory = fileName;

            //Client
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Client.UseDeviceDescription = false;
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Client.Port = KMCommonHelper.SDKClientPort;
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Client.Ssl = true;
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Client.RequestTimeout = 30000;
            //Version
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.OpenAPIVersion.Major = 101;
            KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.OpenAPIVersion.Minor = 0;
        }

        /// <summary>
        /// Fills each service's AppNo from the device's installed application list by exact name
        /// match against the KMCommonHelper service names. A service with no matching application
        /// keeps the AppNo it already had. Errors are logged and swallowed, so an unreachable
        /// device does not make construction fail at this step.
        /// </summary>
        private void GetAllAPPNumbers()
        {
            try
            {
                if (m_SetupFunctionVersion != null)
                {
                    ApplicationInfoCollection applications = new ApplicationInfoCollection();
                    applications = KMCommonHelper.GetApplicationList(MfpIpAddress);
                    if (applications.Count >= 0)
                    {
                        // Each application is compared against all four names. If two installed
                        // applications share a name, the one later in the list decides the AppNo.
                        foreach (ApplicationInfo app in applications)
                        {
                            if (app.Name == KMCommonHelper.AuthServiceName)
                            {
                                m_AuthService.AppNo = app.No;
                            }
                            if (app.Name == KMCommonHelper.ScanServiceName)
                            {
                                m_STAService.AppNo = app.No;
                            }
                            if (app.Name == KMCommonHelper.PrintServiceName)
                            {
                                m_PullService.AppNo = app.No;
                            }
                            if(app.Name == KMCommonHelper.jobManagementServiceName)
                            {
                                m_JobManagementService.AppNo = app.No;
                            }
                        }
                    }
                }
                else
                {
                    // Without the setup version no list is fetched, and every service keeps its
                    // existing AppNo.
                    LogHelper.WriteLog(string.Format("GetAllAPPNumber failed on {0}, SetupFunctionVersion is null.", MfpIpAddress));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("GetAllAPPNumber failed on {0}.", MfpIpAddress), ex);
            }
        }

        /// <summary>
        /// Starts the four services in a fixed order; job management uses BeginListening instead of
        /// StartService. If one throws, the later ones are not started, the earlier ones stay
        /// running, and the exception reaches the caller.
        /// </summary>
        public void StartService()
        {
            try
            {
                m_AuthService.StartService();
                m_STAService.StartService();
                m_PullService.StartService();
                m_JobManagementService.BeginListening();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stops the services in the same order as StartService. An exception from one leaves the
        /// later ones running and is passed to the caller.
        /// </summary>
        public void StopService()
        {
            try
            {
                m_AuthService.StopService();
                m_STAService.StopService();
                m_PullService.StopService();
                m_JobManagementService.StopListening();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Setup MFP

        /// <summary>
        /// Get Device Info & Precondition check
        /// </summary>
        /// <returns></returns>
        public List<SetupResultInfo> PreconditionCheck()
        {
            // The list always gets exactly one Precondition entry. It is a success only when
            // QueryDeviceInfo returned true and left no error text. Otherwise it is a failure
            // carrying that text or the exception message.
            List<SetupResultInfo> succeeds = new List<SetupResultInfo>();
            try
            {
                string errorInfo = string.Empty;
                bool isSuccess = QueryDeviceInfo(MfpIpAddress, out errorInfo);
                if (isSuccess && string.IsNullOrEmpty(errorInfo))
                {
                    LogHelper.WriteLog("SetApplications, Precondition check.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.Precondition, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, Precondition check failed. {0}", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.Precondition, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, Precondition check error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.Precondition, SetupResult.Fail, ex.Message));
            }

            return succeeds;
        }

        /// <summary>
        /// Delete Application
        /// </summary>
        /// <returns></returns>
        public List<SetupResultInfo> DeleteApplications()
        {
            // Runs five independent steps: disable relay authentication, then delete the auth,
            // scan, pull and job management applications by name. Each step is wrapped so that a
            // failure is recorded and the next step still runs. When the address is empty, an
            // empty list is returned without touching the device.
            LogHelper.WriteLog(string.Format("Begin to delete Applications on {0}.", this.printerName));
            List<SetupResultInfo> succeeds = new List<SetupResultInfo>();

            if (string.IsNullOrEmpty(MfpIpAddress))
            {
                LogHelper.WriteLog("DeleteApplications failed, ip address is empty.");
                return succeeds;
            }

            #region ChangeAuthenticationSettingFalse
            try
            {
                string errorInfo = string.Empty;
                // With relay authentication switched off, the three permission flags are not sent.
                // ChangeAuthenticationSetting returns true or throws, so a rejection is recorded
                // by the catch below, with the exception text as the message.
                bool resultCode = ChangeAuthenticationSetting(false, true, true, false, out errorInfo);
                if (resultCode)
                {
                    LogHelper.WriteLog("DeleteApplications, ChangeAuthenticationSettingFalse.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingFalse, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("DeleteApplications, ChangeAuthenticationSettingFalse failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingFalse, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DeleteApplications, ChangeAuthenticationSettingFalse error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingFalse, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region DeleteAuthApp
            try
            {
                string errorInfo = string.Empty;
                // DeleteApplication returns "0" when no installed application has this name, and
                // that counts as success here. An empty result means the device rejected the
                // delete.
                string resultCode = DeleteApplication(MfpIpAddress, AuthAppName, out errorInfo);
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("DeleteApplications, Delete Authentication application.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAuth, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("DeleteApplications, Delete Authentication application failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAuth, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DeleteApplications, Delete Authentication application error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAuth, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region DeleteScanApp
            try
            {
                string errorInfo = string.Empty;
                string resultCode = DeleteApplication(MfpIpAddress, ScanAppName, out errorInfo);
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("DeleteApplications, Delete Scan application.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteScan, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("DeleteApplications, Delete Scan application failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteScan, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DeleteApplications, Delete Scan application error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteScan, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region DeletePullApp
            try
            {
                string errorInfo = string.Empty;
                string resultCode = DeleteApplication(MfpIpAddress, PullAppName, out errorInfo);
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("DeleteApplications, Delete PullPrint application.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeletePullPrint, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("DeleteApplications, Delete PullPrint application failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeletePullPrint, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DeleteApplications, Delete PullPrint application error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeletePullPrint, SetupResult.Fail, ex.Message));
            }
            #endregion


            #region DeleteJobManagement
            try
            {
                string errorInfo = string.Empty;
                // Only the application with the job management service's name is removed. Other
                // ExternalServices applications stay installed, unlike the sweep SetApplications
                // performs before registering.
                string resultCode = DeleteApplication(MfpIpAddress, JobManagementName, out errorInfo);
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("DeleteApplications, Delete JobManagement.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteJobMangement, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("DeleteApplications, Delete JobManagement application failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteJobMangement, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DeleteApplications, Delete JobManagement error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteJobMangement, SetupResult.Fail, ex.Message));
            }
            #endregion

            return succeeds;
        }

        /// <summary>
        /// setup printer for print and control service
        /// </summary>
        /// <returns></returns>
        public List<SetupResultInfo> SetApplications()
        {
            // Registers the data server with the device in a fixed sequence. It reads device info
            // and builds m_MfpNode, clears existing authentication applications, registers auth,
            // scan and pull, and clears ExternalServices applications. It then registers job
            // management, applies the charge, job log and panel language settings, and finally
            // enables relay authentication if auth registration returned nonzero. A failed step
            // adds a Fail entry and the sequence continues.
            LogHelper.WriteLog(string.Format("Begin to setup applications on {0}.", this.MfpIpAddress));
            List<SetupResultInfo> succeeds = new List<SetupResultInfo>();

            #region para checking
            // An empty address ends the method with an empty list, before any device call.
            if (string.IsNullOrEmpty(this.MfpIpAddress))
            {
                LogHelper.WriteLog("setup applications failed, ip address is empty.");
                return succeeds;
            }
            #endregion

            #region GetDeviceInfo
            try
            {
                // Must come before SetupApplicationAuth, which reads the m_AuthDevices this call
                // sets.
                GetDeviceInfo();
                LogHelper.WriteLog("SetApplications, GetDeviceInfo.");
                succeeds.Add(new SetupResultInfo(SetupFunctionName.GetDeviceInfo, SetupResult.Success, ""));
                // m_MfpNode is reset before it is built, so repeated calls do not append to the
                // earlier value. A non-numeric octet throws here and is reported under the
                // GetDeviceInfo step. That step's success entry has already been added, so the
                // list then holds both a success and a failure for it.
                string[] mfps = MfpIpAddress.Split('.');
                m_MfpNode = "";
                foreach (string mfp in mfps)
                {
                    m_MfpNode += string.Format("{0:D3}", int.Parse(mfp));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, GetDeviceInfo error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.GetDeviceInfo, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region DeleteAnyAuthApp
            // Every installed application of either authentication type is removed whatever its
            // name, so the new auth application is registered on a device with none left, if all
            // deletions succeed.
            try
            {
                string errorInfo = string.Empty;
                string resultCode = DeleteAnyAuthApp(MfpIpAddress, out errorInfo);
                // DeleteAnyAuthApp returns "0" when nothing was installed, so a device without
                // authentication applications counts as success.
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("SetApplications, DeleteAnyAuthApps (if there were any).");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyAuthApps, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, DeleteAnyAuthApps(if there were any) failed. {0}", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyAuthApps, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, DeleteAnyAuthApps(if there were any) error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyAuthApps, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetupApplicationAuth - Authentication Server
            // Declared outside the try so the final relay step can see it. It stays 0 when
            // registration was rejected or threw.
            int resultAuth = 0;
            try
            {
                string errorInfo = string.Empty;
                resultAuth = SetupApplicationAuth(out errorInfo);
                // SetupApplicationAuth returns the request's integer result, which is 0 on
                // rejection. Only a positive value is recorded as success.
                if (resultAuth > 0)
                {
                    LogHelper.WriteLog("SetApplications, SetApplicationAuth.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationAuth, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetApplicationAuth failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationAuth, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetupApplicationAuth error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationAuth, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetupApplicationScan - STA Server
            try
            {
                string errorInfo = string.Empty;
                // The scan and pull registrations do not look at resultAuth, so they run even when
                // the auth registration failed.
                int resultCode = SetupApplicationScan(out errorInfo);
                if (resultCode > 0)
                {
                    LogHelper.WriteLog("SetApplications, SetupApplicationScan.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationScan, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetupApplicationScan failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationScan, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetupApplicationScan error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationScan, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetupApplicationPull - Pullprint Server
            try
            {
                string errorInfo = string.Empty;
                int resultCode = SetupApplicationPull(out errorInfo);
                if (resultCode > 0)
                {
                    LogHelper.WriteLog("SetApplications, SetupApplicationPull.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationPull, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetupApplicationPull failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationPull, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetupApplicationPull error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupApplicationPull, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region DeleteAnyJobManagementApp
            try
            {
                string errorInfo = string.Empty;
                // All ExternalServices applications are deleted just before job management is
                // registered as that same type.
                string resultCode = DeleteAnyJobManagementApp(MfpIpAddress, out errorInfo);
                if (!string.IsNullOrEmpty(resultCode))
                {
                    LogHelper.WriteLog("SetApplications, DeleteAnyJobManagementApp (if there were any).");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyJobManagementApp, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, DeleteAnyJobManagementApp(if there were any) failed. {0}", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyJobManagementApp, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, DeleteAnyJobManagementApp(if there were any) error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.DeleteAnyJobManagementApp, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetupJobManagement
            try
            {
                string errorInfo = string.Empty;
                // Returns 0 on rejection, with errorInfo taken from the device's NACK.
                int resultCode = SetupJobManagement(out errorInfo);
                if (resultCode > 0)
                {
                    LogHelper.WriteLog("SetApplications, SetJobManagement.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupJobManagement, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetJobManagement failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupJobManagement, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetupJobManagement error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetupJobManagement, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetChargeConfiguration
            try
            {
                string errorInfo = string.Empty;
                // This step looks up the auth application number on the device again, so its
                // outcome depends on the auth registration earlier in this method.
                bool resultCode = SetChargeConfiguration(out errorInfo);
                if (resultCode)
                {
                    LogHelper.WriteLog("SetApplications, SetChargeConfiguration.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetChargeConfiguration, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetChargeConfiguration failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetChargeConfiguration, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetChargeConfiguration error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetChargeConfiguration, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetJobLogConfiguration
            try
            {
                string errorInfo = string.Empty;
                bool resultCode = SetJobLogConfiguration(out errorInfo);
                if (resultCode)
                {
                    LogHelper.WriteLog("SetApplications, SetJobLogConfiguration.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetJobLogConfiguration, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, SetJobLogConfiguration failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetJobLogConfiguration, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetJobLogConfiguration error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetJobLogConfiguration, SetupResult.Fail, ex.Message));
            }
            #endregion

            #region SetLanguage - Chinese Sinplified
            try
            {
                string errorInfo = string.Empty;
                // Targets the screen and control IDs registered by SetupApplicationAuth, so it
                // applies to the screen just registered.
                bool resultCode = SetLanguage(out errorInfo);
                if (resultCode)
                {
                    LogHelper.WriteLog("SetApplications, Set Language Data - Chinese Simplified.");
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetLanguage, SetupResult.Success, ""));
                }
                else
                {
                    LogHelper.WriteLog(string.Format("SetApplications, Set Language Data - Chinese Simplified failed.", errorInfo));
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.SetLanguage, SetupResult.Fail, errorInfo));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetApplications, SetLanguage - Chinese Simplified error.", ex);
                succeeds.Add(new SetupResultInfo(SetupFunctionName.SetLanguage, SetupResult.Fail, ex.Message));
            }
            #endregion

            // When the auth registration returned 0 or threw, this step is skipped entirely and no
            // entry is added for it.
            if (resultAuth != 0)
            {
                #region ChangeAuthenticationSetting
                try
                {
                    string errorInfo = string.Empty;
                    // Enables relay authentication with public users disallowed, no public-user
                    // login after logout, and no box admin. ChangeAuthenticationSetting also
                    // always sets AllowChangePublicUserSetting to true when enabling.
                    bool resultCode = ChangeAuthenticationSetting(true, false, false, false, out errorInfo);
                    if (resultCode)
                    {
                        LogHelper.WriteLog("SetApplications, ChangeAuthenticationSettingTrue.");
                        succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingTrue, SetupResult.Success, ""));
                    }
                    else
                    {
                        LogHelper.WriteLog(string.Format("SetApplications, ChangeAuthenticationSettingTrue failed."));
                        succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingTrue, SetupResult.Fail, errorInfo));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("SetApplications, ChangeAuthenticationSettingTrue error.", ex);
                    succeeds.Add(new SetupResultInfo(SetupFunctionName.ChangeAuthenticationSettingTrue, SetupResult.Fail, ex.Message));
                }
                #endregion
            }

            return succeeds;
        }

        #region private Method

        #region ExtLogin
        /// <summary>
        /// Change the relay authentication setting.
        /// </summary>
        /// <returns></returns>
        private bool ChangeAuthenticationSetting(bool authmode, bool isPublicSetting, bool isPublicDefault, bool isBoxAdmin, out string errorInfo)
        {
            // Returns true or throws; a rejected request never comes back as false. When
            // disabling, a rejection under the AuthenticationConcealment type is retried once as
            // plain Authentication, the two types DeleteAnyAuthApp also treats as authentication
            // applications.
            try
            {
                bool result = false;
                errorInfo = string.Empty;
                ChangeAuthenticationSettingRequest request = new ChangeAuthenticationSettingRequest();
                request.ClientProtocol.FunctionVersion.ApplicationType = ApplicationType.AuthenticationConcealment;
                request.ClientProtocol.FunctionVersion.Major = m_AuthFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_AuthFunctionVersion.Minor;
                //Add AuthenticationSetting
                request.RelayAuthentication = authmode;
                // The permission flags are sent only when enabling. When disabling,
                // isPublicSetting, isPublicDefault and isBoxAdmin have no effect.
                if (authmode)
                {
                    request.AllowBoxAdmin = isBoxAdmin;
                    request.AllowPublicUser = isPublicSetting;
                    request.AllowChangePublicUserSetting = true;
                    request.LoginPublicUserAfterLogout = isPublicDefault;
                }
                // The admin password authenticates the change, and the result is false when the
                // device refuses it.
                result = request.Send(MfpIpAddress, AdminPassword);
                if (!result && authmode == false)
                {
                    // The retry reuses the same request with only the application type changed. It
                    // happens only for disable calls.
                    request.ClientProtocol.FunctionVersion.ApplicationType = ApplicationType.Authentication;
                    result = request.Send(MfpIpAddress, AdminPassword);
                }
                if (!result)
                {
                    // The message carries the NACK code and description when the device sent one,
                    // and "Unknown Error" otherwise. Because of the throw, callers only see this
                    // text inside the exception message.
                    errorInfo = "Unknown Error";
                    if (request.HasNackError)
                    {
                        errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                    }

                    throw new Exception("Can ignore this error: Authentication Change failed, " + errorInfo);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Login Admin for Extenxion Setting.
        /// </summary>
        /// <returns></returns>
        private bool ExtLogin()
        {
            // Sends an admin login with the setup function version and returns the SDK's boolean
            // result. Exceptions go to the caller.
            try
            {
                LoginAdminRequest request = new LoginAdminRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                return request.Send(MfpIpAddress, AdminPassword);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region UnloadApplication
        /// <summary>
        /// Unload application
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="appName"></param>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        private string DeleteApplication(string ipAddress, string appName, out string errorInfo)
        {
            // The default "0" means no installed application matched appName, which callers treat
            // as success. Each match is deleted by its application number. An empty result marks a
            // rejection and fills errorInfo from the NACK. With several matches, the last one's
            // result is returned.
            string resultCode = "0";
            errorInfo = string.Empty;
            DeleteApplicationRequest request = new DeleteApplicationRequest();
            try
            {
                ApplicationInfoCollection applications = new ApplicationInfoCollection();
                // The list is fetched fresh on each call, so numbers assigned earlier by
                // AutoNumbering are picked up.
                applications = KMCommonHelper.GetApplicationList(ipAddress);
                if (applications.Count >= 0)
                {
                    foreach (ApplicationInfo app in applications)
                    {
                        if (app.Name == appName)
                        {
                            // The same request object is reused for every match, with only
                            // ApplicationNo changing between sends.
                            request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                            request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                            request.ApplicationNo = app.No;
                            resultCode = request.Send(MfpIpAddress, AdminPassword);
                            if (string.IsNullOrEmpty(resultCode))
                            {
                                errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                            }

                        }
                    }
                }
                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region ExtLogout
        /// <summary>
        /// Logout Admin for Extenxion Setting.
        /// </summary>
        /// <returns></returns>
        private bool ExtLogout()
        {
            // Logout sends only the device address, without the admin password.
            try
            {
                LogoutAdminRequest request = new LogoutAdminRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                return request.Send(MfpIpAddress);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region GetDeviceInfo
        /// <summary>
        /// Throws on any failure, including a null setup version or a response without
        /// authentication info. SetApplications catches the exception and records GetDeviceInfo as
        /// failed.
        /// </summary>
        private void GetDeviceInfo()
        {
            try
            {
                GetDeviceInfoRequest request = new GetDeviceInfoRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                DeviceInfo result = request.Send(MfpIpAddress);
                // Stored for SetupApplicationAuth, which turns each reported device into an
                // AuthenticationDeviceSetting on the login screen.
                m_AuthDevices = result.Authentication.AuthenticationDevices;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetupApplicationLogon
        private int SetupApplicationAuth(out string errorInfo)
        {
            try
            {
                // Builds an authentication application that calls back to the data server on the
                // auth service port. It shows a panel screen with user name, password and a
                // print-all toggle, and lists every authentication device the device reported.
                // Returns the request's integer result; on 0, errorInfo holds the NACK code and
                // description.
                int resultCode = 0;
                errorInfo = string.Empty;
                SetApplicationRequest request = new SetApplicationRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;

                AuthenticationApplicationInfo app = new AuthenticationApplicationInfo();
                app.FunctionVersion.ApplicationType = ApplicationType.AuthenticationConcealment;
                app.EnableNetworkDeviceAuthentication = true;
                app.ID = AuthAppID;
                app.Name = AuthAppName;
                app.MfpNode = m_MfpNode;
                app.FunctionVersion = m_AuthFunctionVersion;
                #region Conpare
                // The primary server points at the data server address and the auth service's
                // listen port, with TimeOut 30.
                app.PrimaryServer.Address = dataServerPrimaryIP;
                app.PrimaryServer.PortNo = AuthAppportNo;
                app.PrimaryServer.TimeOut = 30;
                LogHelper.WriteLog(string.Format("SetupApplicationAuth. PrimaryServer IP {0}", dataServerPrimaryIP));
                app.SecondaryServer.Address = dataServerPrimaryIP;
                app.SecondaryServer.PortNo = AuthAppportNo;
                app.SecondaryServer.TimeOut = 30;
                app.EnableCacheFunction = false;
                app.EnableAuthentication = true;
                app.EnableFunctionLimit = true;
                app.CounterLimit.LimitType = LimitType.Credit;
                app.EnableCounterNotify = true;
                app.CounterNotify.NotifyTiming = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.CounterNotifyTimingType.OnlyWhenNearingLimit;
                app.CounterLimit.CreditLimit.DisplayBalance.Enable = true;
                app.CounterLimit.CreditLimit.DisplayBalance.DisplayBalanceType = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DisplayBalanceType.Both;
                // The screen ID ENHANCEDAUTH, link ID LINKID and control IDs USERNAME,
                // USERPASSWORD and AuthPrintAll must match the IDs in SetLanguage. That method
                // supplies localized texts for this screen by these IDs.
                app.AuthenticationScreen = new KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens.AuthenticationScreen("ENHANCEDAUTH", "", "Authentication");
                app.AuthenticationScreen.Language = PanelLanguage.English;
                app.AuthenticationScreen.LinkButton.Enable = false;
                app.AuthenticationScreen.LinkButton.ID = "LINKID";
                app.AuthenticationScreen.LinkButton.Name = "HINT!";

                StringControl usernameControl = new StringControl("USERNAME", "User Name", "");
                usernameControl.MeaningType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.MeaningType.UserName;
                usernameControl.UsageType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.UsageType.AnyUse;
                usernameControl.Text = string.Empty;
                usernameControl.AsteriskDisplayType = AsteriskDisplayType.Never;
                usernameControl.KeyBoardType = KeyBoardType.Ascii;
                // The user name needs at least one character and the password may be empty. Both
                // are limited to 64 characters typed on an ASCII keyboard, and only the password
                // is masked.
                usernameControl.MinLength = 1;
                usernameControl.MaxLength = 64;

                StringControl userpasswordControl = new StringControl("USERPASSWORD", "User Password", "");
                userpasswordControl.MeaningType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.MeaningType.Password;
                userpasswordControl.UsageType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.UsageType.AnyUse;
                userpasswordControl.Text = string.Empty;
                userpasswordControl.AsteriskDisplayType = AsteriskDisplayType.Always;
                userpasswordControl.KeyBoardType = KeyBoardType.Ascii;
                userpasswordControl.MinLength = 0;
                userpasswordControl.MaxLength = 64;

                // The toggle starts in the off state. Its ID is the one SetLanguage localizes,
                // with Yes and No as button names in English.
                KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.ToggleControl printAllControl = new KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.ToggleControl("AuthPrintAll", "Print All Jobs", "Print all jobs");
                printAllControl.CausesValidation = false;
                printAllControl.MeaningType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.MeaningType.None;
                printAllControl.UsageType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.UsageType.Mutable;
                printAllControl.TrueButtonName = "Yes";
                printAllControl.FalseButtonName = "No";
                printAllControl.EditType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.EditType.View;
                printAllControl.State = false;
                printAllControl.UsageType = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.UsageType.Mutable;
                app.AuthenticationScreen.InputControls.Add(usernameControl);
                app.AuthenticationScreen.InputControls.Add(userpasswordControl);
                app.AuthenticationScreen.InputControls.Add(printAllControl);
                #region AuthenticationDevice

                // One entry per device reported by GetDeviceInfo. An empty collection registers
                // the screen with no authentication devices.
                for (int i = 0; i < m_AuthDevices.Count; i++)
                {
                    KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.AuthenticationDeviceSetting device = new KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.AuthenticationDeviceSetting();
                    device.Product = m_AuthDevices[i].Product;
                    device.Manufacturer = m_AuthDevices[i].Manufacturer;
                    device.SerialNumber = m_AuthDevices[i].SerialNo;
                    device.FirmwareVersion = m_AuthDevices[i].FirmwareVersion;
                    // For each reported device, the user name and password controls are listed as
                    // disused. The same control objects are shared by all device entries and by
                    // the screen itself.
                    device.DisusedInputControls.Add(usernameControl);
                    device.DisusedInputControls.Add(userpasswordControl);
                    app.AuthenticationScreen.AuthenticationDevices.Add(device);
                }
                #endregion

                request.Application = app;
                // With AutoNumbering the device chooses the application number. Later code
                // therefore looks numbers up by name instead of assuming one.
                request.AutoNumbering = true;
                // The file from KMCommonHelper.GetSLKFile is sent with every registration. If the
                // file cannot be opened, this throws before Send and the step is recorded as
                // failed.
                Stream SLKFile = new FileStream(KMCommonHelper.GetSLKFile(), FileMode.Open);
                resultCode = request.Send(MfpIpAddress, AdminPassword, SLKFile);
                SLKFile.Close();
                // A result of 0 signals rejection. SetApplications copies this errorInfo into its
                // Fail entry.
                if (resultCode == 0)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                }
                #endregion

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetupApplicationScan
        private int SetupApplicationScan(out string errorInfo)
        {
            try
            {
                // Registers a scan application that requires authentication. Both its server and
                // its job notification target point at the primary data server on the scan port,
                // with SSL matching the scan service's UseSSL and TimeOut 30. It uses the same
                // return convention as SetupApplicationAuth.
                int resultCode = 0;
                errorInfo = string.Empty;
                SetApplicationRequest request = new SetApplicationRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;

                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ScanTypeDApplicationInfo scanApp = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ScanTypeDApplicationInfo();
                scanApp.ID = ScanAppID;
                scanApp.Name = ScanAppName;
                scanApp.No = ScanAppNo;
                scanApp.MfpNode = m_MfpNode;
                scanApp.AuthenticationType = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.ApplicationAuthenticationType.AuthenticationRequired;
                scanApp.FunctionVersion = m_ScanFunctionVersion;
                #region Choose Primary or Secondary
                scanApp.PrimaryServer.Address = dataServerPrimaryIP;
                scanApp.PrimaryServer.PortNo = ScanAppPortNo;
                // SSL is taken from the scan service, so the device's scheme matches what that
                // listener serves.
                scanApp.PrimaryServer.Ssl = m_STAService.UseSSL;
                scanApp.PrimaryServer.TimeOut = 30;
                scanApp.EnableJobNotify = true;
                scanApp.JobNotifyServer.Address = dataServerPrimaryIP;
                scanApp.JobNotifyServer.PortNo = ScanAppPortNo;
                scanApp.JobNotifyServer.Ssl = m_STAService.UseSSL;
                scanApp.JobNotifyServer.TimeOut = 30;
                #endregion
                request.AutoNumbering = true;
                request.Application = scanApp;
                Stream SLKFile = new FileStream(KMCommonHelper.GetSLKFile(), FileMode.Open);
                resultCode = request.Send(MfpIpAddress, AdminPassword, SLKFile);
                SLKFile.Close();
                if (resultCode == 0)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                }

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetupApplicationPull
        private int SetupApplicationPull(out string errorInfo)
        {
            try
            {
                // Registers a pull print application that requires authentication, with
                // WithRelayServerAuthentication off. Its server and job notification target are
                // the primary data server on the pull port, with SSL off and TimeOut 20. A result
                // of 0 fills errorInfo from the NACK.
                int resultCode = 0;
                errorInfo = string.Empty;
                SetApplicationRequest request = new SetApplicationRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;

                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.PullPrintApplicationInfo pullApp = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.PullPrintApplicationInfo();
                pullApp.ID = PullAppID;
                pullApp.Name = PullAppName;
                pullApp.MfpNode = m_MfpNode;
                pullApp.AuthenticationType = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.ApplicationAuthenticationType.AuthenticationRequired;
                pullApp.WithRelayServerAuthentication = false;
                pullApp.FunctionVersion = m_PullFunctionVersion;
                #region Choose Primary or Secondary
                pullApp.PrimaryServer.Address = dataServerPrimaryIP;
                pullApp.PrimaryServer.PortNo = PullAppPortNo;
                pullApp.PrimaryServer.Ssl = false;
                pullApp.PrimaryServer.TimeOut = 20;
                pullApp.EnableJobNotify = true;
                pullApp.JobNotifyServer.Address = dataServerPrimaryIP;
                pullApp.JobNotifyServer.PortNo = PullAppPortNo;
                pullApp.JobNotifyServer.Ssl = false;
                pullApp.JobNotifyServer.TimeOut = 20;
                #endregion
                request.AutoNumbering = true;
                request.Application = pullApp;
                Stream SLKFile = new FileStream(KMCommonHelper.GetSLKFile(), FileMode.Open);
                resultCode = request.Send(MfpIpAddress, AdminPassword, SLKFile);
                SLKFile.Close();
                if (resultCode == 0)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                }

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetChargeConfiguration

        private bool SetChargeConfiguration(out string errorInfo)
        {
            try
            {
                // Sends charge configuration for the auth application. Copies and prints are
                // counted per logical page for A3, A4 and A5LEF paper, scans are counted per scan,
                // and the currency code is RMB. Returns the request result, with errorInfo set
                // from the NACK when it is false.
                bool result = false;
                errorInfo = string.Empty;
                SetChargeConfigurationSettingRequest request = new SetChargeConfigurationSettingRequest();
                request.ClientProtocol.FunctionVersion.ApplicationType = ApplicationType.Setup;
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                request.ApplicationID = AuthAppID;
                // The number is looked up on the device by auth application name at call time,
                // because AutoNumbering let the device assign it during registration.
                request.ApplicationNo = KMCommonHelper.GetAppNumber(MfpIpAddress, AuthAppName);
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ChargeConfigurationSettingInfo chargeInfo = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ChargeConfigurationSettingInfo();
                chargeInfo.CurrencyCode = "RMB";
                chargeInfo.PaperSizeUnit = PaperSizeUnitType.LogicalPageCount;
                chargeInfo.ScanChargeType = ScanChargeType.ScanCount;

                chargeInfo.DocumentSizes = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.SortedDocumentSizeCollection();
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize documentSizeA3 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize();
                documentSizeA3.PaperSize = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.PaperSizeType.A3;
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize documentSizeA4 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize();
                documentSizeA4.PaperSize = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.PaperSizeType.A4;
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize documentSizeA5 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.DocumentSize();
                documentSizeA5.PaperSize = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.PaperSizeType.A5LEF;
                chargeInfo.DocumentSizes.Add(documentSizeA3);
                chargeInfo.DocumentSizes.Add(documentSizeA4);
                chargeInfo.DocumentSizes.Add(documentSizeA5);

                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.SpecialAddress scanServer = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.SpecialAddress();
                // The primary data server is registered as special address ID 1 for scanning and
                // ID 2 for printing. Both entries carry the same address.
                scanServer.ID = 1;
                scanServer.Address = dataServerPrimaryIP;
                chargeInfo.ScanSpecialAddresses.Add(scanServer);
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.SpecialAddress pullServer = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.SpecialAddress();
                pullServer.ID = 2;
                pullServer.Address = dataServerPrimaryIP;
                chargeInfo.PrintSpecialAddresses.Add(pullServer);

                request.ChargeConfigurationSetting = chargeInfo;
                result = request.Send(MfpIpAddress, AdminPassword);

                // On rejection, errorInfo gets the NACK code and description, and false is
                // returned.
                if (!result)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                    return result;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetupPrintServiceManagement
        private int SetupJobManagement(out string errorInfo)
        {
            try
            {
                // Registers the job management application as type ExternalServices, the same type
                // DeleteAnyJobManagementApp removes beforehand. Its server is the primary data
                // server on the job management port, with SSL off and TimeOut 60, and near-full
                // notification is enabled. Returns 0 with errorInfo from the NACK when rejected.
                int resultCode = 0;
                errorInfo = string.Empty;
                SetApplicationRequest request = new SetApplicationRequest();
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;

                JobManagementApplicationInfo jobmgtAppInfo = new JobManagementApplicationInfo();
                jobmgtAppInfo.ID = JobManagementID;
                jobmgtAppInfo.Name = JobManagementName;
                jobmgtAppInfo.MfpNode = m_MfpNode;
                #region Server Setting
                jobmgtAppInfo.ServerSetting.Address = dataServerPrimaryIP;
                jobmgtAppInfo.ServerSetting.PortNo = JobManagementPortNo;
                jobmgtAppInfo.ServerSetting.Ssl = false;
                jobmgtAppInfo.ServerSetting.TimeOut = 60;
                #endregion
                #region Function Version
                // The application type and version numbers are set field by field on the existing
                // FunctionVersion, with Special left empty.
                jobmgtAppInfo.FunctionVersion.ApplicationType = ApplicationType.ExternalServices;
                jobmgtAppInfo.FunctionVersion.Major = m_JobManagementVersion.Major;
                jobmgtAppInfo.FunctionVersion.Minor = m_JobManagementVersion.Minor;
                jobmgtAppInfo.FunctionVersion.Special = string.Empty;
                #endregion
                jobmgtAppInfo.NotifyNearFullInfo = true;
                request.AutoNumbering = true;
                request.Application = jobmgtAppInfo;
                Stream SLKFile = new FileStream(KMCommonHelper.GetSLKFile(), FileMode.Open);
                resultCode = request.Send(MfpIpAddress, AdminPassword, SLKFile);
                if (SLKFile != null)
                {
                    SLKFile.Close();
                }

                if (resultCode == 0)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                }

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetJobLogConfiguration
        private bool SetJobLogConfiguration(out string errorInfo)
        {
            try
            {
                // Turns job logging on, with complete log information and the full-log operation
                // set to Overwrite. Returns the request result, with errorInfo from the NACK when
                // it is false.
                bool result = false;
                errorInfo = string.Empty;
                SetJobLogSettingRequest request = new SetJobLogSettingRequest();
                request.JobLogSetting.Enable = true;
                request.JobLogSetting.FullSettingOperation = FullSettingOperation.Overwrite;
                request.JobLogSetting.ObtainCompleteLogInfo = true;
                request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
                result = request.Send(MfpIpAddress, AdminPassword);

                if (!result)
                {
                    errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                    return result;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region SetLanguage - Chinese Sinplified
        private bool SetLanguage(out string errorInfo)
        {
            // Not wrapped in try, so an exception from building or sending goes straight to the
            // catch in SetApplications. Supplies Chinese Simplified texts for the ENHANCEDAUTH
            // screen registered in SetupApplicationAuth. The texts attach to the screen and its
            // controls by ID.
            bool result = false;
            errorInfo = string.Empty;
            SetAuthenticationScreenResourceRequest request = new SetAuthenticationScreenResourceRequest();
            AuthenticationScreenResource screenResource = new AuthenticationScreenResource();
            screenResource.Language = PanelLanguage.ChineseSimplified;
            screenResource.Title = "请输入用户信息或刷卡登录";
            screenResource.ID = "ENHANCEDAUTH";
            screenResource.Message = "用户认证";
            screenResource.AnyParameterInputScreens = null;

            // Resources are matched to controls by ID: USERNAME and USERPASSWORD here,
            // AuthPrintAll for the toggle below, and LINKID for the link button. An ID with no
            // matching control on the registered screen has nothing to label.
            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.InputControlResource inputControl1 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.InputControlResource(KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.InputControlType.String);
            inputControl1.ID = "USERNAME";
            inputControl1.Name = "用户名";
            inputControl1.Message = "";
            inputControl1.Type = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.InputControlType.String;
            screenResource.InputControls.Add(inputControl1);

            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.InputControlResource inputControl2 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.InputControlResource(KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.InputControlType.String);
            inputControl2.ID = "USERPASSWORD";
            inputControl2.Name = "密码";
            inputControl2.Message = "";
            inputControl2.Type = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input.InputControlType.String;
            screenResource.InputControls.Add(inputControl2);

            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.LinkButtonResource libtnRes = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.LinkButtonResource();
            libtnRes.ID = "LINKID";
            // The link button resource has an empty name, in line with the link button being
            // disabled on the registered screen.
            libtnRes.Name = "";
            screenResource.LinkButton = libtnRes;

            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ToggleControlResource inputControl3 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ToggleControlResource();
            inputControl3.ID = "AuthPrintAll";
            inputControl3.Name = "释放所有作业";
            inputControl3.Message = "登录后释放所有打印作业";
            inputControl3.TrueButtonName = "是";
            inputControl3.FalseButtonName = "否";
            screenResource.InputControls.Add(inputControl3);

            // The resource is sent with the Setup application type and the setup function version,
            // authenticated with the admin password.
            request.ScreenResource = screenResource;
            request.ClientProtocol.FunctionVersion.ApplicationType = ApplicationType.Setup;
            request.ClientProtocol.FunctionVersion.Major = m_SetupFunctionVersion.Major;
            request.ClientProtocol.FunctionVersion.Minor = m_SetupFunctionVersion.Minor;
            result = request.Send(MfpIpAddress, AdminPassword);

            if (!result)
            {
                errorInfo = (request.NackError.ErrorCode + ": " + request.NackError.Description);
                return result;
            }

            return result;
        }
        #endregion

        #region DeleteAnyAuthApp
        private string DeleteAnyAuthApp(string ipAddress, out string errorInfo)
        {
            // Returns "0" when there was nothing to delete. Each application of either
            // authentication type is passed to DeleteApplication by name, and that method re-reads
            // the list. resultCode keeps only the last deletion's result, while errorInfo collects
            // a message for each failed one, so the two can disagree when an early delete fails
            // and a later one succeeds.
            string resultCode = "0";
            string aNackCode = string.Empty;
            errorInfo = string.Empty;
            try
            {
                ApplicationInfoCollection applications = new ApplicationInfoCollection();
                applications = KMCommonHelper.GetApplicationList(ipAddress);
                if (applications.Count >= 0)
                {
                    foreach (ApplicationInfo app in applications)
                    {
                        // DeleteApplication matches by name, so it also removes any other
                        // application sharing this name, whatever its type.
                        if (app.FunctionVersion.ApplicationType == ApplicationType.AuthenticationConcealment || app.FunctionVersion.ApplicationType == ApplicationType.Authentication)
                        {
                            resultCode = DeleteApplication(MfpIpAddress, app.Name, out aNackCode);
                            // aNackCode is non-empty only when DeleteApplication hit a device
                            // rejection and read the NACK.
                            if (string.IsNullOrEmpty(resultCode) && aNackCode != string.Empty)
                            {
                                errorInfo += "Failed to delete existing authentication application" + app.Name + aNackCode.ToString();
                            }
                        }
                    }
                }
                else
                {
                    resultCode = string.Empty;
                    errorInfo = "Failed to get application list.";
                }

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region DeleteAnyJobManagementApp
        private string DeleteAnyJobManagementApp(string ipAddress, out string errorInfo)
        {
            // Same pattern as DeleteAnyAuthApp, but for applications of type ExternalServices.
            // Returns "0" when none existed, otherwise the last deletion's result, with a message
            // appended to errorInfo for each rejected deletion.
            string resultCode = "0";
            string aNackCode = string.Empty;
            errorInfo = string.Empty;
            try
            {
                ApplicationInfoCollection applications = new ApplicationInfoCollection();
                applications = KMCommonHelper.GetApplicationList(ipAddress);
                if (applications.Count >= 0)
                {
                    foreach (ApplicationInfo app in applications)
                    {
                        if (app.FunctionVersion.ApplicationType == ApplicationType.ExternalServices)
                        {
                            resultCode = DeleteApplication(MfpIpAddress, app.Name, out aNackCode);
                            if (string.IsNullOrEmpty(resultCode) && aNackCode != string.Empty)
                            {
                                errorInfo += "Failed to delete existing jobManagement application" + app.Name + aNackCode.ToString();
                            }
                        }
                    }
                }
                else
                {
                    resultCode = string.Empty;
                    errorInfo = "Failed to get application list.";
                }

                return resultCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region QueryDeviceInfo
        private bool QueryDeviceInfo(string ipAddress, out string errorInfo)
        {
            // Reads the device description directly through DeviceDescriptionManager instead of a
            // request. The checks run only when ResultStatusInfo is "1"; any other status returns
            // true with no error text. Each failed check appends its own sentence, so both can
            // appear together.
            bool result = true;
            errorInfo = string.Empty;
            ushort port;
            bool ssl;
            DeviceDescriptionManager manager = new DeviceDescriptionManager();
            DeviceDescriptionSetting setting = new DeviceDescriptionSetting();
            setting.IPAddress = ipAddress;

            DeviceDescription d = new DeviceDescription();
            try
            {
                // The description is filled into d through the ref parameter. rs reports whether
                // the lookup succeeded.
                ResultStatus rs = manager.GetDeviceDescription(setting, ref d);

                if (rs.ResultStatusInfo == "1")
                {
                    port = d.Configuration.OpenApiConfiguration.PortNo;
                    ssl = d.Configuration.OpenApiConfiguration.Ssl;

                    // OpenAPI must run with SSL on the device, because InitSDKServicePointManager
                    // configures the client for SSL only.
                    if (!ssl)
                    {
                        errorInfo += "OpenAPI SSL is turned off, please turn on [SSL Only] mode. ";
                        result = false;
                    }

                    // The port is compared as text, so only 50003 passes and any other value
                    // appends the second message.
                    if (!port.ToString().Equals("50003"))
                    {
                        errorInfo += "OpenAPI SSL port must be 50003";
                        result = false;
                    }

                }


                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion

        #endregion

        #region Login
        /// <summary>
        /// send login printer to printer
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="user"></param>
        public void NetworkLogin(PrintersEntity printer, UsersEntity user)
        {
            // Logs a user in on the device panel through the auth application. Null arguments, or
            // an auth application number of 0, are logged and end the call without sending. Other
            // exceptions are logged and rethrown to the caller.
            try
            {
                if (user == null || printer == null)
                {
                    LogHelper.WriteLog("NetworkLogin failed. invalid user or printer.");
                    return;
                }

                string iPAddress = printer.PrinterIP;
                // Looks in the shared cache first and then queries the device. A device without an
                // installed auth application returns 0.
                int ia = GetAuthAppNumber(iPAddress);
                if (ia == 0)
                {
                    LogHelper.WriteLog("NetworkLogin failed. Get Auth APP number is 0.");
                    return;
                }

                LogHelper.WriteLog(string.Format("NetworkLogin. user:{0}, printer:{1}", user.UserName, printer.PrinterName));
                // Built from the printer's auth application number and
                // KMCommonHelper.AuthServiceID, and versioned with the auth function version.
                AuthenticateUserWithNetworkDeviceRequest request = new AuthenticateUserWithNetworkDeviceRequest(ia, KMCommonHelper.AuthServiceID);
                request.ClientProtocol.FunctionVersion.Major = m_AuthFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_AuthFunctionVersion.Minor;
                // The numeric user ID fills both UserID and TrackID, and the user name fills both
                // UserName and TrackName.
                request.User.UserID = user.UserID.ToString();
                request.User.UserName = user.UserName;
                request.User.TrackID = user.UserID.ToString();
                request.User.TrackName = user.UserName;
                // MailAddress throws on malformed text. Empty addresses and addresses without @
                // are skipped, and login continues without an email address.
                if (!string.IsNullOrEmpty(user.UserEmail) && user.UserEmail.Contains("@"))
                {
                    request.User.EmailAddress = new System.Net.Mail.MailAddress(user.UserEmail);
                }
                else
                {
                    LogHelper.WriteLog(string.Format("User Email invalid, user name:{0}", user.UserName));
                }

                request.User.HelloMessage = string.Format("{0} card login", user.UserName);

                // Completion is true here, unlike BindingCard, which sends false with the card as
                // an authentication device.
                request.Completion = true;
                // Sent to the printer's own address rather than MfpIpAddress, so a single helper
                // can log users in on any printer whose auth number can be found.
                request.Send(printer.PrinterIP);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("NetworkLogin failed. {0}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// send binding card to printer
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="cardId"></param>
        public void BindingCard(PrintersEntity printer, string cardId)
        {
            // Saves the card ID against the printer ID in KMCommonHelper before anything is sent,
            // so it is recorded even when the auth number is 0 and nothing goes to the device. A
            // null printer throws on the first line, and the exception is passed to the caller.
            try
            {
                LogHelper.WriteLog(string.Format("Send card binding to printer:{0}", printer.PrinterName));
                KMCommonHelper.SaveCurrentCardHashtable(printer.PrinterID, cardId);

                string iPAddress = printer.PrinterIP;
                int ia = GetAuthAppNumber(iPAddress);
                if (ia == 0)
                {
                    LogHelper.WriteLog("BindingCard failed. Get Auth APP number is 0.");
                    return;
                }

                AuthenticateUserWithNetworkDeviceRequest request = new AuthenticateUserWithNetworkDeviceRequest(ia, KMCommonHelper.AuthServiceID);
                request.ClientProtocol.FunctionVersion.Major = m_AuthFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = m_AuthFunctionVersion.Minor;
                // Completion is false and the biometric registration screen flag is on, with
                // authentication parameters enabled. This is what distinguishes a binding request
                // from the login in NetworkLogin.
                request.ChangeBiometricRegistrationScreen = true;
                request.Completion = false;
                request.EnableAuthenticationParameters = true;
                // The card ID travels as the second argument of an authentication device entry
                // under the fixed name PUDataServer.
                request.AuthenticationDevice = new KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.DeviceInfos.AuthenticationDeviceInfo("PUDataServer", cardId, "0", "0");
                request.Send(printer.PrinterIP);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region tools
        public static ConfigFunctionEntity GetUserAndPrinterPermissions(int userID, string printerIp)
        {
            // The out parameter provides the default config ID that is used when the user's own
            // config has no function entry.
            string configType = "U";
            int defaultUserConfigID = 0;
            int configId = ConfigsBLL.GetConfigID(configType, userID, out defaultUserConfigID);

            //get user default config
            ConfigFunctionEntity function = ConfigsBLL.GetConfigFunctionByConfigID(configId);
            // The fallback chain is: the user's config, then the default config, then the user's
            // group entry from GetNotNullFunctionConfigEntity, then an all-allowed entity.
            if (function == null)
            {
                configId = defaultUserConfigID;
                function = ConfigsBLL.GetConfigFunctionByConfigID(configId);
                if (function == null)
                {
                    function = ConfigsBLL.GetNotNullFunctionConfigEntity(UsersBLL.GetUserByID(userID).GroupID);
                }

                if (function == null)
                {
                    ConfigsEntity config = ConfigsBLL.GetConfigByConfigID(configId);
                    if (config == null)
                    {
                        configId = defaultUserConfigID;
                        config = ConfigsBLL.GetConfigByConfigID(configId);
                    }
                }
                else
                {
                    // When the group supplied the entry, its ConfigID becomes the ID carried
                    // forward.
                    defaultUserConfigID = function.ConfigID;
                }
                configId = defaultUserConfigID;
            }
            else
            {
                ConfigsEntity config = ConfigsBLL.GetConfigByConfigID(configId);
                if (config == null)
                {
                    configId = defaultUserConfigID;
                    config = ConfigsBLL.GetConfigByConfigID(configId);
                }
            }

            // Reached only when no user, default or group entry exists. Everything is allowed,
            // under the last config ID chosen.
            if (function == null)
            {
                function = new ConfigFunctionEntity()
                {
                    ConfigID = configId,
                    ColorCopy = "Y",
                    ColorPrint = "Y",
                    Fax = "Y",
                    MonoCopy = "Y",
                    MonoPrint = "Y",
                    Scan = "Y",
                };
            }

            // functionInfo is the same object as function, so the narrowing below changes the
            // entity ConfigsBLL returned.
            ConfigFunctionEntity functionInfo = function;

            //get printer server config
            if (!string.IsNullOrEmpty(printerIp))
            {
                // An IP with no printer record leaves printerInfo null, and the next line throws.
                // The server's config is read only when the printer's own config has no function
                // entry.
                PrintersEntity printerInfo = PrintersBLL.GetPrinterByPrinterIP(printerIp);
                ServersEntity serverInfo = ServersBLL.GetServerByServerID(printerInfo.ServerID);
                ConfigFunctionEntity function2 = ConfigsBLL.GetConfigFunctionByConfigID(printerInfo.ConfigID);
                if (function2 == null)
                {
                    function2 = ConfigsBLL.GetConfigFunctionByConfigID(serverInfo.ConfigID);
                }
                if (function2 != null)
                {
                    functionInfo.ColorCopy = function2.ColorCopy == "N" ? function2.ColorCopy : functionInfo.ColorCopy;
                    functionInfo.ColorPrint = function2.ColorPrint == "N" ? function2.ColorPrint : functionInfo.ColorPrint;
                    functionInfo.Fax = function2.Fax == "N" ? function2.Fax : functionInfo.Fax;
                    functionInfo.MonoCopy = function2.MonoCopy == "N" ? function2.MonoCopy : functionInfo.MonoCopy;
                    functionInfo.MonoPrint = function2.MonoPrint == "N" ? function2.MonoPrint : functionInfo.MonoPrint;
                    functionInfo.Scan = function2.Scan == "N" ? function2.Scan : functionInfo.Scan;
                }
            }

            return functionInfo;
        }

        public void LoginKonicaMinoltaByCardReader(string cardReaderIp, string cardId)
        {
            // Handles a card swipe. It finds the printer bound to the reader, then the user who
            // owns the card. An unknown card starts binding on that printer, and a user failing
            // CheckUser is logged and ignored. Otherwise NetworkLogin runs. All exceptions are
            // logged and swallowed, so the caller never sees a failure.
            try
            {
                PrintersEntity printerEntity = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
                if (printerEntity == null)
                {
                    // Thrown only to reach the catch below, which logs it.
                    throw new Exception(string.Format("Can not found the Printer binding Card Reader IP:{0}", cardReaderIp));
                }
                UsersEntity user = UsersBLL.GetUserByCardId(cardId);
                if (user == null)
                {
                    LogHelper.WriteLog(string.Format("There is no user with cardId:{0}", cardId));
                    // BindingCard saves the card against this printer and sends a binding request
                    // to it.
                    BindingCard(printerEntity, cardId);
                    return;
                }

                if (!UsersBLL.CheckUser(user, printerEntity))
                {
                    LogHelper.WriteLog(string.Format("Card reader login failed, user {0} is not in printer {1} access user list.", user.UserName, printerEntity.PrinterName));
                    return;
                }
                NetworkLogin(printerEntity, user);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("LoginKonicaMinoltaByCardReader error", ex);
            }
        }

        public int GetAuthAppNumber(string printerIP)
        {
            // Checks the shared cache in KMCommonHelper first and then asks the device by auth
            // service name. A result of 0 means not found and is never cached, so every call for a
            // device without the auth application queries the device again.
            int appNumber = KMCommonHelper.GetAppNumbersFromHashtable(ref KMCommonHelper.hashAuthAppNumbers, printerIP);
            if (appNumber == 0)
            {
                appNumber = KMCommonHelper.GetAppNumber(printerIP, KMCommonHelper.AuthServiceName);
                if (appNumber != 0)
                {
                    KMCommonHelper.SaveAppNumbersHashtable(ref KMCommonHelper.hashAuthAppNumbers, printerIP, appNumber);
                }
            }

            return appNumber;
        }
        #endregion
    }
}
