// Stand-in for KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary and SequenceCommonLibrary (vendor SDK):
// the device setup requests (install/delete applications, authentication, charge, job-log and screen
// settings, device info and description). Each request is recorded by the stand-in device (Mfp) and
// gets a plain success answer; installing an application needs a vendor application licence (SLK),
// which the stand-in device never accepts. GetApplicationListRequest is what VelveTia's KMCommonHelper
// asks the device for its application list with. Only the members the VelveTia KM plug-in uses.
using System.Collections.Generic;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.CollectionClasses;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.Collections;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.Types;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KonicaMinoltaStandIn;

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade
{
    public enum CounterNotifyTimingType { OnlyWhenNearingLimit }
    public enum DisplayBalanceType { Both }
    public enum LimitType { Credit }
    public enum PaperSizeUnitType { LogicalPageCount }
    public enum ScanChargeType { ScanCount }
    public enum PaperSizeType { A3, A4, A5LEF }

    public class ServerAddressInfo
    {
        public string Address;
        public int PortNo;
        public bool Ssl;
        public int TimeOut;
    }

    /// <summary>An application installed on (or to be installed on) the MFP.</summary>
    public class ApplicationInfo
    {
        public string ID;
        public string Name;
        public int No;
        public string MfpNode;
        public FunctionVersion FunctionVersion { get; set; }

        public ApplicationInfo()
        {
            FunctionVersion = new FunctionVersion();
        }
    }

    public class DisplayBalanceInfo
    {
        public bool Enable;
        public DisplayBalanceType DisplayBalanceType;
    }

    public class CreditLimitInfo
    {
        public DisplayBalanceInfo DisplayBalance = new DisplayBalanceInfo();
    }

    public class CounterLimitInfo
    {
        public LimitType LimitType;
        public CreditLimitInfo CreditLimit = new CreditLimitInfo();
    }

    public class CounterNotifyInfo
    {
        public CounterNotifyTimingType NotifyTiming;
    }

    public class AuthenticationApplicationInfo : ApplicationInfo
    {
        public bool EnableNetworkDeviceAuthentication;
        public bool EnableCacheFunction;
        public bool EnableAuthentication;
        public bool EnableFunctionLimit;
        public bool EnableCounterNotify;
        public ServerAddressInfo PrimaryServer = new ServerAddressInfo();
        public ServerAddressInfo SecondaryServer = new ServerAddressInfo();
        public CounterLimitInfo CounterLimit = new CounterLimitInfo();
        public CounterNotifyInfo CounterNotify = new CounterNotifyInfo();
        public AuthenticationScreen AuthenticationScreen;
    }

    public class ScanTypeDApplicationInfo : ApplicationInfo
    {
        public ApplicationAuthenticationType AuthenticationType;
        public ServerAddressInfo PrimaryServer = new ServerAddressInfo();
        public bool EnableJobNotify;
        public ServerAddressInfo JobNotifyServer = new ServerAddressInfo();
    }

    public class PullPrintApplicationInfo : ScanTypeDApplicationInfo
    {
        public bool WithRelayServerAuthentication;
    }

    public class JobManagementApplicationInfo : ApplicationInfo
    {
        public ServerAddressInfo ServerSetting = new ServerAddressInfo();
        public bool NotifyNearFullInfo;
    }

    public class DocumentSize
    {
        public PaperSizeType PaperSize;
    }

    public class SortedDocumentSizeCollection : List<DocumentSize> { }

    public class SpecialAddress
    {
        public int ID;
        public string Address;
    }

    public class ChargeConfigurationSettingInfo
    {
        public string CurrencyCode;
        public PaperSizeUnitType PaperSizeUnit;
        public ScanChargeType ScanChargeType;
        public SortedDocumentSizeCollection DocumentSizes;
        public List<SpecialAddress> ScanSpecialAddresses = new List<SpecialAddress>();
        public List<SpecialAddress> PrintSpecialAddresses = new List<SpecialAddress>();
    }

    public class InputControlResource
    {
        public string ID;
        public string Name;
        public string Message;
        public InputControlType Type;

        public InputControlResource(InputControlType type)
        {
            Type = type;
        }
    }

    public class LinkButtonResource
    {
        public string ID;
        public string Name;
    }

    public class ToggleControlResource
    {
        public string ID;
        public string Name;
        public string Message;
        public string TrueButtonName;
        public string FalseButtonName;
    }

    public class AuthenticationScreenResource
    {
        public PanelLanguage Language;
        public string Title;
        public string ID;
        public string Message;
        public object AnyParameterInputScreens;
        public List<object> InputControls = new List<object>();
        public LinkButtonResource LinkButton;
    }

    public class AuthenticationInfo
    {
        public AuthenticationDeviceInfoCollection AuthenticationDevices = new AuthenticationDeviceInfoCollection();
    }

    public class DeviceInfo
    {
        public AuthenticationInfo Authentication = new AuthenticationInfo();
    }

    public class GetDeviceInfoRequest : DeviceRequest
    {
        public DeviceInfo Send(string ip)
        {
            Deliver(ip);
            return new DeviceInfo();
        }
    }

    /// <summary>Asks the device for the applications installed on it.</summary>
    public class GetApplicationListRequest : DeviceRequest
    {
        public ApplicationInfoCollection Send(string ip)
        {
            Deliver(ip);
            ApplicationInfoCollection apps = new ApplicationInfoCollection();
            apps.AddRange(Mfp.Applications(ip));
            return apps;
        }
    }

    public class SetApplicationRequest : DeviceRequest
    {
        public ApplicationInfo Application;
        public bool AutoNumbering;

        /// <summary>Installs the application; the device checks the vendor licence (SLK) stream first.</summary>
        public int Send(string ip, string adminPassword, Stream slk)
        {
            Deliver(ip);
            // The stand-in device holds no vendor licence check it could pass: it refuses every SLK.
            Refuse("SLK", "The application licence (SLK) was not accepted.");
            return 0;
        }
    }

    public class DeleteApplicationRequest : DeviceRequest
    {
        public int ApplicationNo;

        public string Send(string ip, string adminPassword)
        {
            Deliver(ip);
            if (!Mfp.Uninstall(ip, ApplicationNo))
            {
                Refuse("NotFound", string.Format("No application {0} is installed.", ApplicationNo));
                return string.Empty;
            }
            return ApplicationNo.ToString();
        }
    }

    public class LoginAdminRequest : DeviceRequest
    {
        public bool Send(string ip, string adminPassword)
        {
            Deliver(ip);
            return true;
        }
    }

    public class LogoutAdminRequest : DeviceRequest
    {
        public bool Send(string ip)
        {
            Deliver(ip);
            return true;
        }
    }

    public class ChangeAuthenticationSettingRequest : DeviceRequest
    {
        public bool RelayAuthentication;
        public bool AllowBoxAdmin;
        public bool AllowPublicUser;
        public bool AllowChangePublicUserSetting;
        public bool LoginPublicUserAfterLogout;

        public bool Send(string ip, string adminPassword)
        {
            Deliver(ip);
            return true;
        }
    }

    public class SetChargeConfigurationSettingRequest : DeviceRequest
    {
        public string ApplicationID;
        public int ApplicationNo;
        public ChargeConfigurationSettingInfo ChargeConfigurationSetting;

        public bool Send(string ip, string adminPassword)
        {
            Deliver(ip);
            return true;
        }
    }

    public class JobLogSettingInfo
    {
        public bool Enable;
        public FullSettingOperation FullSettingOperation;
        public bool ObtainCompleteLogInfo;
    }

    public class SetJobLogSettingRequest : DeviceRequest
    {
        public JobLogSettingInfo JobLogSetting = new JobLogSettingInfo();

        public bool Send(string ip, string adminPassword)
        {
            Deliver(ip);
            return true;
        }
    }

    public class SetAuthenticationScreenResourceRequest : DeviceRequest
    {
        public AuthenticationScreenResource ScreenResource;

        public bool Send(string ip, string adminPassword)
        {
            Deliver(ip);
            return true;
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.CollectionClasses
{
    public class ApplicationInfoCollection : List<KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ApplicationInfo> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.Types
{
    public enum FullSettingOperation { Stop, Overwrite }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS
{
    public class DeviceDescriptionSetting
    {
        public string IPAddress;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS
{
    public class OpenApiConfigurationInfo
    {
        public ushort PortNo;
        public bool Ssl;
    }

    public class ConfigurationInfo
    {
        public OpenApiConfigurationInfo OpenApiConfiguration = new OpenApiConfigurationInfo();
    }

    public class DeviceDescription
    {
        public ConfigurationInfo Configuration = new ConfigurationInfo();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.ResultStatusNS
{
    public class ResultStatus
    {
        public string ResultStatusInfo;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.ResultStatusNS;

    /// <summary>Reads the device description (its OpenAPI port and SSL mode).</summary>
    public class DeviceDescriptionManager
    {
        public ResultStatus GetDeviceDescription(DeviceDescriptionSetting setting, ref DeviceDescription description)
        {
            Mfp.Receive(setting.IPAddress, setting);
            description.Configuration.OpenApiConfiguration.PortNo = Mfp.OpenApiPort;
            description.Configuration.OpenApiConfiguration.Ssl = Mfp.OpenApiSsl;
            return new ResultStatus { ResultStatusInfo = "1" };
        }
    }
}
