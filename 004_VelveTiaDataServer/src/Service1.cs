/*
 * Hosts a Windows service that checks the database on start, then opens the WCF hosts and card
 * readers that drive card-based print release. OnStart fails the service only when the database
 * test throws. Every later host or reader starts in its own try, so one failure is logged and the
 * rest still start. All HTTP hosts share the port from Utility.GetDataServerPort and differ only
 * by path. A card swipe reported through SolvimexEventSvc is matched to a printer and handed to
 * DoJob, which logs the user in on the device and releases their held and follow-me jobs.
 */
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Contracts;
using VelveTia.Entity;
using VelveTia.SolvimexSDK4._0._1.EventService;

using System;
using System.Collections.Generic;
using System.Linq;

using System.ServiceModel;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using log4net;
using System.Net;

namespace VelveTia.DataServer
{
    internal static class Program
    {
        /// <summary>
        /// Windows 服务。
        /// </summary>
        private static void Main()
        {
            // ServiceBase.Run blocks while the Service Control Manager drives OnStart and OnStop
            // on the single DataServerSvc instance.
            ServiceBase.Run(new ServiceBase[] { new DataServerSvc() });
        }
    }

    public class DataServerSvc : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Shares the "DataServerLog" logger name with the other classes below, so all of them
        /// write to the same log.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger("DataServerLog");
        /// <summary>
        /// The reader and host fields are set in OnStart and read in OnStop, and each stays null if
        /// its start step threw before assignment.
        /// </summary>
        CardReader _cardReader;
        CardReaderTcp _cardReaderTcp;
        CheckPrintJob _checkPrintJob;
        ServiceHost _serviceHostHttp;
        ServiceHost _serviceHostPlugin;
        ServiceHost _serviceHostExport;
        ServiceHost _serviceHostSolvimexUserEvent;

       
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; hosts and readers are released in
            // OnStop, not in Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // DataServerSvc
            // 
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion

        /// <summary>
        /// 构造函数。
        /// </summary>
        public DataServerSvc()
        {
            // InitializeComponent sets ServiceName to "Service1", which is the name the service
            // controller reports.
            InitializeComponent();
        }
        /// <summary>
        /// 当服务开始时执行。
        /// </summary>
        /// <param name="args" />
        protected override void OnStart( string[] args )
        {
            log.Info( "protected override void OnStart(string[] args)" );
            
            //测试与数据库的连接是否正常
            try
            {
                // Runs first so the service refuses to start without a database: each catch logs
                // by provider and rethrows, and an exception leaving OnStart makes the start fail.
                AdminsBLL.SystemTest();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                log.Error("connect ms sql error.", ex);
                throw ex;
            }
            catch (System.Data.Odbc.OdbcException ex2)
            {
                log.Error("connect my sql error.", ex2);
                throw ex2;
            }
            catch (System.Data.OleDb.OleDbException ex3)
            {
                log.Error("connect access error.", ex3);
                throw ex3;
            }
            catch (Exception ex4)
            {
                log.Error("can not connect db.", ex4);
                throw ex4;
            }

            // From here on, each failure is only logged, so the service can run with some hosts or
            // readers missing.
            try
            {
                _serviceHostHttp = new ServiceHost( typeof( DataServerHttp ), new Uri[] { new Uri( string.Format( "http://localhost:{0}/", Utility.GetDataServerPort() ) ) } );
                _serviceHostHttp.Open();
                log.Info( "DataServerHttp Running." );

                //加载hashtable
                try
                {
                    // Sits inside the HTTP host's try, so it runs only if that host opened. Its
                    // own catch keeps a load failure from being reported as a host failure.
                    CheckPrintJob.LoadHstableFromDB();
                    log.Info("Load hashtable running well.");
                }
                catch (Exception e)
                {
                    log.Error("Load hashtable from DB error.", e);
                }

            }
            catch ( Exception ex )
            {
                log.Error( "DataServerHttp Service Open Error.", ex );
            }

            try
            {
                _serviceHostPlugin = new ServiceHost( typeof( PlugInService ), new Uri[] { new Uri( string.Format( "http://localhost:{0}/PluginSvc", Utility.GetDataServerPort() ) ) } );
                _serviceHostPlugin.Open();
                log.Info( "Plug-in Service Running." );
            }
            catch ( Exception ex )
            {
                log.Error( "Plug-in Service Open Error.", ex );
            }
  
            try
            {
                _cardReader = new CardReader();
                _cardReader.Start();
                log.Info( "CardReader Running." );
            }
            catch ( Exception ex )
            {
                log.Error( "CardReader Start Error!", ex );
            }

            try
            {
                _cardReaderTcp = new CardReaderTcp();
                _cardReaderTcp.Start();
                log.Info( "CardReaderTcp Running." );
            }
            catch ( Exception ex )
            {
                log.Error("CardReaderTcp Start Error!", ex);
            }
 
           try
            {
                _serviceHostExport = new ServiceHost(typeof(ExportSvc),
                    new Uri[]{new Uri(string.Format("http://localhost:{0}/ExportSvc",
                    Utility.GetDataServerPort()))});
                _serviceHostExport.Open();
                log.Debug("Export Service Running.");
            }
            catch (Exception ex)
            {
                log.Error("Export Service Open Error.", ex);
            }

            try
              {
                  // No base address is given, so the endpoint below carries the full URL. It uses
                  // BasicHttpBinding with the generated callback contract that the device event
                  // source calls.
                  _serviceHostSolvimexUserEvent = new ServiceHost(typeof(SolvimexEventSvc));

                  _serviceHostSolvimexUserEvent.AddServiceEndpoint(typeof(EventServicePortTypeCallback),
                      new BasicHttpBinding(),
                      new Uri(string.Format("http://localhost:{0}/SolvimexEventSvc",
                    Utility.GetDataServerPort())));

                  _serviceHostSolvimexUserEvent.Open();
                  log.Info("SolvimexEventSvc Running.");
              }
              catch (Exception ex)
              {
                  log.Error("SolvimexEventSvc Service Open Error.", ex);
              }
        }

