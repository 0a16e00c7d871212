using KMCommon = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KMState = KONICAMINOLTA.OpenAPISDK.CommonLibrary;
using KMPanel = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF;
using KMPanelCtrl = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KMPanelScreen = KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KMScan = KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary;
using KMScanFacade = KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using VelveTia.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Threading;
using VelveTia.Business;
using VelveTia.Common;

namespace VelveTia.KonicaMinolta
{
    public class ScanService
    {
        #region VARIABLES

        //Server virtual printer port No
        private int m_PortNo = Convert.ToInt32(OptionBLL.GetKonicaMinoltaPort(Constant.KonicaMinoltaScanPort));

        //Scan SDK's server class
        private KMScanFacade.ScanServer m_STAServer;

        //Application ID (8 characters or less)
        private string m_AppID = KMCommonHelper.ScanServiceID;

        //Application name
        private string m_AppName = KMCommonHelper.ScanServiceName;

        //SSL mode
        private bool m_Ssl;

        //Server app No
        private int m_AppNo = 0;
        //Logged on user
        private string m_UserName;
        //MFP ip address
        private string m_MFPIpAddress;
        private string m_PrinterName;
        //Local staging area directory for scanned files
        private string ftpLocalPath = KMCommonHelper.GetFTPDownloadPath();
        private KMScanFacade.ScanUser m_ScanUser;                            //Authentication user information

        private SettingsEntity PUFtpSettings;

        private FTPHelper ftpHelper;        //FTP助手类

        private string ftpHost;
        private string ftpPath;
        private string ftpUser;
        private string ftpPassword;

        Dictionary<string, string> m_SessionIDs;
        #endregion  // VARIABLES

        #region PROPERTY

        /// <summary>
        /// サーバーに登録するアプリケーションのアプリケーション番号
        /// Application number of application registered in server
        /// </summary>
        public int AppNo
        {
            get { return m_AppNo; }
            set { m_AppNo = value; }
        }

        /// <summary>
        /// サーバーに登録する(している)アプリケーションのアプリケーションID
        /// Application ID of application registered in server
        /// </summary>
        public string AppID
        {
            get { return m_AppID; }
        }

        /// <summary>
        /// サーバーに登録する(している)アプリケーションのアプリケーション名称
        /// Application name of application registered in server
        /// </summary>
        public string AppName
        {
            get { return m_AppName; }
        }

        /// <summary>
        /// リクエストを受け付けるポート番号
        /// Port number on which requests are accepted
        /// </summary>
        public int ListenPort
        {
            get { return m_PortNo; }
        }

        /// <summary>
        /// 一般データで通信するのか、SSLデータで通信するのかを返す
        /// Returns whether to communicate using general data or SSL data
        /// </summary>
        public bool UseSSL
        {
            get { return m_Ssl; }
        }

        #endregion  // PROPERTY

        #region CONTRUCTOR

        public ScanService(string mfpIP)
        {
            //For MUTI-MFP.
            m_MFPIpAddress = mfpIP;
            PrintersEntity printerEty = PrintersBLL.GetPrinterByPrinterIP(m_MFPIpAddress);
            m_PrinterName = printerEty == null ? "" : printerEty.PrinterName;

            //Set to "_@_ANY_DEVICE_@_" and the device IP address will be used
            m_STAServer = new KMScanFacade.ScanServer("_@_ANY_DEVICE_@_");

            m_SessionIDs = new Dictionary<string, string>();

            //from ScanServerBase
            m_STAServer.SessionBegin += new KMScanFacade.SessionBeginEventHandler(OnConnect); // serve only, Must add
            m_STAServer.InitialPanelScreenRequest += new KMScanFacade.InitialPanelScreenRequestEventHandler(OnGetScreenInit);
            m_STAServer.PanelScreenRequest += new KMScanFacade.PanelScreenRequestEventHandler(OnGetScreen);
            m_STAServer.ApplicationAuthenticate += new KMScanFacade.ApplicationAuthenticateEventHandler(OnApplicationAuthenticate);
            m_STAServer.AuthenticationScreenItemsRequest += new KMScanFacade.AuthenticationScreenItemsRequestEventHandler(OnGetDataAuthenticate);
            m_STAServer.CategoryScreenItemsRequest += new KMScanFacade.CategoryScreenItemsRequestEventHandler(OnGetDataCategory);
            m_STAServer.JobTicketScreenItemsRequest += new KMScanFacade.JobTicketScreenItemsRequestEventHandler(OnGetDataJobTicket);
            m_STAServer.CustomSettingScreenItemsRequest += new KMScanFacade.CustomSettingScreenItemsRequestEventHandler(OnGetDataCustomSetting);
            m_STAServer.MessageScreenItemsRequest += new KMScanFacade.MessageScreenItemsRequestEventHandler(OnGetDataMessage);

            //from Expanded ScanServerBase
            m_STAServer.ApplicationAuthenticateWithScreen += new KMScanFacade.ApplicationAuthenticateWithScreenEventHandler(OnApplicationAuthenticate);
            m_STAServer.ImageTransferSettingRequest += new KMScanFacade.ImageTransferSettingRequestEventHandler(OnGetApplicationConfiguration);
            m_STAServer.SelectionListItemsRequest += new KMScanFacade.SelectionListItemsRequestEventHandler(OnGetControlDataSelection);
            m_STAServer.SearchSelectionListItemsRequest += new KMScanFacade.SearchSelectionListItemsRequestEventHandler(OnGetControlDataSearchSelection);
            m_STAServer.CustomSettingValidate += new KMScanFacade.CustomSettingValidateEventArgsEventHandler(OnConfirmSetting);

            //from ScanServerBase
            m_STAServer.JobStatusNotify += new KMScanFacade.JobStatusNotifyEventHandler(OnJobStatus);
            m_STAServer.SessionEnd += new KMScanFacade.SessionEndEventHandler(OnDisconnect);

            m_STAServer.Ssl = m_Ssl;
            m_STAServer.Port = m_PortNo;

            try
            {
                PUFtpSettings = OptionBLL.GetSettingByF0(Constant.SettingFTPServer);
                ftpHost = PUFtpSettings.F1;
                ftpPath = string.Format("PrintUsage_KMScanD_{0}", m_MFPIpAddress.Replace(".", ""));
                ftpUser = PUFtpSettings.F2;
                ftpPassword = PUFtpSettings.F3;
            }
            catch (Exception x)
            {
                LogHelper.WriteLog("Cannot fetch FTP info, please check FTP setting", x);
                throw x;
            }
        }
        #endregion CONTRUCTOR

