/*
 * Runs an authentication server for one device, found by its IP address, and answers the callback
 * events that device sends. The constructor looks up the printer record, builds the AuthServer,
 * subscribes the handlers and sets SSL and port; StartService then opens the listener. A login
 * arrives through OnAuthenticate by card, by user name and password, or by a self-registration
 * screen. Each success passes through SetAuthUserInfo or UserNamePasswordLogin, which fill the
 * shared m_AuthUser; later events for function limits, counter tickets and credit read that field.
 * The cardId field carries a card number from an unknown-card swipe to the next self-registration
 * request, where it is bound to the account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;

using VelveTia.Business;
using VelveTia.Entity;
using VelveTia.Contracts;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.ResAuthenticateNS;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.Common.AnyParameterListNS;
using VelveTia.Common;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// One instance serves one device address, and its fields are shared by every event handler.
    /// Whichever login most recently replaced m_AuthUser decides what later function-limitation,
    /// counter-ticket, credit and pull-print requests see.
    /// </summary>
    public class AuthService
    {
        /// <summary>
        /// Created and wired in the constructor and owned by this instance; StartService and
        /// StopService only delegate to it.
        /// </summary>
        AuthServer m_AuthServer = null;
        /// <summary>
        /// Stays null until the first login. OnGetCounterTicket, OnReturnCounterTicket,
        /// OnCreditRequest and OnAuthenticateWithPullPrint read its members directly, so they
        /// expect a successful login to have set it first.
        /// </summary>
        AuthenticateUser m_AuthUser = null;
        /// <summary>
        /// Only stored and returned through AppNo; no handler here reads it.
        /// </summary>
        private int m_AppNo;
        /// <summary>
        /// Field initializers run before the constructor body, so the port is read from the option
        /// store once, when the instance is built. Construction fails if the stored value cannot be
        /// converted to an integer.
        /// </summary>
        private int m_PortNo = Convert.ToInt32(OptionBLL.GetKonicaMinoltaPort(Constant.KonicaMinoltaAuthPort));
        private string m_AppID = KMCommonHelper.AuthServiceID;
        private string m_AppName = KMCommonHelper.AuthServiceName;
        /// <summary>
        /// SSL is fixed on, and the constructor copies this value to the server.
        /// </summary>
        private bool m_Ssl = true;
        /// <summary>
        /// Used for every printer, permission and charge lookup, so all of them follow the address
        /// given to the constructor.
        /// </summary>
        string m_MFPIpAddress;
        string m_PrinterName;
        /// <summary>
        /// Set by a card swipe in OnAuthenticate and cleared when the panel switches to
        /// registration without a user name. The SELFREG branch then binds it to the account that
        /// logs in, or registers a web card when it is empty.
        /// </summary>
        string cardId = null;


        public int AppNo
        {
            set { m_AppNo = value; }
            get { return m_AppNo; }
        }

        public string AppID
        {
            get { return m_AppID; }
        }

        public string AppName
        {
            get { return m_AppName; }
        }

        /// <summary>
        /// The constructor copies this value to the server's Port before any start.
        /// </summary>
        public int ListenPort
        {
            get { return m_PortNo; }
        }

        public bool UseSSL
        {
            get { return m_Ssl; }
        }

        /// <summary>
        /// The printer name is looked up only for log messages, and it becomes an empty string when
        /// no printer record matches the IP. Authentication itself looks the printer up again on
        /// each request.
        /// </summary>
        public AuthService(string mfpIP)
        {
            m_MFPIpAddress = mfpIP;
            PrintersEntity printerEntity = PrintersBLL.GetPrinterByPrinterIP(m_MFPIpAddress);
            m_PrinterName = printerEntity != null ? printerEntity.PrinterName : "";
            // The server is bound to the device address, and its certificate file comes from the
            // helper before any handler is attached.
            m_AuthServer = new AuthServer(m_MFPIpAddress);
            m_AuthServer.CertificateFilePath = KMCommonHelper.GetCertFile();
            // Each device request type is routed to one private handler below, so a renamed or
            // removed handler breaks the wiring here.
            m_AuthServer.DeviceConnectConfirm += new DeviceConnectConfirmEventHandler(OnConfirmConnect);
            m_AuthServer.PanelScreenRequest += new PanelScreenRequestEventHandler(OnGetScreen);
            m_AuthServer.MessageScreenItemsRequest += new MessageScreenItemsRequestEventHandler(OnGetDataMessage);
            m_AuthServer.CustomAuthenticationScreenItemsRequest += new CustomAuthenticationScreenItemsRequestEventHandler(OnGetDataCustom);
            m_AuthServer.UserAuthenticate += new UserAuthenticateEventHandler(OnAuthenticate);
            m_AuthServer.UserAuthenticateWithPullPrint += new UserAuthenticateWithPullPrintEventHandler(OnAuthenticateWithPullPrint);
            m_AuthServer.FunctionLimitationRequest += new FunctionLimitationRequestEventHandler(OnGetFunctionLimitation);
            m_AuthServer.CounterTicketRequest += new CounterTicketRequestEventHandler(OnGetCounterTicket);
            m_AuthServer.CounterTicketReturn += new CounterTicketReturnEventHandler(OnReturnCounterTicket);
            m_AuthServer.CounterNotify += new CounterNotifyEventHandler(OnNotifyCounter);
            m_AuthServer.SpecialUserCounterNotify += new SpecialUserCounterNotifyEventHandler(OnNotifyCounterSpecialUser);
            m_AuthServer.ChargeSettingRequest += new ChargeSettingRequestEventHandler(OnChargeSetting);
            m_AuthServer.CreditRequest += new CreditRequestEventHandler(OnCreditRequest);
            m_AuthServer.ChargeNotify += new ChargeNotifyEventHandler(OnChargeNotify);
            m_AuthServer.CreditReturn += new CreditReturnEventHandler(OnCounterTicketReturn);
            m_AuthServer.UserRegistrationScreenRequest += new UserRegistrationScreenRequestEventHandler(OnUserRegistrationScreen);
            m_AuthServer.UserRegistrationScreenItemsRequest += new UserRegistrationScreenItemsRequestEventHandler(OnUserRegistrationScreenItems);
            // SSL and port are applied last in the constructor, so they are in place before
            // StartService can be called.
            m_AuthServer.Ssl = m_Ssl;
            m_AuthServer.Port = this.ListenPort;
        }

        /// <summary>
        /// Exceptions are logged and swallowed, so a failed start shows only in the log. The caller
        /// gets no signal that the port is not listening.
        /// </summary>
        public void StartService()
        {
            try
            {
                m_AuthServer.StartService();
                LogHelper.WriteLog(string.Format("AuthService is started on {0}({1}), port {2}", m_PrinterName, m_MFPIpAddress, m_PortNo));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("AuthService unable to started on {0}({1}), port {2}", m_PrinterName, m_MFPIpAddress, m_PortNo), ex);
            }
        }

        /// <summary>
        /// As with StartService, a failure to stop is logged and not rethrown.
        /// </summary>
        public void StopService()
        {
            try
            {
                m_AuthServer.StopService();
                LogHelper.WriteLog(string.Format("AuthService stopped on {0}({1})", m_PrinterName, m_MFPIpAddress));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(string.Format("AuthService stop failed on {0}({1})", m_PrinterName, m_MFPIpAddress), ex);
            }
        }

        /// <summary>
        /// Accepts every connecting device without inspecting the request.
        /// </summary>
        private void OnConfirmConnect(object sender, DeviceConnectConfirmEventArgs e)
        {
            e.Response.Result = true;
        }


        /// <summary>
        /// Routes by screen ID first, then by the control that raised the event. An unknown screen
        /// falls to the empty default and leaves the response untouched.
        /// </summary>
        private void OnGetScreen(object sender, PanelScreenRequestEventArgs e)
        {
            switch (e.Request.EventSource.ScreenID)
            {
                case "ENHANCEDAUTH":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // The link control on the enhanced authentication screen opens a
                        // placeholder message screen.
                        case "LINKID":
                            {
                                e.Response.Result = true;
                                MessageScreen m = new MessageScreen("MESSAGE", "dummy message");
                                e.Response.PanelScreen = m;
                            }
                            break;
                        // Builds a custom screen whose link button has the ID "LINK", which is the
                        // control ID the "CUSTOM" case below checks for.
                        case "CUSTOMID":
                            {
                                e.Response.Result = true;
                                CustomSettingScreen screen = new CustomSettingScreen("CUSTOM", "");
                                screen.LinkButton.Enable = true;
                                screen.LinkButton.ID = "LINK";
                                screen.LinkButton.Name = "message";
                                e.Response.PanelScreen = screen;
                            }
                            break;
                        // Any other control on this screen is reported as a failure with a fixed
                        // error text.
                        default:
                            e.Response.Result = false;
                            e.Response.ErrorMessage = "OnGetScreen Error";
                            break;
                    }
                    break;
                // Only the "LINK" button built above leads anywhere from the custom screen; any
                // other control fails.
                case "CUSTOM":
                    string controlID = e.Request.EventSource.ControlID;
                    if (controlID == "LINK")
                    {
                        e.Response.Result = true;
                        MessageScreen m = new MessageScreen("MESSAGE", "dummy message");
                        e.Response.PanelScreen = m;
                    }
                    else
                    {
                        e.Response.Result = false;
                        e.Response.ErrorMessage = "OnGetScreen Error";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Always supplies the same placeholder text for message screens.
        /// </summary>
        private void OnGetDataMessage(object sender, MessageScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;
            e.Response.Text = "(message)";
        }

        /// <summary>
        /// Acknowledges the request without adding any items.
        /// </summary>
        private void OnGetDataCustom(object sender, CustomAuthenticationScreenItemsRequestEventArgs e)
        {
            e.Response.Result = true;
        }

        /// <summary>
        /// Branches are tested in a fixed order: self-registration first, which needs no printer
        /// record, then the printer lookup, then card versus panel login. Paths that neither
        /// succeed nor return early fall to the shared failure block after the branches, and any
        /// exception becomes a failure in the catch.
        /// </summary>
        private void OnAuthenticate(object sender, UserAuthenticateEventArgs e)
        {
            try
            {
                var authenticationScreenId = e.Request.AuthenticationScreen.ScreenID;
                // "SELFREG" is the screen ID created in OnUserRegistrationScreen. The two input
                // keys below are the control IDs added in OnUserRegistrationScreenItems.
                if (authenticationScreenId == "SELFREG")
                {
                    //用户注册
                    string userName = e.Request.AuthenticationScreen.InputControlValues["USERNAMEREG"].Value;
                    string userPassword = e.Request.AuthenticationScreen.InputControlValues["USERPASSWORDREG"].Value;
                    // Only the name is required here. An empty password is passed on to UserLogin,
                    // since the registration password control allows length 0.
                    if (string.IsNullOrEmpty(userName))
                    {
                        //Show self registration screen again
                        e.Response.Result = false;
                        e.Response.Completion = true;
                        e.Response.Reset = true;
                        return;
                    }

                    // Null means validation failed or no local user exists under the name with any
                    // domain prefix removed. UserLogin rethrows errors, and the outer catch turns
                    // them into a failed login.
                    VelveTia.Entity.UsersEntity userEntity = UserLogin(userName, userPassword);
                    if (userEntity != null)
                    {
                        // An empty cardId means the registration screen was reached from the
                        // panel, not from an unknown card, so a web card is registered through the
                        // helper instead. A false result from the helper only skips the success
                        // log; the login still goes on.
                        if (string.IsNullOrEmpty(cardId))
                        {
                            LogHelper.WriteLog(string.Format("Begin register web card.user:{0}", userEntity.UserName));
                            if (KMCommonHelper.CardRegistForWeb(m_MFPIpAddress, userEntity))
                            {
                                LogHelper.WriteLog(string.Format("CardBinding successful, user:{0}", userEntity.UserName));
                            }
                        }
                        else
                        {
                            // The card read in the earlier swipe is written to the user record and
                            // saved before the session starts.
                            userEntity.CardID = cardId;
                            UsersBLL.SaveUser(userEntity);
                            LogHelper.WriteLog(string.Format("Register USB card success.user:{0},cardID:{1}", userEntity.UserName, cardId));
                        }

                        // Must run before ToUserInfo below, because it replaces m_AuthUser with
                        // this user's data.
                        SetAuthUserInfo(userEntity);

                        e.Response.Result = true;
                        e.Response.Completion = true;
                        e.Response.User = m_AuthUser.ToUserInfo();

                        // Converts the response, sets the user ID as the single extra parameter,
                        // and parses the result back into the response.
                        var result = new ResAuthenticate();
                        result = e.Response.ToResAuthenticate();
                        result.AnyParameterList = new AnyParameterList();
                        result.AnyParameterList.Add(m_AuthUser.UserID);
                        e.Response.Parse(result);
                    }
                    else
                    {
                        // Authentication failed.
                        e.Response.Result = false;
                        e.Response.Completion = true;
                        e.Response.Reset = true;
                        e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_SelfRegistInvalidTokenError");
                        LogHelper.WriteLog(string.Format("Card binding error, cannot find user with name {0}", userName));
                    }
                    return;
                }

                // Fetched fresh for each request, so printer setting changes take effect without
                // restarting the service.
                PrintersEntity printerEntity = PrintersBLL.GetPrinterByPrinterIP(m_MFPIpAddress);

                // Without a printer record no card or panel login is tried; the panel is reset
                // with the login-failed message.
                if (printerEntity == null)
                {
                    LogHelper.WriteLog(string.Format("Can not found the printer with ip address {0}", m_MFPIpAddress));
                    e.Response.Result = false;
                    e.Response.Reset = true;
                    e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_LoginFailed");
                    return;
                }

                // Any card type other than None is treated as a card swipe, and its raw bytes are
                // the authentication data.
                if (e.Request.CardType != AuthenticationDeviceCardType.None)
                {
                    // Reads as many bytes as the stream length reports and appends each as two
                    // upper-case hex digits; for example, bytes 0x0A and 0xFF give "0AFF". If the
                    // stream ends early, ReadByte returns -1, which formats as eight F digits.
                    Stream srm = e.Request.AuthenticationData;
                    string str = "";
                    int[] srmlen = new int[e.Request.AuthenticationData.Length];

                    for (int i = 0; i < e.Request.AuthenticationData.Length; i++)
                    {
                        srmlen[i] = srm.ReadByte();
                        str = str + srmlen[i].ToString("X2");
                    }

                    LogHelper.WriteLog(string.Format("KM USB card id hex {0}", str));
                    // The hex string is reformatted for this device and then mapped through
                    // CardBLL. The stored card number, not the raw hex, is what users are matched
                    // on.
                    str = KMCommonHelper.GetFormatedCardID(str, m_MFPIpAddress);
                    LogHelper.WriteLog(string.Format("KM card parser converted card id {0}", str));

                    // Kept in the field so that a following SELFREG request can bind this card to
                    // an account.
                    cardId = VelveTia.Business.CardBLL.GetCard(str);
                    LogHelper.WriteLog(string.Format("Find PU card parser converted card id {0}", cardId));

                    VelveTia.Entity.UsersEntity userEntity = UsersBLL.GetUserByCardId(cardId);
                    // An unknown card is not a failure: Result true with
                    // ChangeUserRegistrationScreen sends the panel to the self-registration
                    // screen.
                    if (userEntity == null)
                    {

                        //New card, change to register Screen
                        LogHelper.WriteLog(string.Format("New card, change to register Screen. CardID:{0}, PinrterName:{1}", cardId, printerEntity.PrinterName));
                        e.Response.ChangeUserRegistrationScreen = true;
                        e.Response.Result = true;
                        e.Response.Reset = true;
                        return;
                    }
                    else
                    {
                        // A user not allowed on this printer only gets a log line here, then
                        // reaches the generic failure after the branches.
                        if (!UsersBLL.CheckUser(userEntity, printerEntity))
                        {
                            LogHelper.WriteLog(string.Format("Card login failed, user {0} is not in printer {1} access user list.", userEntity.UserName, printerEntity.PrinterName));
                        }
                        else
                        {
                            // Jobs are released before the card-login check below. A printer with
                            // card login off therefore still releases this user's held jobs while
                            // refusing the panel login.
                            ReleaseJobs(userEntity, printerEntity);

                            // Compared exactly with "Y", so a lower-case "y" disables card login.
                            // ReleaseJobs, by contrast, upper-cases IsCardAudit before comparing.
                            if (printerEntity.IsCardLogin != "Y")
                            {
                                LogHelper.WriteLog(string.Format("Printer is not set to card login. PrinterName:{0}", printerEntity.PrinterName));
                                e.Response.Completion = true;
                                e.Response.Result = false;
                                e.Response.Reset = true;
                                e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_PrinterNotSupportCardLogin");
                                return;
                            }

                            LogHelper.WriteLog(string.Format("Card Login Success. User:{0}, CardID:{1}, PinrterName:{2}", userEntity.UserName, cardId, printerEntity.PrinterName));

                            SetAuthUserInfo(userEntity);
                            e.Response.Completion = true;
                            e.Response.Result = true;
                            e.Response.User = m_AuthUser.ToUserInfo();

                            var result = new ResAuthenticate();
                            result = e.Response.ToResAuthenticate();
                            result.AnyParameterList = new AnyParameterList();
                            result.AnyParameterList.Add(m_AuthUser.UserID);
                            e.Response.Parse(result);
                            return;
                        }
                    }
                }
                else
                {
                    // Panel login reads the control IDs "USERNAME" and "USERPASSWORD" from the
                    // authentication screen.
                    string userName = e.Request.AuthenticationScreen.InputControlValues["USERNAME"].Value;
                    string userPassword = e.Request.AuthenticationScreen.InputControlValues["USERPASSWORD"].Value;
                    // Missing or unparsable values give false, so jobs are released on panel login
                    // only when the screen sends a true value.
                    bool isPrintAll = GetPrintAll(e.Request.AuthenticationScreen.InputControlValues);
                    if (!string.IsNullOrEmpty(userName))
                    {
                        // Succeeds for a real user or for the built-in account checked in
                        // UserNamePasswordLogin. Either way m_AuthUser is set before the next line
                        // reads it.
                        if (UserNamePasswordLogin(userName, userPassword))
                        {
                            LogHelper.WriteLog(string.Format("OnAuthenticate, panel user name:{0}, PrinterName:{1}", userName, printerEntity.PrinterName));
                            // Looked up again by the stored name. When no record matches, user is
                            // null and no jobs are released, but the login still succeeds.
                            var user = UsersBLL.GetUserByName(m_AuthUser.UserName);

                            if (isPrintAll && user != null)
                            {
                                LogHelper.WriteLog(string.Format("Release all job, user {0} on printer {1}", user.UserName, printerEntity.PrinterName));
                                ReleaseJobs(user, printerEntity);
                            }
                            LogHelper.WriteLog(string.Format("User have been login. UserName:{0}, PinrterName:{1}", m_AuthUser.UserName, printerEntity.PrinterName));

                            e.Response.Result = true;
                            e.Response.Completion = true;
                            // Only this panel path names the authentication server and its type in
                            // the response.
                            e.Response.AuthenticationServer.ServerName = "PrintUsage";
                            e.Response.AuthenticationServer.ServerType = AuthenticationServerType.Server;
                            e.Response.ChangeUserRegistrationScreen = false;
                            e.Response.User = m_AuthUser.ToUserInfo();
                            var result = new ResAuthenticate();
                            result = e.Response.ToResAuthenticate();
                            result.AnyParameterList = new AnyParameterList();
                            result.AnyParameterList.Add(m_AuthUser.UserID);
                            e.Response.Parse(result);
                            return;
                        }
                        else
                        {
                            LogHelper.WriteLog(string.Format("User login failed. UserName:{0}, PrinterName:{1}", userName, printerEntity.PrinterName));
                        }
                    }
                    else
                    {
                        //TO ANOTHER SCREEN
                        cardId = null;
                        // Completion false keeps the session open while the panel switches to
                        // registration. The cleared cardId makes the SELFREG branch take the
                        // web-card path.
                        e.Response.Completion = false;
                        e.Response.ChangeUserRegistrationScreen = true;
                        e.Response.Result = true;
                        return;
                    }
                }

                // Reached by a card user denied on this printer and by a failed panel password.
                // The panel is reset and the session is completed with the login-failed text.
                e.Response.Result = false;
                e.Response.Reset = true;
                e.Response.Completion = true;
                e.Response.ErrorMessage = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_LoginFailed");
            }
            catch (System.Exception ex)
            {
                // Unlike the other failure paths, Completion is not set here. The exception
                // message is appended to the localized failure text shown on the panel.
                LogHelper.WriteLog(string.Format("OnAuthenticate throw exception on {0}", m_MFPIpAddress), ex);
                e.Response.Result = false;
                e.Response.Reset = true;
                e.Response.ErrorMessage = string.Format("{0}: {1}", KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_LoginFailed"), ex.Message);
            }
        }

        /// <summary>
        /// Never returns null. An empty string comes back when the collection is null or empty, the
        /// control is absent, or its value is null.
        /// </summary>
        private string ReadValue(InputControlValueCollection controls, string controlId)
        {
            var controlValue = string.Empty;
            if (controls != null && controls.Count > 0 && controls[controlId] != null)
            {
                controlValue = controls[controlId].Value ?? string.Empty;
            }

            return controlValue;
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case with surrounding white space,
        /// so "True" gives true; an empty or missing value gives false.
        /// </summary>
        public bool GetPrintAll(InputControlValueCollection controls)
        {
            var value = ReadValue(controls, "AuthPrintAll");

            if (!bool.TryParse(value, out var isPrintAll))
            {
                isPrintAll = false;
            }

            return isPrintAll;
        }
        /// <summary>
        /// Accepts only when the custom authentication ID is "ENHANCEDAUTH" and the first
        /// authentication parameter equals the current m_AuthUser's ID, so a login must already
        /// have set that field.
        /// </summary>
        private void OnAuthenticateWithPullPrint(object sender, UserAuthenticateWithPullPrintEventArgs e)
        {
            if ((e.Request.BaseObject.CustomAuthValue.ID).Equals("ENHANCEDAUTH") && (m_AuthUser.UserID).Equals(e.Request.AuthenticationParameters[0].ToString()))
            {
                e.Response.Result = true;
                e.Response.Completion = true;
                e.Response.User = m_AuthUser.ToUserInfo();
            }
            else
            {
                e.Response.Result = false;
                // Any mismatch is refused with a fixed message, and the response stays incomplete.
                e.Response.ErrorMessage = "Unknow user.";
            }
        }

        /// <summary>
        /// User ID "0" is the ID UserNamePasswordLogin gives the built-in account, which has no
        /// limitation of its own. It gets print and print-send allowed, and every other flag keeps
        /// the default of a new FunctionLimitationInfo.
        /// </summary>
        private void OnGetFunctionLimitation(object sender, FunctionLimitationRequestEventArgs e)
        {
            /* Guest login */
            if (e.Request.UserID.Equals("0"))
            {
                FunctionLimitationInfo guestLimitation = new FunctionLimitationInfo();
                //Always allow print
                guestLimitation.AllowPrint = true;
                guestLimitation.AllowPrintSend = true;
                e.Response.FunctionLimitation = guestLimitation;
                e.Response.Result = true;
                return;
            }
            // A non-empty ID is parsed with Convert.ToInt32, so a non-numeric ID throws, and this
            // handler has no catch.
            if (!string.IsNullOrEmpty(e.Request.UserID))
            {
                VelveTia.Entity.UsersEntity userEntity = UsersBLL.GetUserByID(Convert.ToInt32(e.Request.UserID));
                if (userEntity != null)
                {
                    // Reloading replaces m_AuthUser with this user, so later counter and credit
                    // events use the user from this request.
                    SetAuthUserInfo(userEntity);
                    e.Response.FunctionLimitation = m_AuthUser.FunctionLimitation;
                    e.Response.Result = true;
                    return;
                }
                else
                {
                    e.Response.ErrorMessage = "Cannot catch user info and FunctionLimitation.";
                    e.Response.Result = false;
                    return;
                }
            }
            else if (m_AuthUser != null)
            {
                e.Response.FunctionLimitation = m_AuthUser.FunctionLimitation;
                e.Response.Result = true;
                return;
            }
            else
            {
                e.Response.Result = false;
                e.Response.ErrorMessage = "Cannot catch user FunctionLimitation.";
                return;
            }
        }

        /// <summary>
        /// Returns the counter ticket of whichever user m_AuthUser holds at the moment.
        /// </summary>
        private void OnGetCounterTicket(object sender, CounterTicketRequestEventArgs e)
        {
            e.Response.CounterTicket = m_AuthUser.CounterTicket;
            e.Response.Result = true;
        }

        /// <summary>
        /// Subtracts the returned total from the stored remaining value; for example, remaining 100
        /// and a return of 20 leave 80.
        /// </summary>
        private void OnReturnCounterTicket(object sender, CounterTicketReturnEventArgs e)
        {
            e.Response.Result = true;
            m_AuthUser.CounterTicket.Total.Remaining -= e.Request.CounterTicket.Total.Return;
        }

        /// <summary>
        /// Counter notifications are acknowledged and nothing is recorded.
        /// </summary>
        private void OnNotifyCounter(object sender, CounterNotifyEvetArgs e)
        {
            e.Response.Result = true;
        }

        private void OnNotifyCounterSpecialUser(object sender, SpecialUserCounterNotifyEvetArgs e)
        {
            e.Response.Result = true;
        }

        /// <summary>
        /// Rebuilt from the database on every call, so price changes apply to the next
        /// charge-setting request.
        /// </summary>
        public ChargeSettingInfo getChargeSettingInfo()
        {
            return GetChargeSettingInfoFromUnitPrice(m_MFPIpAddress);
        }

        private void OnChargeSetting(object sender, ChargeSettingRequestEventArgs e)
        {
            e.Response.Result = true;
            e.Response.ChargeSetting = getChargeSettingInfo();
            if (e.FunctionVersion.Major < 4 || (e.FunctionVersion.Major == 4 && e.FunctionVersion.Minor < 2))
            {
                e.Response.ChargeSetting.FaxLine3.Enabled = false;
                e.Response.ChargeSetting.FaxLine4.Enabled = false;
            }
        }

        /// <summary>
        /// The credit object comes from SetAuthUserInfo, where balance rules decide whether
        /// charging is enabled and its amount.
        /// </summary>
        private void OnCreditRequest(object sender, CreditRequestEventArgs e)
        {
            e.Response.Result = true;
            e.Response.Credit = m_AuthUser.Credit;
        }

        /// <summary>
        /// Charge notifications are acknowledged only.
        /// </summary>
        private void OnChargeNotify(object sender, ChargeNotifyEventArgs e)
        {
            e.Response.Result = true;
        }

        /// <summary>
        /// Credit returns are acknowledged, and the user's credit is left unchanged.
        /// </summary>
        private void OnCounterTicketReturn(object sender, CreditReturnEventArgs e)
        {
            e.Response.Result = true;
        }

        /// <summary>
        /// The screen ID "SELFREG" is what OnAuthenticate checks to recognise a registration
        /// submit.
        /// </summary>
        private void OnUserRegistrationScreen(object sender, UserRegistrationScreenRequestEventArgs e)
        {
            e.Response.Result = true;
            //Create Self Registration Screen
            var message = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_SelfRegistMessage");
            var title = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_SelfRegistTitle");
            // Title and message are looked up by the panel's language, like the other error texts.
            e.Response.UserRegistrationScreen = new UserRegistrationScreen("SELFREG", message, title);
        }

        /// <summary>
        /// The two control IDs added here must match the keys the SELFREG branch of OnAuthenticate
        /// reads, or its lookups fail.
        /// </summary>
        private void OnUserRegistrationScreenItems(object sender, UserRegistrationScreenItemsRequestEventArgs e)
        {
            //User Name Text BOX
            var userNameLabel = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_ControlUserNameText");
            StringControl userNameReg = new StringControl("USERNAMEREG", userNameLabel, "");
            userNameReg.MeaningType = MeaningType.UserName;
            userNameReg.UsageType = UsageType.InputOrRegistration;
            userNameReg.EditType = EditType.TextAndItemList;
            userNameReg.Text = string.Empty;
            userNameReg.AsteriskDisplayType = AsteriskDisplayType.Hide;
            // Both fields use the numeric keyboard.
            userNameReg.KeyBoardType = KeyBoardType.Number;
            // A user name of 1 to 64 characters is required; the password allows 0 to 64, so it
            // may be left empty.
            userNameReg.MinLength = 1;
            userNameReg.MaxLength = 64;
            e.Response.InputControls.Add(userNameReg);

            //Password Text BOX
            var userPasswordLabel = KMCommonHelper.GetResourceStr(e.Request.Language.ToString(), "AuthService_ControlPasswordText");
            StringControl userPasswordReg = new StringControl("USERPASSWORDREG", userPasswordLabel, "");
            userPasswordReg.MeaningType = MeaningType.Password;
            userPasswordReg.UsageType = UsageType.InputOrRegistration;
            userPasswordReg.Text = string.Empty;
            userPasswordReg.AsteriskDisplayType = AsteriskDisplayType.Show;
            userPasswordReg.KeyBoardType = KeyBoardType.Number;
            userPasswordReg.MinLength = 0;
            userPasswordReg.MaxLength = 64;
            e.Response.InputControls.Add(userPasswordReg);
            e.Response.Result = true;
        }

        /// <summary>
        /// Each permission flag is on only when its field is exactly "Y". A null entity leaves all
        /// six flags false, while color send, box, manual address input and USB reading stay
        /// allowed and the web browser stays blocked.
        /// </summary>
        private FunctionLimitationInfo GetFunctionLimitation(ConfigFunctionEntity puFunctions)
        {
            FunctionLimitationInfo result = new FunctionLimitationInfo();
            ColorLimitationInfo color = new ColorLimitationInfo();

            bool allowPrint = false;
            bool allowColorPrint = false;
            bool allowMonoCopy = false;
            bool allowColorCopy = false;
            bool allowScan = false;
            bool allowFax = false;

            if (puFunctions != null)
            {
                // The mono print flag controls both print and print-send, and the color print flag
                // controls the color print and color print-send limits.
                allowPrint = puFunctions.MonoPrint == "Y";
                allowColorPrint = puFunctions.ColorPrint == "Y";
                allowMonoCopy = puFunctions.MonoCopy == "Y";
                allowColorCopy = puFunctions.ColorCopy == "Y";
                allowScan = puFunctions.Scan == "Y";
                allowFax = puFunctions.Fax == "Y";
            }

            result.AllowPrint = allowPrint;
            result.AllowPrintSend = allowPrint;
            result.AllowColorPrint = allowColorPrint;
            color.AllowPrint = allowColorPrint;
            color.AllowPrintSend = allowColorPrint;

            result.AllowCopy = allowMonoCopy;
            color.AllowCopy = allowColorCopy;

            // One scan flag covers plain scan, scan to USB and color scan.
            result.AllowScan = allowScan;
            result.AllowScanToUsb = allowScan;
            color.AllowScan = allowScan;

            result.AllowFax = allowFax;
            color.AllowFax = allowFax;

            // These limits are fixed for every user and do not depend on the permission record.
            result.AllowColorSend = true;
            result.AllowBox = true;
            result.AllowAddressManualInput = true;
            result.AllowUsbMemoryReading = true;
            result.AllowWebBrowser = false;
            result.ColorLimitation = color;
            return result;
        }

        /// <summary>
        /// Get the charge setting from configuration
        /// </summary>
        /// <param name="printerIp"></param>
        /// <returns></returns>
        private ChargeSettingInfo GetChargeSettingInfoFromUnitPrice(string printerIp)
        {
            /* Get price */
            decimal black_a4_price,
                color_a4_price,
                black_a3_price,
                color_a3_price,
                normalPurchase,
                normal_color_price,
                color_price,
                double_color_price,
                gray_price,
                ocr_price,
                a4_ocr_price,
                normalOCRPurchase,
                black_price,
                fullColor_price,
                a3_price,
                a4_price,
                a3_ocr_price;

            // Prices are read twice, once for A4 and once for A3, then copied into copy, print,
            // scan and fax sections. Only the black and full-color outputs of each read are kept,
            // apart from the fax price.
            bool isHD;
            ChargeSettingInfo chargeSettingInfo = new ChargeSettingInfo();
            // With an empty IP or no printer record, the result is returned as newly built, with
            // no section enabled by this method.
            if (!string.IsNullOrEmpty(printerIp))
            {
                PrintersEntity printerEntity = PrintersBLL.GetPrinterByPrinterIP(printerIp);
                if (printerEntity != null)
                {
                    ServersEntity serverEntity = ServersBLL.GetServerByServerID(printerEntity.ServerID);
                    // The printer's own fee configuration is used when present; otherwise the
                    // configuration of the printer's server is used.
                    ConfigFeeEntity configFeeEntity = ConfigsBLL.GetConfigFeeByConfigID(printerEntity.ConfigID) ??
                            ConfigsBLL.GetConfigFeeByConfigID(serverEntity.ConfigID);

                    string paperType = "A4";
                    ConfigsBLL.GetUnitCost(configFeeEntity, paperType, out normalPurchase, out normal_color_price,
                       out color_price, out double_color_price, out gray_price, out ocr_price, out a4_ocr_price, out normalOCRPurchase,
                       out black_price, out fullColor_price, out a3_price, out a4_price, out a3_ocr_price, out isHD);

                    black_a4_price = black_price;
                    color_a4_price = fullColor_price;
                    paperType = "A3";

                    // The second read overwrites every out value. The ocr_price used for fax below
                    // therefore comes from this A3 call.
                    ConfigsBLL.GetUnitCost(configFeeEntity, paperType, out normalPurchase, out normal_color_price,
                        out color_price, out double_color_price, out gray_price, out ocr_price, out a4_ocr_price, out normalOCRPurchase,
                        out black_price, out fullColor_price, out a3_price, out a4_price, out a3_ocr_price, out isHD);

                    black_a3_price = black_price;
                    color_a3_price = fullColor_price;

                    chargeSettingInfo.Copy.Enabled = true;
                    chargeSettingInfo.Print.Enabled = true;
                    chargeSettingInfo.Scan.Enabled = true;
                    chargeSettingInfo.FaxLine1.Enabled = true;
                    chargeSettingInfo.FaxLine2.Enabled = true;
                    chargeSettingInfo.FaxLine3.Enabled = true;
                    chargeSettingInfo.FaxLine4.Enabled = true;

                    /* A4 */
                    ChargeSettings.DocumentChargeSetting a4ChargeSetting = new ChargeSettings.DocumentChargeSetting(0);
                    // ID 0 marks the A4 entry and ID 1 the A3 entry. The same object is added to
                    // both copy and print, so changing one changes both.
                    a4ChargeSetting = GenerateDocumentChargeSetting(black_a4_price, color_a4_price);
                    a4ChargeSetting.ID = 0;
                    chargeSettingInfo.Copy.Documents.Add(a4ChargeSetting);
                    chargeSettingInfo.Print.Documents.Add(a4ChargeSetting);

                    /* A3 */
                    ChargeSettings.DocumentChargeSetting a3ChargeSetting = new ChargeSettings.DocumentChargeSetting(1);
                    a3ChargeSetting = GenerateDocumentChargeSetting(black_a3_price, color_a3_price);
                    a3ChargeSetting.ID = 1;
                    chargeSettingInfo.Copy.Documents.Add(a3ChargeSetting);
                    chargeSettingInfo.Print.Documents.Add(a3ChargeSetting);

                    /* Other */
                    ChargeSettings.GeneralDocumentChargeSetting otherChargeSetting = new ChargeSettings.GeneralDocumentChargeSetting(0);
                    // Paper sizes other than A4 and A3 are priced at the A3 black and color rates.
                    otherChargeSetting = GenerateGeneralDocumentChargeSetting(black_a3_price, color_a3_price);
                    chargeSettingInfo.Copy.GeneralDocuments.Add(otherChargeSetting);
                    chargeSettingInfo.Print.GeneralDocuments.Add(otherChargeSetting);

                    /* Scan A4 */
                    ChargeSettings.ScanDocumentChargeSetting scanA4ChargeSetting = new ChargeSettings.ScanDocumentChargeSetting();
                    // Scan entries use the same IDs as copy and print, 0 for A4 and 1 for A3.
                    scanA4ChargeSetting = GenerateScanDocumentChargeSetting(black_a4_price, color_a4_price);
                    scanA4ChargeSetting.ID = 0;
                    chargeSettingInfo.Scan.Documents.Add(scanA4ChargeSetting);

                    /* Scan A3 */
                    ChargeSettings.ScanDocumentChargeSetting scanA3ChargeSetting = new ChargeSettings.ScanDocumentChargeSetting();
                    scanA3ChargeSetting = GenerateScanDocumentChargeSetting(black_a3_price, color_a3_price);
                    scanA3ChargeSetting.ID = 1;
                    chargeSettingInfo.Scan.Documents.Add(scanA3ChargeSetting);

                    /* Fax */
                    ChargeSettings.FaxDocumentChargeSetting faxChargeSetting = new ChargeSettings.FaxDocumentChargeSetting();
                    // One fax entry charges the same price at every resolution and is shared by
                    // all four lines. Each line gets zero communication and connect charges.
                    faxChargeSetting.ID = 0;
                    faxChargeSetting.Standard = ocr_price;
                    faxChargeSetting.Fine = ocr_price;
                    faxChargeSetting.SuperFine = ocr_price;
                    faxChargeSetting.UltraFine = ocr_price;
                    chargeSettingInfo.FaxLine1.Documents.Add(faxChargeSetting);
                    chargeSettingInfo.FaxLine1.Communication = 0;
                    chargeSettingInfo.FaxLine1.Connect = 0;
                    chargeSettingInfo.FaxLine2.Documents.Add(faxChargeSetting);
                    chargeSettingInfo.FaxLine2.Communication = 0;
                    chargeSettingInfo.FaxLine2.Connect = 0;
                    chargeSettingInfo.FaxLine3.Documents.Add(faxChargeSetting);
                    chargeSettingInfo.FaxLine3.Communication = 0;
                    chargeSettingInfo.FaxLine3.Connect = 0;
                    chargeSettingInfo.FaxLine4.Documents.Add(faxChargeSetting);
                    chargeSettingInfo.FaxLine4.Communication = 0;
                    chargeSettingInfo.FaxLine4.Connect = 0;
                }
            }

            return chargeSettingInfo;
        }

        /// <summary>
        /// Black and mono-color pages take the black price, while full-color and no-image pages
        /// take the color price, with simplex and duplex equal. For example, black 0.10 and color
        /// 0.50 give 0.10 for black duplex and 0.50 for full-color simplex.
        /// </summary>
        private ChargeSettings.DocumentChargeSetting GenerateDocumentChargeSetting(decimal blackPrice, decimal colorPrice)
        {
            ChargeSettings.DocumentChargeSetting docSetting = new ChargeSettings.DocumentChargeSetting();

            /* Color Setting */
            docSetting.Color.Black.Simplex = blackPrice;
            docSetting.Color.Black.Duplex = blackPrice;
            docSetting.Color.FullColor.Simplex = colorPrice;
            docSetting.Color.FullColor.Duplex = colorPrice;
            docSetting.Color.MonoColor.Simplex = blackPrice;
            docSetting.Color.MonoColor.Duplex = blackPrice;
            docSetting.Color.NoImage.Simplex = colorPrice;
            docSetting.Color.NoImage.Duplex = colorPrice;

            /* Paper Setting */
            docSetting.Papers.Add(PaperType.Normal);

            return docSetting;
        }

        /// <summary>
        /// Same color pricing as GenerateDocumentChargeSetting, but no paper type is added.
        /// </summary>
        private ChargeSettings.GeneralDocumentChargeSetting GenerateGeneralDocumentChargeSetting(decimal blackPrice, decimal colorPrice)
        {
            ChargeSettings.GeneralDocumentChargeSetting docSetting = new ChargeSettings.GeneralDocumentChargeSetting();

            /* Color Setting */
            docSetting.Color.Black.Simplex = blackPrice;
            docSetting.Color.Black.Duplex = blackPrice;
            docSetting.Color.FullColor.Simplex = colorPrice;
            docSetting.Color.FullColor.Duplex = colorPrice;
            docSetting.Color.MonoColor.Simplex = blackPrice;
            docSetting.Color.MonoColor.Duplex = blackPrice;
            docSetting.Color.NoImage.Simplex = colorPrice;
            docSetting.Color.NoImage.Duplex = colorPrice;

            return docSetting;
        }

        /// <summary>
        /// Black and grayscale scans take the black price and full color takes the color price,
        /// equal for network fax, pull and push.
        /// </summary>
        private ChargeSettings.ScanDocumentChargeSetting GenerateScanDocumentChargeSetting(decimal blackPrice, decimal colorPrice)
        {
            ChargeSettings.ScanDocumentChargeSetting scanDocSetting = new ChargeSettings.ScanDocumentChargeSetting();

            /* Color Setting */
            scanDocSetting.ColorType.Black.NetworkFax = blackPrice;
            scanDocSetting.ColorType.Black.Pull = blackPrice;
            scanDocSetting.ColorType.Black.Push = blackPrice;
            scanDocSetting.ColorType.FullColor.NetworkFax = colorPrice;
            scanDocSetting.ColorType.FullColor.Pull = colorPrice;
            scanDocSetting.ColorType.FullColor.Push = colorPrice;
            scanDocSetting.ColorType.GrayScale.NetworkFax = blackPrice;
            scanDocSetting.ColorType.GrayScale.Pull = blackPrice;
            scanDocSetting.ColorType.GrayScale.Push = blackPrice;

            return scanDocSetting;
        }


        /// <summary>
        /// Returns null when validation fails, or the local record found under the name with any
        /// domain prefix removed. Errors are logged and rethrown to the caller.
        /// </summary>
        private VelveTia.Entity.UsersEntity UserLogin(string username, string password)
        {
            var isDomainAuth = OptionBLL.IsDomainAuth();
            var isAdLogin = false;
            VelveTia.Entity.UsersEntity userEntity = null;

            try
            {
                var isAuth = UsersBLL.Validate(username, password, out isAdLogin, out bool isRegist, out var rightsInfo, isDomainAuth);
                // Without domain authentication, a name containing a backslash is refused even if
                // Validate accepted it.
                if (!isDomainAuth && username.IndexOf('\\') >= 0)
                {
                    isAuth = false;
                }

                if (!isAuth)
                {
                    LogHelper.WriteLog(string.Format("User validate failed, cannot login. UserName:{0}", username));
                    return userEntity;
                }

                var temp = username;
                var index = temp.IndexOf('\\');
                temp = index > 0 ? temp.Substring(index + 1) : temp.TrimStart('\\');
                userEntity = UsersBLL.GetUserByName(temp);
                return userEntity;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("UserLogin error.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// A fixed built-in user name with the printer's admin password is checked first. It gets
        /// user ID "0" and only a name, with no limits or credit, which is why
        /// OnGetFunctionLimitation handles ID "0" separately.
        /// </summary>
        private bool UserNamePasswordLogin(string username, string password)
        {
            try
            {
                if (username.Equals("PUPublic1010") && password.Equals(PrintersBLL.GetKMAdminPasswordByPrinterIP(m_MFPIpAddress)))
                {
                    m_AuthUser = new AuthenticateUser();
                    m_AuthUser.UserID = "0";
                    m_AuthUser.UserName = "PUPublic1010";
                    return true;
                }

                // Every other name goes through UserLogin, and success rebuilds m_AuthUser from
                // the user record.
                VelveTia.Entity.UsersEntity userEntity = UserLogin(username, password);
                if (userEntity != null)
                {
                    SetAuthUserInfo(userEntity);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces m_AuthUser with a new object for this user, so earlier session data is dropped.
        /// It returns "success" or "email error", and no caller here reads that value.
        /// </summary>
        private string SetAuthUserInfo(VelveTia.Entity.UsersEntity user)
        {
            var result = "success";
            m_AuthUser = new AuthenticateUser();

            m_AuthUser.UserID = user.UserID.ToString();
            m_AuthUser.UserName = user.UserName;
            m_AuthUser.UserPassword = user.UserPassword;
            m_AuthUser.TrackID = user.UserID.ToString();
            m_AuthUser.TrackName = user.UserName;

            try
            {
                // An address without "@" is skipped. One that MailAddress rejects is caught, which
                // leaves the email unset and sets the result to "email error".
                if (!string.IsNullOrEmpty(user.UserEmail) && user.UserEmail.Contains("@"))
                {
                    m_AuthUser.EmailAddress = new MailAddress(user.UserEmail);
                }
            }
            catch
            {
                result = "email error";
            }

            m_AuthUser.ScanToHomeDirectory = null;
            m_AuthUser.HelloMessage = string.Format("Hello {0}", user.UserFullName);

            // Limits come from the permissions for this user on this device, then are tightened by
            // the balance check below.
            var userPermission = KMHelper.GetUserAndPrinterPermissions(user.UserID, m_MFPIpAddress);
            m_AuthUser.FunctionLimitation = GetFunctionLimitation(userPermission);

            bool isInfinity = false;
            // An infinite balance enables charging with a fixed 10000 remaining and rental. A
            // balance of 0 or less turns off print, color print, copy and charging. A positive
            // balance such as 25.5 sets both remaining and rental to 25.5.
            decimal balance = UsersBLL.GetBalance(user.UserID, out isInfinity);
            if (isInfinity)
            {
                m_AuthUser.Credit.Charge.Enabled = true;
                m_AuthUser.Credit.Charge.Remaining = 10000;
                m_AuthUser.Credit.Charge.Rental = 10000;
            }
            else
            {
                if (balance <= 0)
                {
                    m_AuthUser.FunctionLimitation.AllowPrint = false;
                    m_AuthUser.FunctionLimitation.AllowColorPrint = false;
                    m_AuthUser.FunctionLimitation.AllowCopy = false;
                    m_AuthUser.Credit.Charge.Enabled = false;
                }
                else
                {
                    m_AuthUser.Credit.Charge.Enabled = true;
                    m_AuthUser.Credit.Charge.Remaining = balance;
                    m_AuthUser.Credit.Charge.Rental = balance;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets m_AuthUser from the user found by PIN and returns true. It logs and returns false
        /// when none matches, and rethrows any error.
        /// </summary>
        protected bool PINToLogin(String pINCode)
        {
            try
            {
                VelveTia.Entity.UsersEntity userEntity = UsersBLL.GetUserByPIN(pINCode);
                if (userEntity != null)
                {
                    SetAuthUserInfo(userEntity);
                    return true;
                }
                LogHelper.WriteLog("User validate failed, cannot login by PIN code.");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Nothing is released unless IsCardAudit is "Y" in any letter case. Card-audit jobs are
        /// released first, then follow-me jobs when IsFollowMe is exactly "Y". Each block catches
        /// and logs its own errors, so a failed audit release does not stop the follow-me release.
        /// </summary>
        private void ReleaseJobs(VelveTia.Entity.UsersEntity user, VelveTia.Entity.PrintersEntity printer)
        {
            if (printer.IsCardAudit.ToUpper() != "Y")
            {
                LogHelper.WriteLog("ReleaseCardAuditAndFollowMeJobs printer:" + printer.PrinterName + "," + printer.PrinterIP + ", IsCardAudit is" + printer.IsCardAudit + " , can not card release.");
                return;
            }
            try
            {
                PrintQueueBLL.ReleaseCardAuditJob(user, printer);
                // Jobs are also released for each user the agent lookup returns for this user's
                // ID, in the order returned.
                List<UsersEntity> usersWithAgents = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                LogHelper.WriteLog(string.Format("DoJob ReleaseCardAuditJob for agents begin. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                foreach (UsersEntity tempUser in usersWithAgents)
                {
                    LogHelper.WriteLog(string.Format("DoJob ReleaseCardAuditJob for agents. user {0}, printer{1}", tempUser.UserName, printer.PrinterIP));
                    PrintQueueBLL.ReleaseCardAuditJob(tempUser, printer);
                }
                LogHelper.WriteLog(string.Format("DoJob ReleaseCardAuditJob for agents end. user {0}, printer{1}", user.UserName, printer.PrinterIP));
            }
            catch (System.Exception er)
            {
                LogHelper.WriteLog("Card Release Execute Error!", er);
            }
            {
                // The follow-me block repeats the audit pattern: the user's own jobs first, then
                // the same agent lookup and the same loop.
                if (printer.IsFollowMe == "Y")
                {
                    try
                    {
                        PrintQueueBLL.ReleaseCardFollowMeJob(user, printer);
                        List<UsersEntity> usersWithAgents = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                        LogHelper.WriteLog(string.Format("DoJob ReleaseCardFollowMeJob for agents begin. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                        foreach (UsersEntity tempUser in usersWithAgents)
                        {
                            LogHelper.WriteLog(string.Format("DoJob ReleaseCardFollowMeJob for agents. user {0}, printer{1}", tempUser.UserName, printer.PrinterIP));
                            PrintQueueBLL.ReleaseCardFollowMeJob(tempUser, printer);
                        }
                        LogHelper.WriteLog(string.Format("DoJob ReleaseCardFollowMeJob for agents end. user {0}, printer{1}", user.UserName, printer.PrinterIP));
                    }
                    catch (System.Exception er)
                    {
                        LogHelper.WriteLog("tcp Follow Me Execute Error!", er);
                    }
                }
            }
        }
    }
}