        /// <summary>
        /// 当服务停止时执行。
        /// </summary>
        protected override void OnStop()
        {
            log.Info( "protected override void OnStop()" );
            // Each field is nulled after Close, so a repeated OnStop skips hosts already closed.
            // These first two closes run outside any try block, unlike the steps after them.
            if ( _serviceHostHttp != null )
            {
                _serviceHostHttp.Close();
                _serviceHostHttp = null;
                log.Info( "ServiceHostHttp Stopped." );
            }

            if ( _serviceHostPlugin != null )
            {
                _serviceHostPlugin.Close();
                _serviceHostPlugin = null;
                log.Info( "ServiceHostPlugin Stopped." );
            }

            try
            {
                // The card readers are stopped but their fields are kept, so a second OnStop calls
                // Stop on them again.
                if ( _cardReader != null )
                {
                    _cardReader.Stop();
                    log.Info( "CardReader Stopped." );
                }
               
            }
            catch ( Exception ex )
            {
                log.Error( "CardReader Stop Error.", ex );
            }

            try
            {
                if (_cardReaderTcp != null)
                {
                    _cardReaderTcp.Stop();
                    log.Info("CardReaderTcp Stopped.");
                }
            }
            catch (Exception ex)
            {
                log.Error("CardReaderTcp Stop Error.", ex);

            }
  
            try
            {
                if (_serviceHostExport != null)
                {
                    _serviceHostExport.Close();
                    _serviceHostExport = null;
                    log.Debug("ExportSvc Stopped.");
                }
            }
            catch (Exception ex)
            {
                log.Error("ExportSvc Stopp Error.", ex);
            }

            try
            {
                if (_serviceHostSolvimexUserEvent != null)
                {
                    _serviceHostSolvimexUserEvent.Close();
                    _serviceHostSolvimexUserEvent = null;
                    log.Debug("SolvimexEventSvc Stopped.");
                }
            }
            catch (Exception ex)
            {
                log.Error("SolvimexEventSvc Stopp Error.", ex);
            }
        }

 
    }

    public class CheckMonitorSvc
    {
        private static readonly ILog log = LogManager.GetLogger("DataServerLog");

        /// <summary>
        /// Sleeps two minutes on the calling thread before trying to start the three named
        /// services, in the order listed.
        /// </summary>
        public static void StartMonitorSvc()
        {
            System.Threading.Thread.Sleep(120000);//休眠两分钟
            StartService("PrintHttpSVC");
            StartService("PrintMonitorSVC");
            StartService("PrintLPDServer");
        }

        /// <summary>
        /// Scans every installed service for an exact, case-sensitive name match. If no name
        /// matches, nothing happens and nothing is logged.
        /// </summary>
        private static void StartService(string serviceName)
        {
            System.ServiceProcess.ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName )
                {
                    try
                    {
                        // Only a Stopped service is started. A service that is paused, starting or
                        // already running is left as it is.
                        if (service.Status == ServiceControllerStatus.Stopped)
                        {
                            service.Start();
                            // Waits up to 60 seconds for Running. A timeout throws and is logged
                            // by the catch below like any other start error.
                            service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 60));
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("Start Service:{0} Error.",serviceName),ex);
                    }

                }
            }

        }
    }

    /// <summary>
    /// PerCall gives each request a fresh ExportSvc, so the class keeps no state between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class ExportSvc : IExport
    {
        public List<VelveTia.BO.BOPrintLog> GetPrintLog(string username, string groupname, string printername, string servername,string ipaddress,string computer,string docname, DateTime start, DateTime end)
        {
            // The filters go straight to PrintLogsBLL.GetPrintLogs, and each row is mapped field
            // by field into a BOPrintLog. Copies is the one value passed through Convert.ToInt32;
            // the rest are assigned as they are.
            return (from q in PrintLogsBLL.GetPrintLogs(username,groupname,printername,servername,ipaddress,computer,docname,start, end)
            select new VelveTia.BO.BOPrintLog()
            {
                JobId = q.JobID,
                UserName = q.User,
                UserFullName = q.UserFullName,
                GroupName = q.GroupName,
                PrinterName = q.PrinterName,
                ServerName = q.PrinterServer,
                Computer = q.Computer,
                IP = q.IP,
                DocumentName = q.Document,
                ImageFileName = q.ImgFileName,
                ColorPages = q.ColorPages,
                MonoPages = q.MonoPages,
                Copies = Convert.ToInt32(q.Copies),
                TotalCost = q.TotalCost,
                PaperSize = q.PaperSize,
                Duplex = q.Duplex,
                Status = q.Status,
                SubmitTime = q.SubmitTime
            }).ToList();
        }

       /// <summary>
       /// 验证用户登录
       /// </summary>
       /// <param name="username"></param>
       /// <param name="password"></param>
       /// <returns></returns>
        public bool Validate(string username, string password)
        {
            // Passes the check through to AdminsBLL.Validate and returns its result unchanged.
            return VelveTia.Business.AdminsBLL.Validate(username,password);
        }


        public string GetEncryptStr(string uid)
        {
            // A one-way hash of the stored password: the password itself never leaves the server.
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                // SHA-256 of the UTF-8 bytes of the admin's stored password, rendered by
                // BitConverter as uppercase hex pairs joined by dashes. Removing the dashes leaves
                // 64 characters. A null password is hashed as the empty string.
                return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(VelveTia.Business.AdminsBLL.GetAdminsByName(uid).AdminPWD ?? ""))).Replace("-", "");
            }
        }
    }


    public class SolvimexEventSvc : EventServicePortTypeCallback
     {
         private readonly ILog log = LogManager.GetLogger("DataServerLog");
         #region EventService 事件服务
         /// <summary>
         /// Only userEventNotification is handled. The other four callbacks throw
         /// NotImplementedException, which WCF returns to the caller as a fault.
         /// </summary>
         public void deviceEventNotification(deviceEventNotification1 request)
         {
             throw new NotImplementedException();
         }

         public void userEventNotification(userEventNotification1 request)
         {
             // The event name is lower-cased before the comparison, so "CardReading" and
             // "CARDREADING" both match. Any other event is ignored without a log entry.
             if (request.userEventNotification.UserEvent.Name.ToString().ToLower() == "cardreading")
             {
                 var deviceId = request.userEventNotification.UserEvent.DeviceID;
                 var userName = request.userEventNotification.UserEvent.UserName;
                 var accessType = request.userEventNotification.UserEvent.AccessType.ToString();
                 var cardInfo = request.userEventNotification.UserEvent.CardInformation;
                 // The event's DeviceID is looked up as an MFP serial number. An unknown device is
                 // logged together with the card data and the event is dropped.
                 var printer = PrintersBLL.GetPrinterByMfpSerialNumber(deviceId);

                 if (printer == null)
                 {
                     log.Info("SOLVIMEX User Event cannot find device :" + deviceId + ", cardInfo :" + cardInfo);
                     return;
                 }
                 log.Info("SOLVIMEX User Event find device :" + deviceId + ", cardInfo :" + cardInfo + ", PrinterIP:" + printer.PrinterIP);

                 DoJob(cardInfo, printer);

             }
         }

         public void workflowEventNotification(workflowEventNotification1 request)
         {
             throw new NotImplementedException();
         }

         public void logEventNotification(logEventNotification1 request)
         {
             throw new NotImplementedException();
         }

         public void credentialEventNotification(credentialEventNotification1 request)
         {
             throw new NotImplementedException();
         }
         #endregion

         /// <summary>
         /// 收到刷卡事件后的处理程序
         /// </summary>
         /// <param name="printer"></param>
         private void DoJob(string cardId, PrintersEntity printer)
         {
             // Rejects a null printer or one with no IP before anything is written. After these
             // guards the card ID is saved even if no user owns the card.
             if (printer == null)
             {
                 log.Info("Printer object is null");
                 return;
             }

             if (string.IsNullOrEmpty(printer.PrinterIP))
             {
                 log.Info("Printer IP is null or empty");
                 return;
             }

             OptionBLL.SaveRefreshCardID(cardId);
             UsersEntity user = UsersBLL.GetUserByCardId(cardId);
             // When card login is on, only the two listed Solvimex models get a device login, and
             // any other model returns here. So on a card-login printer of another model, neither
             // held nor follow-me jobs are released.
             if (printer.IsCardLogin == "Y")
             {
                 log.Info("Printer was setted to Card Login.");

                 #region  Default Service

                 if (printer.PrinterType == Constant.PrinterModelSolvimexEb2 || printer.PrinterType == Constant.PrinterModelSolvimexEb3)
                 {
                     // The configured primary IP is tried first, and this machine's IP is the
                     // fallback. It fills the {0} placeholder of the stored path format, and
                     // "/mdswebservice.asmx" is appended to form the login URL.
                     var primaryip = OptionBLL.GetMasterServerPrimaryIp();
                     if (string.IsNullOrEmpty(primaryip))
                     {
                         primaryip = Utility.GetIPbyHostName(Dns.GetHostName());
                     }
                     string url = string.Format(OptionBLL.GetRegInfoEWBPath(), primaryip) + "/mdswebservice.asmx";
                     UsersBLL.LoginSolvimexByIdGate(cardId, printer, url);
                 }
                 else
                 {
                     log.Info("This printer: " + printer.PrinterIP + " is not SOLVIMEX MFP");
                     return;
                 }

                 #endregion
             }

             // An unknown card stops here, after the card ID was saved and, on card-login
             // printers, after the device login attempt.
             if (user == null)
             {
                 return;
             }
             log.Info(string.Format("Card user name {0}", user.UserName));
             // Records on the user the last printer IP in Uda01 and the swipe time in Uda02, as
             // local time in yyyy/MM/dd HH:mm:ss with a 24-hour clock. UpdateUser persists both
             // before any release is tried.
             user.Uda01 = printer.PrinterIP;
             user.Uda02 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
             UsersBLL.UpdateUser(user);
             // The printer's ServerID leads to the print server record. Its ServerName and Uda02,
             // which the log below calls the port, are used to check that the print service can be
             // reached before any job is released.
             var serverEntity = ServersBLL.GetServerByServerID(printer.ServerID);
             if (serverEntity == null)
             {
                 log.Warn(string.Format("Can not found the server with printer ip ={0}", printer.PrinterIP));
                 return;
             }

             if (!HttpSvcBLL.TestConnectUService(serverEntity.ServerName, serverEntity.Uda02))
             {
                 log.Error(string.Format("Can not connect uservice,server name is {0},port is {1}", serverEntity.ServerName, serverEntity.Uda02));
                 return;
             }


             try
             {
                 // Releases the swiping user's held jobs first, then those of each user returned
                 // for this user's ID from the agent table. An exception stops the rest of this
                 // loop but is caught, so the follow-me step still runs.
                 PrintQueueBLL.ReleaseCardAuditJob(user, printer);
                 List<UsersEntity> listAgents = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                 log.Debug(string.Format("DoJob ReleaseCardAuditJob for agents begin. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                 foreach (VelveTia.Entity.UsersEntity iuser in listAgents)
                 {
                     log.Debug(string.Format("DoJob ReleaseCardAuditJob for agents. user {0}, printer{1}", iuser.UserName, printer.PrinterIP));
                     PrintQueueBLL.ReleaseCardAuditJob(iuser, printer);
                 }
                 log.Debug(string.Format("DoJob ReleaseCardAuditJob for agents end. user {0}, printer{1}", user.UserName, printer.PrinterIP));
             }
             catch (Exception ex)
             {
                 log.Error("Card Release Execute Error!", ex);
             }

             // Follow-me release runs only on printers flagged "Y", with the same order of user
             // then agent users. It has its own try, so a follow-me failure leaves the held-job
             // release above in place.
             if (!string.IsNullOrEmpty(printer.PrinterIP) && printer.IsFollowMe == "Y")
             {
                 try
                 {
                     PrintQueueBLL.ReleaseCardFollowMeJob(user, printer);
                     List<UsersEntity> listAgents = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                     log.Debug(string.Format("DoJob ReleaseCardFollowMeJob for agents begin. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                     foreach (VelveTia.Entity.UsersEntity iuser in listAgents)
                     {
                         log.Debug(string.Format("DoJob ReleaseCardFollowMeJob for agents. user {0}, printer{1}", iuser.UserName, printer.PrinterIP));
                         PrintQueueBLL.ReleaseCardFollowMeJob(iuser, printer);
                     }
                     log.Debug(string.Format("DoJob ReleaseCardFollowMeJob for agents end. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                 }

                 catch (Exception ex)
                 {
                     log.Error("Follow Me Execute Error!", ex);
                 }
             }
         }
     }
}