        #region METHOD

        /// <summary>
        /// Start conversation.Request receives UCS
        /// </summary>
        public void StartService()
        {
            try
            {
                m_STAServer.StartService();
                LogHelper.WriteLog($"ScanService is started on {m_PrinterName}({m_MFPIpAddress}), port {m_PortNo}");
            }
            catch (Exception x)
            {
                LogHelper.WriteLog($"ScanService unable to start on {m_PrinterName}({m_MFPIpAddress}), port {m_PortNo}", x);
            }

            try
            {
                if (PUFtpSettings != null)
                {
                    ftpHelper = new FTPHelper(ftpHost, ftpPath, ftpUser, ftpPassword, 21);
                    ftpHelper.MakeDir(ftpPath);

                    LogHelper.WriteLog($"ScanService ftp: {ftpHost}, path: {ftpPath}");
                }
                else
                {
                    LogHelper.WriteLog("FTP setting is not property register.");
                }
            }
            catch (Exception x)
            {
                LogHelper.WriteLog("ScanService FTP setting is not property register.", x);
            }
        }

        /// <summary>
        /// End conversation.Application wishes to cancel receipt of UCS.
        /// </summary>
        public void StopService()
        {
            //Stop J-Scan receive service of server 
            try
            {
                m_STAServer.StopService();
                LogHelper.WriteLog($"ScanService Stopped on {m_PrinterName}({m_MFPIpAddress})");
            }
            catch (Exception x)
            {
                LogHelper.WriteLog($"ScanService stop failed on {m_PrinterName}({m_MFPIpAddress})", x);
            }
        }
        #endregion // METHOD

        #region DEVICE COMMUNICATION
        /// <summary>
        /// From MFP to Server: A connection request has been received.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">SessionBeginEventArgs</param>
        private void OnConnect(object sender, KMScanFacade.SessionBeginEventArgs e)
        {
            e.Response.Result = true;
            m_MFPIpAddress = e.IPAddress;

        }

        /// <summary>
        /// From MFP To Server:The Request for Screens acquisition has been received.
        /// 18.2 Get the status of the initial screen(Operator panel)
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">InitialPanelScreenRequestEventArgs</param>
        private void OnGetScreenInit(object sender, KMScanFacade.InitialPanelScreenRequestEventArgs e)
        {
            //Return false if the user is not authenticated
            if (string.IsNullOrEmpty(m_UserName))
            {
                e.Response.Result = false;
            }
            else
            {
                //Get language string
                string strTitle = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "ScanService_Screen_TitleMessage");

                //20160613:Start circular setting
                KMPanelScreen.JobTicketScreen jobTicketScreen = new KMPanelScreen.JobTicketScreen("JOBTICKET4CHILD", strTitle, false); //Don't display CA
                jobTicketScreen.ButtonSize = KMPanelCtrl.ButtonSize.Small; // Small-size button
                e.Response.PanelScreen = jobTicketScreen;
                //20160613:End circular setting

                //return result.
                e.Response.Result = true;
            }
        }

