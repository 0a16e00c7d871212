// Stand-in for KONICAMINOLTA.OpenAPISDK.CommonLibrary (vendor SDK): the process-wide SDK settings,
// the shared enums, function versions, the request and event-args bases, and the panel events that
// the authentication and pull-print servers share. Only the members the VelveTia KM plug-in uses.
using System;
using System.Collections.Generic;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using KonicaMinoltaStandIn;

namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public static class SDKServicePointManager
    {
        public static readonly LogSetting Log = new LogSetting();
        public static readonly ClientSetting Client = new ClientSetting();
        public static readonly OpenAPIVersionSetting OpenAPIVersion = new OpenAPIVersionSetting();
    }

    public class LogSetting
    {
        public SDKLogLevel LogLevel;
        public int MaxFileSize;
        public string OutputDirectory;
    }

    public class ClientSetting
    {
        public bool UseDeviceDescription;
        public int Port;
        public bool Ssl;
        public int RequestTimeout;
    }

    public class OpenAPIVersionSetting
    {
        public int Major;
        public int Minor;
    }

    public enum SDKLogLevel { None, All }
    public enum ApplicationAuthenticationType { None, AuthenticationRequired }
    public enum ScanFileType { Tiff, Pdf }
    public enum ScanColorType { AutoColor, FullColor, GrayScale, Black }
    public enum ScanResolutionType { Dpi200x200, Dpi300x300, Dpi400x400, Dpi600x600 }
    public enum ScanStandardSizeType { Wysiwyg }
    public enum ScanSizeType { Auto }
    public enum JobStatusType { Job_Received, Job_Error, Job_Completed, Completed, Canceled }
    public enum ApplicationType { Setup, Authentication, AuthenticationConcealment, ExternalServices, ScanTypeD, PullPrint }
    public enum PanelLanguage { English, ChineseSimplified }

    public class FunctionVersion
    {
        public ApplicationType ApplicationType { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public string Special { get; set; }
    }

    public class ClientProtocolInfo
    {
        public FunctionVersion FunctionVersion = new FunctionVersion();
    }

    public class NackErrorInfo
    {
        public string ErrorCode = "";
        public string Description = "";
    }

    /// <summary>Base of the requests sent to a device: the device records each one it receives.</summary>
    public abstract class DeviceRequest
    {
        public ClientProtocolInfo ClientProtocol = new ClientProtocolInfo();
        public NackErrorInfo NackError = new NackErrorInfo();
        public bool HasNackError;

        protected void Deliver(string ip)
        {
            Mfp.Receive(ip, this);
        }

        protected void Refuse(string code, string description)
        {
            HasNackError = true;
            NackError.ErrorCode = code;
            NackError.Description = description;
        }
    }

    /// <summary>Base of the listeners the device calls (a port that one server at a time holds).</summary>
    public abstract class DeviceServer
    {
        private bool _listening;

        public int Port { get; set; }
        public bool Ssl { get; set; }

        public void StartService()
        {
            Mfp.Listen(Port, this);
            _listening = true;
        }

        public void StopService()
        {
            Mfp.Unlisten(Port, this);
            _listening = false;
        }

        public bool IsListening
        {
            get { return _listening; }
        }

        /// <summary>The device reaches only a started listener.</summary>
        protected void EnsureListening()
        {
            if (!_listening)
            {
                throw new InvalidOperationException("The server is not listening.");
            }
        }
    }

    /// <summary>Base of the event args of the device's calls: a request read and a response set.</summary>
    public class DeviceEventArgs<TRequest, TResponse> : EventArgs where TRequest : new() where TResponse : new()
    {
        public string IPAddress;
        public TRequest Request = new TRequest();
        public TResponse Response = new TResponse();
    }

    public class EventSourceInfo
    {
        public string ScreenID;
        public string ControlID;
    }

    public class AuthenticationScreenValues
    {
        public string ScreenID;
        public InputControlValueCollection InputControlValues = new InputControlValueCollection();
    }

    /// <summary>What the panel sends with a pull-print or scan event.</summary>
    public class PanelRequest
    {
        public PanelLanguage Language;
        public string ScreenID;
        public EventSourceInfo EventSource = new EventSourceInfo();
        public string UserName;
        public AuthenticationScreenValues AuthenticationScreen = new AuthenticationScreenValues();
        public bool IsSelectAll;
        public bool SelectAll;
        public List<SelectedPrintObject> SelectedPrintObjects = new List<SelectedPrintObject>();
    }

    /// <summary>What the server answers to a pull-print or scan event.</summary>
    public class PanelResponse
    {
        public bool Result;
        public string ErrorMessage;
        public PanelScreen PanelScreen;
        public string Text;
        public string UserName;
        public int TotalLength;
        public bool Ended;
        public bool PollingEnd;
        public string JobStartMessage;
        public Stream FileStream;
        public PrintSetting PrintSetting;
        public FtpImageTransferSetting ImageTransferSetting;
        public List<InputControl> InputControls = new List<InputControl>();
        public List<PrintObject> PrintObjects = new List<PrintObject>();
        public List<Selection> Selections = new List<Selection>();
        public List<CategoryControl> CategoryControls = new List<CategoryControl>();
        public List<JobTicket> JobTicketObjects = new List<JobTicket>();
    }

    /// <summary>A job status notice from the device.</summary>
    public class JobReport
    {
        public string SessionID;
        public string JobID;
        public string UserName;
        public string DriverJobID;
        public JobStatusType Status;
    }

    public delegate void PanelScreenRequestEventHandler(object sender, PanelScreenRequestEventArgs e);
    public class PanelScreenRequestEventArgs : DeviceEventArgs<PanelRequest, PanelResponse> { }
    public delegate void MessageScreenItemsRequestEventHandler(object sender, MessageScreenItemsRequestEventArgs e);
    public class MessageScreenItemsRequestEventArgs : DeviceEventArgs<PanelRequest, PanelResponse> { }
}

namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.DeviceInfos
{
    /// <summary>An authentication device (card reader) of the MFP.</summary>
    public class AuthenticationDeviceInfo
    {
        public string Product;
        public string Manufacturer;
        public string SerialNo;
        public string FirmwareVersion;

        public AuthenticationDeviceInfo(string product, string manufacturer, string serialNo, string firmwareVersion)
        {
            Product = product;
            Manufacturer = manufacturer;
            SerialNo = serialNo;
            FirmwareVersion = firmwareVersion;
        }
    }
}
