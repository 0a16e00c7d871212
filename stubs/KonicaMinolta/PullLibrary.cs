// Stand-in for KONICAMINOLTA.OpenAPISDK.SequencePullLibrary and UtilityLibrary.Convert (vendor SDK):
// the pull-print server the MFP calls (its events are raised by its public Raise* methods, which is
// how a test or the example plays the panel) and its print objects. Only the members the VelveTia KM
// plug-in uses.
using System.IO;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade
{
    public class PullPrintUser
    {
        public string UserID;
        public string UserName;
    }

    public class InfoButtonInfo
    {
        public string ID;
    }

    public class PrintObject
    {
        public string ID;
        public string Name;
        public string FilePath;
        public InfoButtonInfo InfoButton = new InfoButtonInfo();
    }

    public class SelectedPrintObject
    {
        public string ID;
    }

    public class PullEventArgs : DeviceEventArgs<PanelRequest, PanelResponse> { }

    public delegate void SessionBeginEventHandler(object sender, SessionBeginEventArgs e);
    public class SessionBeginEventArgs : PullEventArgs { }
    public delegate void InitialPanelScreenRequestEventHandler(object sender, InitialPanelScreenRequestEventArgs e);
    public class InitialPanelScreenRequestEventArgs : PullEventArgs { }
    public delegate void ApplicationAuthenticateEventHandler(object sender, ApplicationAuthenticateEventArgs e);
    public class ApplicationAuthenticateEventArgs : PullEventArgs { }
    public delegate void AuthenticationScreenItemsRequestEventHandler(object sender, AuthenticationScreenItemsRequestEventArgs e);
    public class AuthenticationScreenItemsRequestEventArgs : PullEventArgs { }
    public delegate void DirectoryScreenItemsRequestEventHandler(object sender, DirectoryScreenItemsRequestEventArgs e);
    public class DirectoryScreenItemsRequestEventArgs : PullEventArgs { }
    public delegate void PrintObjectScreenItemsRequestEventHandler(object sender, PrintObjectScreenItemsRequestEventArgs e);
    public class PrintObjectScreenItemsRequestEventArgs : PullEventArgs { }
    public delegate void CustomSettingScreenItemsRequestEventHandler(object sender, CustomSettingScreenItemsRequestEventArgs e);
    public class CustomSettingScreenItemsRequestEventArgs : PullEventArgs { }
    public delegate void ServerStatusScreenItemsRequestEventHandler(object sender, ServerStatusScreenItemsRequestEventArgs e);
    public class ServerStatusScreenItemsRequestEventArgs : PullEventArgs { }
    public delegate void ApplicationAuthenticateWithScreenEventHandler(object sender, ApplicationAuthenticateWithScreenEventArgs e);
    public class ApplicationAuthenticateWithScreenEventArgs : PullEventArgs { }
    public delegate void PrintSettingRequestEventHandler(object sender, PrintSettingRequestEventArgs e);
    public class PrintSettingRequestEventArgs : PullEventArgs { }
    public delegate void PrintLimitNotifyEventHandler(object sender, PrintLimitNotifyEventArgs e);
    public class PrintLimitNotifyEventArgs : PullEventArgs { }
    public delegate void SelectionListItemsRequestEventHandler(object sender, SelectionListItemsRequestEventArgs e);
    public class SelectionListItemsRequestEventArgs : PullEventArgs { }
    public delegate void JobStartEventHandler(object sender, JobStartEventArgs e);
    public class JobStartEventArgs : PullEventArgs { }
    public delegate void PrintObjectDeleteEventHandler(object sender, PrintObjectDeleteEventArgs e);
    public class PrintObjectDeleteEventArgs : PullEventArgs { }
    public delegate void JobStatusNotifyEventHandler(object sender, JobStatusNotifyEventArgs e);
    public class JobStatusNotifyEventArgs : PullEventArgs
    {
        public JobReport Report = new JobReport();
    }
    public delegate void SessionEndEventHandler(object sender, SessionEndEventArgs e);
    public class SessionEndEventArgs : PullEventArgs { }
    public delegate void BitmapScreenItemsRequestEventHandler(object sender, BitmapScreenItemsRequestEventArgs e);
    public class BitmapScreenItemsRequestEventArgs : PullEventArgs { }

    /// <summary>The pull-print server ("_@_ANY_DEVICE_@_": any MFP may call it).</summary>
    public class PullPrintServer : DeviceServer
    {
        public string DeviceAddress;

        public PullPrintServer(string deviceAddress)
        {
            DeviceAddress = deviceAddress;
        }

        public event SessionBeginEventHandler SessionBegin;
        public event InitialPanelScreenRequestEventHandler InitialPanelScreenRequest;
        public event PanelScreenRequestEventHandler PanelScreenRequest;
        public event ApplicationAuthenticateEventHandler ApplicationAuthenticate;
        public event AuthenticationScreenItemsRequestEventHandler AuthenticationScreenItemsRequest;
        public event DirectoryScreenItemsRequestEventHandler DirectoryScreenItemsRequest;
        public event PrintObjectScreenItemsRequestEventHandler PrintObjectScreenItemsRequest;
        public event CustomSettingScreenItemsRequestEventHandler CustomSettingScreenItemsRequest;
        public event MessageScreenItemsRequestEventHandler MessageScreenItemsRequest;
        public event ServerStatusScreenItemsRequestEventHandler ServerStatusScreenItemsRequest;
        public event ApplicationAuthenticateWithScreenEventHandler ApplicationAuthenticateWithScreen;
        public event PrintSettingRequestEventHandler PrintSettingRequest;
        public event PrintLimitNotifyEventHandler PrintLimitNotify;
        public event SelectionListItemsRequestEventHandler SelectionListItemsRequest;
        public event JobStartEventHandler JobStart;
        public event PrintObjectDeleteEventHandler PrintObjectDelete;
        public event JobStatusNotifyEventHandler JobStatusNotify;
        public event SessionEndEventHandler SessionEnd;
        public event BitmapScreenItemsRequestEventHandler BitmapScreenItemsRequest;

        // The device's calls, one per event.
        public void RaiseSessionBegin(SessionBeginEventArgs e) { EnsureListening(); SessionBegin?.Invoke(this, e); }
        public void RaiseInitialPanelScreenRequest(InitialPanelScreenRequestEventArgs e) { EnsureListening(); InitialPanelScreenRequest?.Invoke(this, e); }
        public void RaisePanelScreenRequest(PanelScreenRequestEventArgs e) { EnsureListening(); PanelScreenRequest?.Invoke(this, e); }
        public void RaiseApplicationAuthenticate(ApplicationAuthenticateEventArgs e) { EnsureListening(); ApplicationAuthenticate?.Invoke(this, e); }
        public void RaiseAuthenticationScreenItemsRequest(AuthenticationScreenItemsRequestEventArgs e) { EnsureListening(); AuthenticationScreenItemsRequest?.Invoke(this, e); }
        public void RaiseDirectoryScreenItemsRequest(DirectoryScreenItemsRequestEventArgs e) { EnsureListening(); DirectoryScreenItemsRequest?.Invoke(this, e); }
        public void RaisePrintObjectScreenItemsRequest(PrintObjectScreenItemsRequestEventArgs e) { EnsureListening(); PrintObjectScreenItemsRequest?.Invoke(this, e); }
        public void RaiseCustomSettingScreenItemsRequest(CustomSettingScreenItemsRequestEventArgs e) { EnsureListening(); CustomSettingScreenItemsRequest?.Invoke(this, e); }
        public void RaiseMessageScreenItemsRequest(MessageScreenItemsRequestEventArgs e) { EnsureListening(); MessageScreenItemsRequest?.Invoke(this, e); }
        public void RaiseServerStatusScreenItemsRequest(ServerStatusScreenItemsRequestEventArgs e) { EnsureListening(); ServerStatusScreenItemsRequest?.Invoke(this, e); }
        public void RaiseApplicationAuthenticateWithScreen(ApplicationAuthenticateWithScreenEventArgs e) { EnsureListening(); ApplicationAuthenticateWithScreen?.Invoke(this, e); }
        public void RaisePrintSettingRequest(PrintSettingRequestEventArgs e) { EnsureListening(); PrintSettingRequest?.Invoke(this, e); }
        public void RaisePrintLimitNotify(PrintLimitNotifyEventArgs e) { EnsureListening(); PrintLimitNotify?.Invoke(this, e); }
        public void RaiseSelectionListItemsRequest(SelectionListItemsRequestEventArgs e) { EnsureListening(); SelectionListItemsRequest?.Invoke(this, e); }
        public void RaiseJobStart(JobStartEventArgs e) { EnsureListening(); JobStart?.Invoke(this, e); }
        public void RaisePrintObjectDelete(PrintObjectDeleteEventArgs e) { EnsureListening(); PrintObjectDelete?.Invoke(this, e); }
        public void RaiseJobStatusNotify(JobStatusNotifyEventArgs e) { EnsureListening(); JobStatusNotify?.Invoke(this, e); }
        public void RaiseSessionEnd(SessionEndEventArgs e) { EnsureListening(); SessionEnd?.Invoke(this, e); }
        public void RaiseBitmapScreenItemsRequest(BitmapScreenItemsRequestEventArgs e) { EnsureListening(); BitmapScreenItemsRequest?.Invoke(this, e); }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.DevRequests
{
    public class SendToRawRequestInfo
    {
        public string FileName;
    }

    /// <summary>Result of sending a print file to the MFP's raw port.</summary>
    public class SendToRawResultEventArgs : System.EventArgs
    {
        public SendToRawRequestInfo SendToRawRequest = new SendToRawRequestInfo();
        public string DriverJobID;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings
{
    public class PrintSetting
    {
        public bool Enabled;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.UtilityLibrary.Convert
{
    /// <summary>Turns a file into the bitmap stream the panel shows; only bitmap files can be shown.</summary>
    public class BitmapConverter
    {
        public bool CanConvert(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path) && Path.GetExtension(path).ToLowerInvariant() == ".bmp";
        }

        public Stream Convert(string path)
        {
            return new MemoryStream(File.ReadAllBytes(path));
        }
    }
}