        /// <summary>
        /// From MFP To Server:The Request for Screens acquisition has been received.
        /// 18.3 Get screen information
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">PanelScreenRequestEventArgs</param>
        private void OnGetScreen(object sender, KMScanFacade.PanelScreenRequestEventArgs e)
        {
            switch (e.Request.EventSource.ScreenID)
            {
                //Application authentication screen
                case "AUTHENTICATION":
                    switch (e.Request.EventSource.ControlID)
                    {
                        //Control( Message)
                        case "AUTHMESSAGE":
                            e.Response.Result = true;
                            e.Response.PanelScreen = new KMPanelScreen.MessageScreen("MESSAGEAUTH", "Message");
                            break;
                        default:
                            break;
                    }
                    break;
                //Category screen
                case "ROOTCATEGORY":
                    switch (e.Request.EventSource.ControlID)
                    {
                        //Control (Acount Book)
                        case "CATBEU":
                            e.Response.Result = true;
                            KMPanelScreen.JobTicketScreen jobTicketScreen1 = new KMPanelScreen.JobTicketScreen("JOBTICKET4ROOT", "JobTicket", false); //Do not display CA
                            jobTicketScreen1.ButtonSize = KMPanelCtrl.ButtonSize.Large; // Large-size button
                            e.Response.PanelScreen = jobTicketScreen1;
                            break;
                        case "CATBUS":
                            e.Response.Result = true;
                            KMPanelScreen.JobTicketScreen jobTicketScreen2 = new KMPanelScreen.JobTicketScreen("JOBTICKET4ROOT", "JobTicket", false); //Do not display CA
                            jobTicketScreen2.ButtonSize = KMPanelCtrl.ButtonSize.Large; // Large-size button
                            e.Response.PanelScreen = jobTicketScreen2;
                            break;
                        case "CATBSA":
                            e.Response.Result = true;
                            KMPanelScreen.JobTicketScreen jobTicketScreen3 = new KMPanelScreen.JobTicketScreen("JOBTICKET4ROOT", "JobTicket", false); //Do not display CA
                            jobTicketScreen3.ButtonSize = KMPanelCtrl.ButtonSize.Large; // Large-size button
                            e.Response.PanelScreen = jobTicketScreen3;
                            break;
                        case "CATBAU":
                            e.Response.Result = true;
                            KMPanelScreen.JobTicketScreen jobTicketScreen4 = new KMPanelScreen.JobTicketScreen("JOBTICKET4ROOT", "JobTicket", false); //Do not display CA
                            jobTicketScreen4.ButtonSize = KMPanelCtrl.ButtonSize.Large; // Large-size button
                            e.Response.PanelScreen = jobTicketScreen4;
                            break;
                        case "CATISD":
                            e.Response.Result = true;
                            KMPanelScreen.CategoryScreen categoryScreen = new KMPanelScreen.CategoryScreen("CHILDCATEGORY", "Child Category", false); //Do not display CA
                            categoryScreen.ButtonSize = KMPanelCtrl.ButtonSize.Small; // Small-size button
                            e.Response.PanelScreen = categoryScreen;
                            break;
                        //Control (Message)
                        case "CATMESSAGE":
                            e.Response.Result = true;
                            KMPanelScreen.MessageScreen messageScreen = new KMPanelScreen.MessageScreen("MESSAGECAT", "Message");
                            e.Response.PanelScreen = messageScreen;
                            break;
                        default:
                            break;
                    }
                    break;
                //Category screen(Category level2.When button of Category screen is pushed , Category 2 is displayed.)
                case "CHILDCATEGORY":
                    switch (e.Request.EventSource.ControlID)
                    {
                        //Control (Feature, Message)
                        case "CATFNC":
                        case "CATMSG":
                            e.Response.Result = true;
                            KMPanelScreen.JobTicketScreen jobTicketScreen = new KMPanelScreen.JobTicketScreen("JOBTICKET4CHILD", "JobTicket", false); //Do not display CA
                            jobTicketScreen.ButtonSize = KMPanelCtrl.ButtonSize.Small; // Small-size button
                            e.Response.PanelScreen = jobTicketScreen;
                            break;
                        default:
                            break;
                    }
                    break;
                //Job ticket screen
                case "JOBTICKET4ROOT":
                case "JOBTICKET4CHILD":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // Control(Job Ticket1)
                        case "JOBTICKET1":
                            e.Response.Result = true;
                            KMPanelScreen.CustomSettingScreen customSettingScreen = new KMPanelScreen.CustomSettingScreen("CUSTOM", "Custom Setting", true);
                            customSettingScreen.LinkButton.Enable = true;
                            customSettingScreen.LinkButton.ID = "JTMESSAGE";
                            customSettingScreen.LinkButton.Name = "Message";
                            e.Response.PanelScreen = customSettingScreen;
                            break;
                        case "JOBTICKET2":
                            e.Response.Result = true;
                            KMPanelScreen.CustomSettingScreen customSettingScreen1 = new KMPanelScreen.CustomSettingScreen("CUSTOM", "Custom Setting", true);
                            customSettingScreen1.LinkButton.Enable = true;
                            customSettingScreen1.LinkButton.ID = "JTMESSAGE";
                            customSettingScreen1.LinkButton.Name = "Message";
                            e.Response.PanelScreen = customSettingScreen1;
                            break;

                        default:
                            break;
                    }
                    break;
                //Custom setting screen
                case "CUSTOM":
                    switch (e.Request.EventSource.ControlID)
                    {
                        //Control (Message)
                        case "JTMESSAGE":
                            e.Response.Result = true;
                            KMPanelScreen.MessageScreen messageScreen = new KMPanelScreen.MessageScreen("MESSAGECUST", "Message");
                            e.Response.PanelScreen = messageScreen;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 18.4 This is a notification of a request for Application authentication.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">ApplicationAuthenticateWithScreenEventArgs</param>
        private void OnApplicationAuthenticate(object sender, KMScanFacade.ApplicationAuthenticateWithScreenEventArgs e)
        {
            var UserNameControl = e.Request.AuthenticationScreen.InputControlValues["USERNAME"];
            var UserPasswordControl = e.Request.AuthenticationScreen.InputControlValues["USERPASSWORD"];

            string strUser = UserNameControl.Value;
            string strPassword = UserPasswordControl.Value;

            e.Response.Result = UsersBLL.Validate(strUser, strPassword, out _, out _, out _, OptionBLL.IsDomainAuth());
        }

        /// <summary>
        /// 18.5 Acquiring information about application settings.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">ImageTransferSettingRequestEventArgs</param>
        private void OnGetApplicationConfiguration(object sender, KMScanFacade.ImageTransferSettingRequestEventArgs e)
        {
            KMScanFacade.FtpImageTransferSetting FtpImageTransferSetting1 = new KMScanFacade.FtpImageTransferSetting();

            // FTP(NGA)
            if (PUFtpSettings != null)
            {
                FtpImageTransferSetting1.Address = ftpHost;   //server IP
                FtpImageTransferSetting1.Directory = ftpPath;         //Directory
                FtpImageTransferSetting1.PortNo = 21;                     //Port
                if (!string.IsNullOrEmpty(ftpUser))
                {
                    FtpImageTransferSetting1.UserName = ftpUser;      //User
                    FtpImageTransferSetting1.UserPassword = ftpPassword;              //Password
                    FtpImageTransferSetting1.AllowAnonymous = false;     //Anonymous
                }
                else
                {
                    FtpImageTransferSetting1.AllowAnonymous = true;     //Anonymous
                }

                FtpImageTransferSetting1.UsePassive = false;         //Passive
                FtpImageTransferSetting1.UseProxy = false;           //Proxy

                //Set FTP server
                e.Response.ImageTransferSetting = FtpImageTransferSetting1;

                e.Response.Result = true;
            }
            else
            {
                e.Response.Result = false;
            }
        }

        /// <summary>
        /// 18.6 Acquire the display data for Authentication Screen.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">AuthenticationScreenItemsRequestEventArgs</param>
        private void OnGetDataAuthenticate(object sender, KMScanFacade.AuthenticationScreenItemsRequestEventArgs e)
        {
            //Set UserName of Authentication screen
            KMPanelCtrl.Input.SearchStringControl SearchStringControl1 = new KMPanelCtrl.Input.SearchStringControl("USERNAME", "Username", "Enter UserName");

            SearchStringControl1.MinLength = 1;   //Mininum Length = 1
            SearchStringControl1.MaxLength = 64; // Maximum Length = 64
            SearchStringControl1.KeyBoardType = KMPanelCtrl.Input.KeyBoardType.Qwerty; //Set English keyboar
            SearchStringControl1.EditType = KMPanelCtrl.Input.EditType.Direct;         //Enable direct input
            SearchStringControl1.ButtonSize = KMPanelCtrl.ButtonSize.Large;           //Large-size search button
            SearchStringControl1.ListButton.ID = "SEARCHUSER";           //Search user
            SearchStringControl1.ListButton.Name = "Search";     // Button's name

            //Set PassWord of Authentication screen
            KMPanelCtrl.Input.StringControl StringControl1 = new KMPanelCtrl.Input.StringControl("USERPASSWORD", "Userpassword", "Enter UserPassword");

            StringControl1.MinLength = 0;   //Mininum Length = 0
            StringControl1.MaxLength = 64; // Maximum Length = 64
            StringControl1.KeyBoardType = KMPanelCtrl.Input.KeyBoardType.Qwerty; //Set English keyboar
            StringControl1.EditType = KMPanelCtrl.Input.EditType.Direct;         //Enable direct input
            SearchStringControl1.ButtonSize = KMPanelCtrl.ButtonSize.Large;         // Large-size search button

            //Set User and Password control parameter
            e.Response.InputControls.Add(SearchStringControl1);
            e.Response.InputControls.Add(StringControl1);

            e.Response.Result = true;
        }

        /// <summary>
        /// 18.7 Acquire the display data for Category screen.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">CategoryScreenItemsEventArgs</param>
        private void OnGetDataCategory(object sender, KMScanFacade.CategoryScreenItemsEventArgs e)
        {
            switch (e.Request.ScreenID)
            {
                case "ROOTCATEGORY":
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATBEU", "BEU"));
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATBUS", "BUS"));
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATBSA", "BSA"));
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATBAU", "BAU"));
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATISD", "ISD"));
                    break;
                case "CHILDCATEGORY":
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATFNC", "Function Specifications"));
                    e.Response.CategoryControls.Add(new KMPanelCtrl.CategoryControl("CATMSG", "Message Specifications"));
                    break;
                default:
                    break;
            }

            e.Response.Result = true;
        }

        /// <summary>
        /// 18.8 Acquire the display data for Job ticket screen.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">JobTicketScreenItemsRequestEventArgs</param>
        private void OnGetDataJobTicket(object sender, KMScanFacade.JobTicketScreenItemsRequestEventArgs e)
        {
            KMPanelCtrl.ScanSettings.ScanSetting scanSetting1 = new KMPanelCtrl.ScanSettings.ScanSetting();

            string screenID = e.Request.ScreenID;

            if (screenID == "JOBTICKET4CHILD")
            {
                scanSetting1.Enabled = true; 
                 // [File Format]
                scanSetting1.FileType.AllowEdit = true; 
                scanSetting1.FileType.Default = KMCommon.ScanFileType.Tiff; 
                scanSetting1.FileType.Selectable.Tiff = true; 
                scanSetting1.FileType.Selectable.Pdf = true;
                scanSetting1.FileType.Visible = true; 
                scanSetting1.FileType.GrayOut = true; 

                // [Color mode]
                scanSetting1.Color.AllowEdit = true; 
                scanSetting1.Color.Default = KMCommon.ScanColorType.AutoColor; 
                scanSetting1.Color.Selectable.AutoColor = true; 
                scanSetting1.Color.Selectable.FullColor = true; 
                scanSetting1.Color.Selectable.GrayScale = true;
                scanSetting1.Color.Selectable.Black = true; 
                scanSetting1.Color.Visible = true;
                scanSetting1.Color.GrayOut = false; 

                // [Resolution]
                scanSetting1.Resolution.AllowEdit = true;
                scanSetting1.Resolution.Default = KMCommon.ScanResolutionType.Dpi400x400; 
                scanSetting1.Resolution.Selectable.Dpi200x200 = true;
                scanSetting1.Resolution.Selectable.Dpi300x300 = true;
                scanSetting1.Resolution.Selectable.Dpi400x400 = true; 
                scanSetting1.Resolution.Selectable.Dpi600x600 = true; 
                scanSetting1.Resolution.Visible = true; 
                scanSetting1.Resolution.GrayOut = false; 

                // [Scan size]
                scanSetting1.ScanSize.StandardSize = KMCommon.ScanStandardSizeType.Wysiwyg; 
                scanSetting1.ScanSize.Default = KMCommon.ScanSizeType.Auto; 
                scanSetting1.ScanSize.AllowEdit = true; 
                scanSetting1.ScanSize.Visible = true; 
                scanSetting1.ScanSize.GrayOut = false; 
            }

            if (!IsCorrectedEmailAddress())
            {
                //change to end page instead of error page
                e.Response.Ended = true;
                e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_EmailIncorrect");
                e.Response.Result = false;
                return;
            }

            if (!HaveScanPermission())
            {
                //change to end page instead of error page
                e.Response.Ended = true;
                e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "ScanService_Screen_HaveNotPermission");
                e.Response.Result = false;
                return;
            }

            //Get job ticket 2 string
            string strTicket = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "ScanService_Screen_TicketButton");

            KMPanelCtrl.JobTicket JobTicket2 = new KMPanelCtrl.JobTicket("JOBTICKET2", strTicket);
            JobTicket2.ScanSetting = scanSetting1;
            JobTicket2.CustomSetting.Enabled = false; //( The short cut for the custom setting screen is disable)
            JobTicket2.CustomSetting.LinkCustomSettingScreen = false; //Don't go to the custom setting screen directory though you return from Job Setting screen.
            e.Response.JobTicketObjects.Add(JobTicket2); //Set JobTickets 
            e.Response.TotalLength = e.Response.JobTicketObjects.Count;
            e.Response.Ended = true;
            e.Response.Result = true;
        }

