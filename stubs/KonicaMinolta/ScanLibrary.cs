// Stand-in for KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary (vendor SDK): the scan (type D) server the
// MFP calls (its events are raised by its public Raise* methods, which is how a test or the example
// plays the panel) and its FTP transfer setting. Only the members the VelveTia KM plug-in uses.
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade
{
    public class ScanUser
    {
        public string UserName;
    }

    public class FtpImageTransferSetting
    {
        public string Address;
        public string Directory;
        public int PortNo;
        public string UserName;
        public string UserPassword;
        public bool AllowAnonymous;
        public bool UsePassive;
        public bool UseProxy;
    }

    public class ScanEventArgs : DeviceEventArgs<PanelRequest, PanelResponse> { }

    public delegate void SessionBeginEventHandler(object sender, SessionBeginEventArgs e);
    public class SessionBeginEventArgs : ScanEventArgs { }
    public delegate void InitialPanelScreenRequestEventHandler(object sender, InitialPanelScreenRequestEventArgs e);
    public class InitialPanelScreenRequestEventArgs : ScanEventArgs { }
    public delegate void PanelScreenRequestEventHandler(object sender, PanelScreenRequestEventArgs e);
    public class PanelScreenRequestEventArgs : ScanEventArgs { }
    public delegate void ApplicationAuthenticateEventHandler(object sender, ApplicationAuthenticateEventArgs e);
    public class ApplicationAuthenticateEventArgs : ScanEventArgs { }
    public delegate void AuthenticationScreenItemsRequestEventHandler(object sender, AuthenticationScreenItemsRequestEventArgs e);
    public class AuthenticationScreenItemsRequestEventArgs : ScanEventArgs { }
    public delegate void CategoryScreenItemsRequestEventHandler(object sender, CategoryScreenItemsEventArgs e);
    public class CategoryScreenItemsEventArgs : ScanEventArgs { }
    public delegate void JobTicketScreenItemsRequestEventHandler(object sender, JobTicketScreenItemsRequestEventArgs e);
    public class JobTicketScreenItemsRequestEventArgs : ScanEventArgs { }
    public delegate void CustomSettingScreenItemsRequestEventHandler(object sender, CustomSettingScreenItemsRequestEventArgs e);
    public class CustomSettingScreenItemsRequestEventArgs : ScanEventArgs { }
    public delegate void MessageScreenItemsRequestEventHandler(object sender, MessageScreenItemsRequestEventArgs e);
    public class MessageScreenItemsRequestEventArgs : ScanEventArgs { }
    public delegate void ApplicationAuthenticateWithScreenEventHandler(object sender, ApplicationAuthenticateWithScreenEventArgs e);
    public class ApplicationAuthenticateWithScreenEventArgs : ScanEventArgs { }
    public delegate void ImageTransferSettingRequestEventHandler(object sender, ImageTransferSettingRequestEventArgs e);
    public class ImageTransferSettingRequestEventArgs : ScanEventArgs { }
    public delegate void SelectionListItemsRequestEventHandler(object sender, SelectionListItemsRequestEventArgs e);
    public class SelectionListItemsRequestEventArgs : ScanEventArgs { }
    public delegate void SearchSelectionListItemsRequestEventHandler(object sender, SearchSelectionListItemsRequestEventArgs e);
    public class SearchSelectionListItemsRequestEventArgs : ScanEventArgs { }
    public delegate void CustomSettingValidateEventArgsEventHandler(object sender, CustomSettingValidateEventArgs e);
    public class CustomSettingValidateEventArgs : ScanEventArgs { }
    public delegate void JobStatusNotifyEventHandler(object sender, JobStatusNotifyEventArgs e);
    public class JobStatusNotifyEventArgs : ScanEventArgs
    {
        public JobReport Report = new JobReport();
    }
    public delegate void SessionEndEventHandler(object sender, SessionEndEventArgs e);
    public class SessionEndEventArgs : ScanEventArgs { }

    /// <summary>The scan server ("_@_ANY_DEVICE_@_": any MFP may call it).</summary>
    public class ScanServer : DeviceServer
    {
        public string DeviceAddress;

        public ScanServer(string deviceAddress)
        {
            DeviceAddress = deviceAddress;
        }

        public event SessionBeginEventHandler SessionBegin;
        public event InitialPanelScreenRequestEventHandler InitialPanelScreenRequest;
        public event PanelScreenRequestEventHandler PanelScreenRequest;
        public event ApplicationAuthenticateEventHandler ApplicationAuthenticate;
        public event AuthenticationScreenItemsRequestEventHandler AuthenticationScreenItemsRequest;
        public event CategoryScreenItemsRequestEventHandler CategoryScreenItemsRequest;
        public event JobTicketScreenItemsRequestEventHandler JobTicketScreenItemsRequest;
        public event CustomSettingScreenItemsRequestEventHandler CustomSettingScreenItemsRequest;
        public event MessageScreenItemsRequestEventHandler MessageScreenItemsRequest;
        public event ApplicationAuthenticateWithScreenEventHandler ApplicationAuthenticateWithScreen;
        public event ImageTransferSettingRequestEventHandler ImageTransferSettingRequest;
        public event SelectionListItemsRequestEventHandler SelectionListItemsRequest;
        public event SearchSelectionListItemsRequestEventHandler SearchSelectionListItemsRequest;
        public event CustomSettingValidateEventArgsEventHandler CustomSettingValidate;
        public event JobStatusNotifyEventHandler JobStatusNotify;
        public event SessionEndEventHandler SessionEnd;

        // The device's calls, one per event.
        public void RaiseSessionBegin(SessionBeginEventArgs e) { EnsureListening(); SessionBegin?.Invoke(this, e); }
        public void RaiseInitialPanelScreenRequest(InitialPanelScreenRequestEventArgs e) { EnsureListening(); InitialPanelScreenRequest?.Invoke(this, e); }
        public void RaisePanelScreenRequest(PanelScreenRequestEventArgs e) { EnsureListening(); PanelScreenRequest?.Invoke(this, e); }
        public void RaiseApplicationAuthenticate(ApplicationAuthenticateEventArgs e) { EnsureListening(); ApplicationAuthenticate?.Invoke(this, e); }
        public void RaiseAuthenticationScreenItemsRequest(AuthenticationScreenItemsRequestEventArgs e) { EnsureListening(); AuthenticationScreenItemsRequest?.Invoke(this, e); }
        public void RaiseCategoryScreenItemsRequest(CategoryScreenItemsEventArgs e) { EnsureListening(); CategoryScreenItemsRequest?.Invoke(this, e); }
        public void RaiseJobTicketScreenItemsRequest(JobTicketScreenItemsRequestEventArgs e) { EnsureListening(); JobTicketScreenItemsRequest?.Invoke(this, e); }
        public void RaiseCustomSettingScreenItemsRequest(CustomSettingScreenItemsRequestEventArgs e) { EnsureListening(); CustomSettingScreenItemsRequest?.Invoke(this, e); }
        public void RaiseMessageScreenItemsRequest(MessageScreenItemsRequestEventArgs e) { EnsureListening(); MessageScreenItemsRequest?.Invoke(this, e); }
        public void RaiseApplicationAuthenticateWithScreen(ApplicationAuthenticateWithScreenEventArgs e) { EnsureListening(); ApplicationAuthenticateWithScreen?.Invoke(this, e); }
        public void RaiseImageTransferSettingRequest(ImageTransferSettingRequestEventArgs e) { EnsureListening(); ImageTransferSettingRequest?.Invoke(this, e); }
        public void RaiseSelectionListItemsRequest(SelectionListItemsRequestEventArgs e) { EnsureListening(); SelectionListItemsRequest?.Invoke(this, e); }
        public void RaiseSearchSelectionListItemsRequest(SearchSelectionListItemsRequestEventArgs e) { EnsureListening(); SearchSelectionListItemsRequest?.Invoke(this, e); }
        public void RaiseCustomSettingValidate(CustomSettingValidateEventArgs e) { EnsureListening(); CustomSettingValidate?.Invoke(this, e); }
        public void RaiseJobStatusNotify(JobStatusNotifyEventArgs e) { EnsureListening(); JobStatusNotify?.Invoke(this, e); }
        public void RaiseSessionEnd(SessionEndEventArgs e) { EnsureListening(); SessionEnd?.Invoke(this, e); }
    }
}
