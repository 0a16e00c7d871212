// Stand-in for KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary (vendor SDK): the relay-authentication
// server the MFP calls (its events are raised by its public Raise* methods, which is how a test or the
// example plays the panel), the authenticated-user data, charge settings and the network login request.
// Only the members the VelveTia KM plug-in uses.
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.DeviceInfos;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.Common.AnyParameterListNS;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.ResAuthenticateNS;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade
{
    public enum PaperType { Normal }
    public enum AuthenticationDeviceCardType { None, IcCard }
    public enum AuthenticationServerType { Server }

    public class ColorLimitationInfo
    {
        public bool AllowPrint;
        public bool AllowPrintSend;
        public bool AllowCopy;
        public bool AllowScan;
        public bool AllowFax;
    }

    public class FunctionLimitationInfo
    {
        public bool AllowPrint;
        public bool AllowPrintSend;
        public bool AllowColorPrint;
        public bool AllowCopy;
        public bool AllowScan;
        public bool AllowScanToUsb;
        public bool AllowFax;
        public bool AllowColorSend;
        public bool AllowBox;
        public bool AllowAddressManualInput;
        public bool AllowUsbMemoryReading;
        public bool AllowWebBrowser;
        public ColorLimitationInfo ColorLimitation = new ColorLimitationInfo();
    }

    public class ChargeInfo
    {
        public bool Enabled;
        public decimal Remaining;
        public decimal Rental;
    }

    public class CreditInfo
    {
        public ChargeInfo Charge = new ChargeInfo();
    }

    public class CounterTicketCount
    {
        public int Remaining;
        public int Return;
    }

    public class CounterTicketInfo
    {
        public CounterTicketCount Total = new CounterTicketCount();
    }

    /// <summary>The user as the device is told of him.</summary>
    public class UserInfo
    {
        public string UserID;
        public string UserName;
        public string TrackID;
        public string TrackName;
        public MailAddress EmailAddress;
        public string HelloMessage;
        public FunctionLimitationInfo FunctionLimitation;
        public CreditInfo Credit;
    }

    public class AuthenticateUser
    {
        public string UserID;
        public string UserName;
        public string UserPassword;
        public string TrackID;
        public string TrackName;
        public string HelloMessage;
        public MailAddress EmailAddress;
        public string ScanToHomeDirectory;
        public FunctionLimitationInfo FunctionLimitation { get; set; }
        public CreditInfo Credit = new CreditInfo();
        public CounterTicketInfo CounterTicket = new CounterTicketInfo();

        public UserInfo ToUserInfo()
        {
            return new UserInfo
            {
                UserID = UserID,
                UserName = UserName,
                TrackID = TrackID,
                TrackName = TrackName,
                EmailAddress = EmailAddress,
                HelloMessage = HelloMessage,
                FunctionLimitation = FunctionLimitation,
                Credit = Credit
            };
        }
    }

    public class ChargeSettings
    {
        public class SidePrice
        {
            public decimal Simplex;
            public decimal Duplex;
        }

        public class ColorPrices
        {
            public SidePrice Black = new SidePrice();
            public SidePrice FullColor = new SidePrice();
            public SidePrice MonoColor = new SidePrice();
            public SidePrice NoImage = new SidePrice();
        }

        public class ScanPrice
        {
            public decimal NetworkFax;
            public decimal Pull;
            public decimal Push;
        }

        public class ScanColorPrices
        {
            public ScanPrice Black = new ScanPrice();
            public ScanPrice FullColor = new ScanPrice();
            public ScanPrice GrayScale = new ScanPrice();
        }

        public class GeneralDocumentChargeSetting
        {
            public int ID;
            public ColorPrices Color = new ColorPrices();

            public GeneralDocumentChargeSetting() { }

            public GeneralDocumentChargeSetting(int id)
            {
                ID = id;
            }
        }

        public class DocumentChargeSetting : GeneralDocumentChargeSetting
        {
            public List<PaperType> Papers = new List<PaperType>();

            public DocumentChargeSetting() { }

            public DocumentChargeSetting(int id) : base(id) { }
        }

        public class ScanDocumentChargeSetting
        {
            public int ID;
            public ScanColorPrices ColorType = new ScanColorPrices();
        }

        public class FaxDocumentChargeSetting
        {
            public int ID;
            public decimal Standard;
            public decimal Fine;
            public decimal SuperFine;
            public decimal UltraFine;
        }
    }

    public class DocumentCharge
    {
        public bool Enabled;
        public List<ChargeSettings.DocumentChargeSetting> Documents = new List<ChargeSettings.DocumentChargeSetting>();
        public List<ChargeSettings.GeneralDocumentChargeSetting> GeneralDocuments = new List<ChargeSettings.GeneralDocumentChargeSetting>();
    }

    public class ScanCharge
    {
        public bool Enabled;
        public List<ChargeSettings.ScanDocumentChargeSetting> Documents = new List<ChargeSettings.ScanDocumentChargeSetting>();
    }

    public class FaxCharge
    {
        public bool Enabled;
        public decimal Communication;
        public decimal Connect;
        public List<ChargeSettings.FaxDocumentChargeSetting> Documents = new List<ChargeSettings.FaxDocumentChargeSetting>();
    }

    public class ChargeSettingInfo
    {
        public DocumentCharge Copy = new DocumentCharge();
        public DocumentCharge Print = new DocumentCharge();
        public ScanCharge Scan = new ScanCharge();
        public FaxCharge FaxLine1 = new FaxCharge();
        public FaxCharge FaxLine2 = new FaxCharge();
        public FaxCharge FaxLine3 = new FaxCharge();
        public FaxCharge FaxLine4 = new FaxCharge();
    }

    public class CustomAuthValueInfo
    {
        public string ID;
    }

    public class BaseObjectInfo
    {
        public CustomAuthValueInfo CustomAuthValue = new CustomAuthValueInfo();
    }

    public class AuthenticationServerInfo
    {
        public string ServerName;
        public AuthenticationServerType ServerType;
    }

    /// <summary>What the device sends with an authentication-server event.</summary>
    public class AuthRequest
    {
        public PanelLanguage Language;
        public string UserID;
        public AuthenticationScreenValues AuthenticationScreen = new AuthenticationScreenValues();
        public AuthenticationDeviceCardType CardType;
        public Stream AuthenticationData = new MemoryStream();
        public BaseObjectInfo BaseObject = new BaseObjectInfo();
        public List<object> AuthenticationParameters = new List<object>();
        public CounterTicketInfo CounterTicket = new CounterTicketInfo();
    }

    /// <summary>What the authentication server answers.</summary>
    public class AuthResponse
    {
        public bool Result;
        public bool Completion;
        public bool Reset;
        public bool ChangeUserRegistrationScreen;
        public string ErrorMessage;
        public UserInfo User;
        public AuthenticationServerInfo AuthenticationServer = new AuthenticationServerInfo();
        public AnyParameterList AnyParameterList;
        public FunctionLimitationInfo FunctionLimitation;
        public CounterTicketInfo CounterTicket;
        public ChargeSettingInfo ChargeSetting;
        public CreditInfo Credit;
        public UserRegistrationScreen UserRegistrationScreen;
        public List<InputControl> InputControls = new List<InputControl>();

        public ResAuthenticate ToResAuthenticate()
        {
            return new ResAuthenticate { Result = Result, Completion = Completion, User = User, AnyParameterList = AnyParameterList };
        }

        public void Parse(ResAuthenticate res)
        {
            Result = res.Result;
            Completion = res.Completion;
            User = res.User;
            AnyParameterList = res.AnyParameterList;
        }
    }

    public class AuthEventArgs : DeviceEventArgs<AuthRequest, AuthResponse> { }

    public delegate void DeviceConnectConfirmEventHandler(object sender, DeviceConnectConfirmEventArgs e);
    public class DeviceConnectConfirmEventArgs : AuthEventArgs { }
    public delegate void CustomAuthenticationScreenItemsRequestEventHandler(object sender, CustomAuthenticationScreenItemsRequestEventArgs e);
    public class CustomAuthenticationScreenItemsRequestEventArgs : AuthEventArgs { }
    public delegate void UserAuthenticateEventHandler(object sender, UserAuthenticateEventArgs e);
    public class UserAuthenticateEventArgs : AuthEventArgs { }
    public delegate void UserAuthenticateWithPullPrintEventHandler(object sender, UserAuthenticateWithPullPrintEventArgs e);
    public class UserAuthenticateWithPullPrintEventArgs : AuthEventArgs { }
    public delegate void FunctionLimitationRequestEventHandler(object sender, FunctionLimitationRequestEventArgs e);
    public class FunctionLimitationRequestEventArgs : AuthEventArgs { }
    public delegate void CounterTicketRequestEventHandler(object sender, CounterTicketRequestEventArgs e);
    public class CounterTicketRequestEventArgs : AuthEventArgs { }
    public delegate void CounterTicketReturnEventHandler(object sender, CounterTicketReturnEventArgs e);
    public class CounterTicketReturnEventArgs : AuthEventArgs { }
    public delegate void CounterNotifyEventHandler(object sender, CounterNotifyEvetArgs e);
    public class CounterNotifyEvetArgs : AuthEventArgs { }
    public delegate void SpecialUserCounterNotifyEventHandler(object sender, SpecialUserCounterNotifyEvetArgs e);
    public class SpecialUserCounterNotifyEvetArgs : AuthEventArgs { }
    public delegate void ChargeSettingRequestEventHandler(object sender, ChargeSettingRequestEventArgs e);
    public class ChargeSettingRequestEventArgs : AuthEventArgs
    {
        public FunctionVersion FunctionVersion = new FunctionVersion();
    }
    public delegate void CreditRequestEventHandler(object sender, CreditRequestEventArgs e);
    public class CreditRequestEventArgs : AuthEventArgs { }
    public delegate void ChargeNotifyEventHandler(object sender, ChargeNotifyEventArgs e);
    public class ChargeNotifyEventArgs : AuthEventArgs { }
    public delegate void CreditReturnEventHandler(object sender, CreditReturnEventArgs e);
    public class CreditReturnEventArgs : AuthEventArgs { }
    public delegate void UserRegistrationScreenRequestEventHandler(object sender, UserRegistrationScreenRequestEventArgs e);
    public class UserRegistrationScreenRequestEventArgs : AuthEventArgs { }
    public delegate void UserRegistrationScreenItemsRequestEventHandler(object sender, UserRegistrationScreenItemsRequestEventArgs e);
    public class UserRegistrationScreenItemsRequestEventArgs : AuthEventArgs { }

    /// <summary>The relay-authentication server for one MFP.</summary>
    public class AuthServer : DeviceServer
    {
        public string DeviceAddress;
        public string CertificateFilePath;

        public AuthServer(string mfpIp)
        {
            DeviceAddress = mfpIp;
        }

        public event DeviceConnectConfirmEventHandler DeviceConnectConfirm;
        public event PanelScreenRequestEventHandler PanelScreenRequest;
        public event MessageScreenItemsRequestEventHandler MessageScreenItemsRequest;
        public event CustomAuthenticationScreenItemsRequestEventHandler CustomAuthenticationScreenItemsRequest;
        public event UserAuthenticateEventHandler UserAuthenticate;
        public event UserAuthenticateWithPullPrintEventHandler UserAuthenticateWithPullPrint;
        public event FunctionLimitationRequestEventHandler FunctionLimitationRequest;
        public event CounterTicketRequestEventHandler CounterTicketRequest;
        public event CounterTicketReturnEventHandler CounterTicketReturn;
        public event CounterNotifyEventHandler CounterNotify;
        public event SpecialUserCounterNotifyEventHandler SpecialUserCounterNotify;
        public event ChargeSettingRequestEventHandler ChargeSettingRequest;
        public event CreditRequestEventHandler CreditRequest;
        public event ChargeNotifyEventHandler ChargeNotify;
        public event CreditReturnEventHandler CreditReturn;
        public event UserRegistrationScreenRequestEventHandler UserRegistrationScreenRequest;
        public event UserRegistrationScreenItemsRequestEventHandler UserRegistrationScreenItemsRequest;

        // The device's calls, one per event.
        public void RaiseDeviceConnectConfirm(DeviceConnectConfirmEventArgs e) { EnsureListening(); DeviceConnectConfirm?.Invoke(this, e); }
        public void RaisePanelScreenRequest(PanelScreenRequestEventArgs e) { EnsureListening(); PanelScreenRequest?.Invoke(this, e); }
        public void RaiseMessageScreenItemsRequest(MessageScreenItemsRequestEventArgs e) { EnsureListening(); MessageScreenItemsRequest?.Invoke(this, e); }
        public void RaiseCustomAuthenticationScreenItemsRequest(CustomAuthenticationScreenItemsRequestEventArgs e) { EnsureListening(); CustomAuthenticationScreenItemsRequest?.Invoke(this, e); }
        public void RaiseUserAuthenticate(UserAuthenticateEventArgs e) { EnsureListening(); UserAuthenticate?.Invoke(this, e); }
        public void RaiseUserAuthenticateWithPullPrint(UserAuthenticateWithPullPrintEventArgs e) { EnsureListening(); UserAuthenticateWithPullPrint?.Invoke(this, e); }
        public void RaiseFunctionLimitationRequest(FunctionLimitationRequestEventArgs e) { EnsureListening(); FunctionLimitationRequest?.Invoke(this, e); }
        public void RaiseCounterTicketRequest(CounterTicketRequestEventArgs e) { EnsureListening(); CounterTicketRequest?.Invoke(this, e); }
        public void RaiseCounterTicketReturn(CounterTicketReturnEventArgs e) { EnsureListening(); CounterTicketReturn?.Invoke(this, e); }
        public void RaiseCounterNotify(CounterNotifyEvetArgs e) { EnsureListening(); CounterNotify?.Invoke(this, e); }
        public void RaiseSpecialUserCounterNotify(SpecialUserCounterNotifyEvetArgs e) { EnsureListening(); SpecialUserCounterNotify?.Invoke(this, e); }
        public void RaiseChargeSettingRequest(ChargeSettingRequestEventArgs e) { EnsureListening(); ChargeSettingRequest?.Invoke(this, e); }
        public void RaiseCreditRequest(CreditRequestEventArgs e) { EnsureListening(); CreditRequest?.Invoke(this, e); }
        public void RaiseChargeNotify(ChargeNotifyEventArgs e) { EnsureListening(); ChargeNotify?.Invoke(this, e); }
        public void RaiseCreditReturn(CreditReturnEventArgs e) { EnsureListening(); CreditReturn?.Invoke(this, e); }
        public void RaiseUserRegistrationScreenRequest(UserRegistrationScreenRequestEventArgs e) { EnsureListening(); UserRegistrationScreenRequest?.Invoke(this, e); }
        public void RaiseUserRegistrationScreenItemsRequest(UserRegistrationScreenItemsRequestEventArgs e) { EnsureListening(); UserRegistrationScreenItemsRequest?.Invoke(this, e); }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.ResAuthenticateNS
{
    public class ResAuthenticate
    {
        public bool Result;
        public bool Completion;
        public KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.UserInfo User;
        public AnyParameterList AnyParameterList { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.IF.Common.AnyParameterListNS
{
    public class AnyParameterList : List<string> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.Collections
{
    public class AuthenticationDeviceInfoCollection : List<AuthenticationDeviceInfo> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests
{
    using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade;

    /// <summary>Logs a user in on the MFP panel from outside (card reader) or opens its registration screen.</summary>
    public class AuthenticateUserWithNetworkDeviceRequest : DeviceRequest
    {
        public int ApplicationNo;
        public string ApplicationID;
        public UserInfo User = new UserInfo();
        public bool Completion;
        public bool ChangeBiometricRegistrationScreen;
        public bool EnableAuthenticationParameters;
        public AuthenticationDeviceInfo AuthenticationDevice;

        public AuthenticateUserWithNetworkDeviceRequest(int appNo, string appId)
        {
            ApplicationNo = appNo;
            ApplicationID = appId;
        }

        public bool Send(string ip)
        {
            Deliver(ip);
            return true;
        }
    }
}