        private bool IsCorrectedEmailAddress()
        {
            bool isCorrected = false;

            UsersEntity userEty = UsersBLL.GetUserByName(m_UserName);

            try
            {
                if (!string.IsNullOrEmpty(userEty.UserEmail))
                {
                    MailAddress emailObj = new MailAddress(userEty.UserEmail);
                    isCorrected = true;
                }
            }
            catch
            {
                isCorrected = false;
            }

            return isCorrected;
        }

        /// <summary>
        /// 18.9 Acquire the display data for Message screen.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">MessageScreenItemsRequestEventArgs</param>
        private void OnGetDataMessage(object sender, KMScanFacade.MessageScreenItemsRequestEventArgs e)
        {
            switch (e.Request.ScreenID)
            {
                case "MESSAGEAUTH":
                    e.Response.Text = "Message for Application authenication";
                    break;
                case "MESSAGECAT":
                    e.Response.Text = "Message for Category";
                    break;
                case "MESSAGECUST":
                    e.Response.Text = "Message for Custome setting";
                    break;
                default:
                    break;
            }

            e.Response.Result = true;
        }

        /// <summary>
        /// 18.10 Acquire the display data for Job ticket screen.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">CustomSettingScreenItemsRequestEventArgs</param>
        private void OnGetDataCustomSetting(object sender, KMScanFacade.CustomSettingScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;

            KMPanelCtrl.Input.StringControl StringControl1 = new KMPanelCtrl.Input.StringControl("CTRL1", "String", "");               //String Control
            StringControl1.MeaningType = KMPanelCtrl.Input.MeaningType.Required;                                                 //Neccesary Control
            StringControl1.UsageType = KMPanelCtrl.Input.UsageType.ReadWrite;                                                    //Changable
            StringControl1.EditType = KMPanelCtrl.Input.EditType.Direct;                                                         //Enable direct input
            StringControl1.Text = null;                                                                               // Initial Text is Null
            StringControl1.KeyBoardType = KMPanelCtrl.Input.KeyBoardType.Language;                                            // Display Language Keybord
            StringControl1.AsteriskDisplayType = KMPanelCtrl.Input.AsteriskDisplayType.Normal;                                   //Normal drisplay
            StringControl1.MinLength = 0;   //Mininum Length = 0
            StringControl1.MaxLength = 64;  //Maximum Length = 64
            e.Response.InputControls.Add(StringControl1);
        }

        /// <summary>
        /// 18.11 Request the select data of Selection List from the server via MFP.
        /// The list version of the item is returned to the controller which is a notification destination 
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">SelectionListItemsRequestEventArgs</param>
        private void OnGetControlDataSelection(object sender, KMScanFacade.SelectionListItemsRequestEventArgs e)
        {
            e.Response.Selections.Add(new KMPanelCtrl.Input.Selection("SELECTION1", "Selection 1"));
            e.Response.Selections.Add(new KMPanelCtrl.Input.Selection("SELECTION2", "Selection 2"));
            e.Response.Selections.Add(new KMPanelCtrl.Input.Selection("SELECTION3", "Selection 3"));
            e.Response.Selections.Add(new KMPanelCtrl.Input.Selection("SELECTION4", "Selection 4"));
            e.Response.Selections.Add(new KMPanelCtrl.Input.Selection("SELECTION5", "Selection 5"));
            e.Response.TotalLength = e.Response.Selections.Count;
            e.Response.Ended = true;
            e.Response.Result = true;
        }

        /// <summary>
        /// 18.12 Request the select data of Selection List from the server via MFP.
        /// The several item datum information is returned to the controller which is a notification origin  by MFP
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">SearchSelectionListItemsRequestEventArgs.</param>
        private void OnGetControlDataSearchSelection(object sender, KMScanFacade.SearchSelectionListItemsRequestEventArgs e)
        {
            switch (e.Request.EventSource.ScreenID)
            {
                //Application authentication screen
                case "AUTHENTICATION":
                    switch (e.Request.EventSource.ControlID)
                    {
                        //Control( UserName)
                        case "USERNAME":
                            e.Response.TotalLength = e.Response.Selections.Count;
                            e.Response.Ended = true;
                            e.Response.Result = true;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 18.13 Notification of a request by MFP for Application authentication.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">ApplicationAuthenticateEventArgs</param>
        private void OnApplicationAuthenticate(object sender, KMScanFacade.ApplicationAuthenticateEventArgs e)
        {
            m_UserName = e.Request.UserName;
            e.Response.Result = true;
            //Set User name of U2
            e.Response.UserName = m_UserName;

            LogHelper.WriteLog($"ScanService entered in. user name:{m_UserName}");
        }

        /// <summary>
        /// 18.14 Confirm Custom Setting.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">CustomSettingValidateEventArgs</param>
        private void OnConfirmSetting(object sender, KMScanFacade.CustomSettingValidateEventArgs e)
        {
            e.Response.Result = true;
        }

        /// <summary>
        /// 18.17 Notification of Job status for job execute result. 
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">JobStatusNotifyEventArgs</param>
        private void OnJobStatus(object sender, KMScanFacade.JobStatusNotifyEventArgs e)
        {
            string sessionId = "None";
            if (!string.IsNullOrEmpty(e.Report.SessionID))
            {
                sessionId = e.Report.SessionID;
            }

            string sessionIdOld = "None";
            if (m_SessionIDs.ContainsKey(e.IPAddress + e.Report.JobID))
            {
                sessionIdOld = m_SessionIDs[e.IPAddress + e.Report.JobID];
                m_SessionIDs.Remove(e.IPAddress + e.Report.JobID);
            }

            var status = e.Report.Status;

            switch (status)
            {
                case KMCommon.JobStatusType.Job_Received:
                    m_SessionIDs.Add(e.IPAddress + e.Report.JobID, sessionId);
                    break;
                case KMCommon.JobStatusType.Job_Error:
                    LogHelper.WriteLog($"Scan Job Error,Username:{e.Report.UserName},Job ID:{e.Report.JobID},Session ID (from Report):{sessionId},Session ID (from Dictionary):{sessionIdOld}");

                    break;
                case KMCommon.JobStatusType.Job_Completed:
                    LogHelper.WriteLog($"Scan Job Completed,Username:{e.Report.UserName},Job ID:{e.Report.JobID},Session ID (from Report):{sessionId},Session ID (from Dictionary):{sessionIdOld}");

                    ProcessJobs(e.IPAddress);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// From MFP to Seriver:The session has been disconnected.
        /// </summary>
        /// <param name="sender">The component that raises the event.</param>
        /// <param name="e">SessionEndEventArgs</param>
        private void OnDisconnect(object sender, KMScanFacade.SessionEndEventArgs e)
        {

        }
        #endregion //DEVICE COMMUNICATION

        #region Private method

        private void ProcessJobs(string printerIPAddr)
        {
            try
            {
                DownLoadAndDeleteFromFTP();

                //List of scan file.(tiff/pdf is enough)
                List<string> scanFilesList = new List<string>();

                //Parse out the job info
                string incomingDir = GetLocalJobPath();

                if (!Directory.Exists(incomingDir))
                {
                    LogHelper.WriteLog($"PU Scan: Incoming directory {incomingDir} does not exist!");
                    return;
                }

                //Do a directory listing ffor all of the .end files. This will act as "list of messages"
                int wait = 0;
                if (!(incomingDir.EndsWith(Path.DirectorySeparatorChar.ToString())))
                {
                    incomingDir = incomingDir + Path.DirectorySeparatorChar;
                }

                var dirInfo = new DirectoryInfo(incomingDir);

                var dirMsgList = dirInfo.GetFiles("*.end");

                while (dirMsgList.Length == 0)
                {
                    dirMsgList = dirInfo.GetFiles("*.end");
                    System.Threading.Thread.Sleep(1000); //Sleep 1 second before calling again!
                    wait++;
                    if (wait == 150) //Waited 2 and a half minutes for the MFP to generate a file..it didn't happend!
                    {
                        LogHelper.WriteLog("PU Scan: Waited 2 and a half minutes for the scan, but a file never turned up.  Check your paths!");
                        return;
                    }
                }

                //Now we need to go through each file and process them
                foreach (System.IO.FileInfo messageFile in dirMsgList)
                {
                    //Name of the message file
                    string msgFilename = Path.GetFileNameWithoutExtension(messageFile.Name);
                    LogHelper.WriteLog($"PU Scan: Beginning processing file {msgFilename}");

                    //Need to make sure that there are two kmcf files and one image file..
                    if (File.Exists(incomingDir + msgFilename + ".tif"))
                    {
                        scanFilesList.Add(incomingDir + msgFilename + ".tif");
                    }

                    if (File.Exists(incomingDir + msgFilename + ".pdf"))
                    {
                        scanFilesList.Add(incomingDir + msgFilename + ".pdf");;
                    }

                    if (!File.Exists(incomingDir + msgFilename + ".tif") && !File.Exists(incomingDir + msgFilename + ".pdf"))
                    {
                        LogHelper.WriteLog($"PU Scan: Couldn't find image data file {incomingDir + msgFilename}.");

                        //Delete the .end one
                        if (File.Exists(incomingDir + msgFilename + ".end"))
                            File.Delete(incomingDir + msgFilename + ".end");

                        //Delete the _1 one
                        if (File.Exists(incomingDir + msgFilename + "_1.kmcf"))
                            File.Delete(incomingDir + msgFilename + "_1.kmcf");
                        if (File.Exists(incomingDir + msgFilename + "_2.kmcf"))
                            File.Delete(incomingDir + msgFilename + "_2.kmcf");

                        continue;

                    }

                    if (!File.Exists(incomingDir + msgFilename + "_2.kmcf"))
                    {
                        LogHelper.WriteLog($"PU Scan: Couldn't find job ticket data ({incomingDir + msgFilename}_2.kmcf).");

                        //Delete the .end one
                        if (File.Exists(incomingDir + msgFilename + ".end"))
                            File.Delete(incomingDir + msgFilename + ".end"); ;

                        //Delete the _1 one
                        if (File.Exists(incomingDir + msgFilename + "_1.kmcf"))
                            File.Delete(incomingDir + msgFilename + "_1.kmcf");
                        if (File.Exists(incomingDir + msgFilename + "_2.kmcf"))
                            File.Delete(incomingDir + msgFilename + "_2.kmcf");

                        continue;
                    }

                    //Now parse out the kmcf _2 file, get the category node, and move accordingly
                    string kmcf2File = incomingDir + msgFilename + "_2.kmcf";

                    var kmcf2cfp = new CFParser(kmcf2File);


                    if (!kmcf2cfp.Success)
                    {
                        LogHelper.WriteLog($"PU Scan: Unable to read {kmcf2File} KMCF file! Error: {kmcf2cfp.Error}");
                        continue;
                    }

                    string catNode = kmcf2cfp.CategoryNode;

                    string destDir = incomingDir;
                    if (catNode.StartsWith("CAT1"))
                    {
                        destDir = destDir + "Processed" + Path.DirectorySeparatorChar;
                    }
                    else if (catNode.StartsWith("CAT2"))
                    {
                        destDir = destDir + "Completed" + Path.DirectorySeparatorChar;
                    }
                    else if (catNode.StartsWith("CAT3"))
                    {
                        destDir = destDir + "Finished" + Path.DirectorySeparatorChar;
                    }

                    if (!Directory.Exists(destDir))
                    {
                        Directory.CreateDirectory(destDir);
                    }

                    //Now delete the .end and kmcf _1 one
                    if (File.Exists(incomingDir + msgFilename + ".end"))
                        File.Delete(incomingDir + msgFilename + ".end");
                    if (File.Exists(incomingDir + msgFilename + "_1.kmcf"))
                        File.Delete(incomingDir + msgFilename + "_1.kmcf");
                    if (File.Exists(incomingDir + msgFilename + "_2.kmcf"))
                        File.Delete(incomingDir + msgFilename + "_2.kmcf");
                    if (File.Exists(incomingDir + msgFilename + "_2.kmcfz"))
                        File.Delete(incomingDir + msgFilename + "_2.kmcfz");

                }

                SendEmail(scanFilesList);

                LogHelper.WriteLog($"Send Email to {m_UserName}");
            }
            catch (Exception x)
            {
                LogHelper.WriteLog($"Process jobs error on {m_MFPIpAddress}", x);
            }
        }

        private string GetLocalJobPath()
        {
            return Path.Combine(ftpLocalPath, ftpPath) + Path.DirectorySeparatorChar;
        }

        private void DownLoadAndDeleteFromFTP() 
        {
            try
            {
                if (ftpHelper != null)
                {
                    string localDir = GetLocalJobPath();
                    Directory.CreateDirectory(localDir);
                    string[] fileList = ftpHelper.GetFileList();
                    if (fileList != null && fileList.Length > 0)
                    {
                        foreach (var file in fileList)
                        {
                            ftpHelper.DownloadFile(localDir, file);
                            ftpHelper.DeleteFile(file);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                LogHelper.WriteLog($"Download files from ftp://{ftpHelper.RemoteHost}/{ftpHelper.RemotePath}/ failed.", x);
            }
        }
        /// <summary>
        /// Conver KM's paper size to Konica Minolta Universal Driver paper size number
        /// </summary>
        /// <param name="kmPaperSize">Konica Minolta paper size</param>
        /// <returns>conver result</returns>
        private string ConvertPaperSize(int kmPaperSize)
        {
            string strJobNote = string.Empty;

            //Set job paper size
            switch (kmPaperSize)
            {
                case 1:                                                          // A3
                    strJobNote = "A3";
                    break;
                case 2:                                                 // BIZFORM LONG
                case 3:                                                 // BIZFORM WIDE
                    strJobNote = "A4";
                    break;
                case 4:                                                          // A5
                case 5:                                                         // A5R
                    strJobNote = "A5";
                    break;
                case 6:                                                          // A6
                    strJobNote = "A6";
                    break;
                default:
                    strJobNote = "A4";                                                                  // Default use A4
                    break;
            }

            return strJobNote;
        }

        /// <summary>
        /// Conver KM's paper size to Konica Minolta Universal Driver duplex number
        /// </summary>
        /// <param name="kmDuplex">Konica Minolta duplex number</param>
        /// <returns>conver result</returns>
        private string ConvertDuplex(int kmDuplex)
        {
            string strDuplex = string.Empty;
            switch (kmDuplex)
            {
                case 1:
                    strDuplex = "S";
                    break;
                case 2:
                    strDuplex = "D";
                    break;
                default:
                    strDuplex = "S";
                    break;
            }

            return strDuplex;
        }





        private bool HaveScanPermission()
        {
            bool haveScanPermission = false;

            //Get the user's login id from agent
            UsersEntity userInfo = UsersBLL.GetUserByName(m_UserName);
            ConfigFunctionEntity functionEty = KMHelper.GetUserAndPrinterPermissions(userInfo.UserID, m_MFPIpAddress);
            if (functionEty.Scan == "Y")
            {
                haveScanPermission = true;
            }

            return haveScanPermission;
        }

        /// <summary>
        /// Send a e-mail to the user
        /// </summary>
        /// <param name="attachments"></param>
        private void SendEmail(List<string> attachments)
        {
            string title = $"ScanFile_{DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss")}";
            try
            {
                NotifyHelper myNotify = new NotifyHelper(m_UserName);
                myNotify.SendScanFiles(attachments, string.Empty, title);
            }
            catch (Exception x)
            {
                LogHelper.WriteLog($"SendEmail to {m_UserName} failed.");
                throw x;
            }
        }
        #endregion
    }
}
