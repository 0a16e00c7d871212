// Stand-in for KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary (vendor SDK): the job-log manager that builds,
// confirms, downloads and acknowledges the device's job log, and receives its job-log notices (raised by
// its public RaiseEventNotifyJobLogStatus method). The log handed out is the one the stand-in device
// (Mfp) holds. Only the members the VelveTia KM plug-in uses.
using System;
using System.Collections.Generic;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.AddressInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqCreateLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqGetLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqNotifyGetLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResGetLogFileNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS;
using KonicaMinoltaStandIn;

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary
{
    public class NotifyJobLogStatusReport
    {
        public JobLogStatusInfo JobLogStatus = new JobLogStatusInfo();
    }

    public class NotifyJobLogStatusEventArgs : EventArgs
    {
        public string IPAddress;
        public NotifyJobLogStatusReport Report = new NotifyJobLogStatusReport();
    }

    /// <summary>Talks to one device (or, with "_@_ANY_DEVICE_@_", receives from any) about its job log.</summary>
    public class MainControlManager : DeviceServer
    {
        private readonly AddressInfo _address;
        private CommonLibrarySetting _commonSetting;
        private DeviceCommunicationSetting _communication;

        public MainControlManager(AddressInfo address)
        {
            _address = address;
        }

        public event EventHandler<NotifyJobLogStatusEventArgs> EventNotifyJobLogStatus;

        public bool IsStartingReceiveEvent
        {
            get { return IsListening; }
        }

        public void InitCommonLibrarySetting(CommonLibrarySetting setting)
        {
            _commonSetting = setting;
        }

        public void InitDeviceCommunicationSetting(DeviceCommunicationSetting setting, ReceiveFunctionVersionType type)
        {
            _communication = setting;
        }

        public void StartReceiveEventControl()
        {
            Port = _communication.ReceiveSetting.Port;
            Ssl = _communication.ReceiveSetting.Ssl;
            StartService();
        }

        public void StopReceiveEventControl()
        {
            StopService();
        }

        /// <summary>The device's job-log notice.</summary>
        public void RaiseEventNotifyJobLogStatus(NotifyJobLogStatusEventArgs e)
        {
            EnsureListening();
            EventNotifyJobLogStatus?.Invoke(this, e);
        }

        public StatusInfo CreateLogFile(ReqCreateLogFile request)
        {
            Mfp.Receive(_address.IPAddress, request);
            return StatusInfo.Ok();
        }

        public StatusInfo Confirm(ReqConfirm request, ref ResConfirm response)
        {
            Mfp.Receive(_address.IPAddress, request);
            response.JobLogStatus.State = "7";
            return StatusInfo.Ok();
        }

        /// <summary>Writes the device's job log to OutputFilePath.</summary>
        public StatusInfo GetLogFile(ReqGetLogFile request, ref ResGetLogFile response)
        {
            Mfp.Receive(_address.IPAddress, request);
            File.WriteAllText(request.OutputFilePath, Mfp.JobLog(_address.IPAddress) ?? string.Empty);
            return StatusInfo.Ok();
        }

        /// <summary>The log was received: the device drops it.</summary>
        public StatusInfo NotifyGetLogFile(ReqNotifyGetLogFile request)
        {
            Mfp.Receive(_address.IPAddress, request);
            Mfp.SetJobLog(_address.IPAddress, null);
            return StatusInfo.Ok();
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.AddressInfoNS
{
    public class AddressInfo
    {
        public string IPAddress;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS
{
    public class LogInfo
    {
        public int OutputType;
        public string OutputFolder;
    }

    public class CommonLibrarySetting
    {
        public LogInfo LogInfo;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS
{
    public class OperatorInfo
    {
        public string UserName;
        public string UserPassword;
    }

    public class DeviceLoginSetting
    {
        public OperatorInfo OperatorInfo;
        public string DeviceLock;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string ApplicationType;
        public string Major;
        public string Minor;
        public string Special;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS
{
    using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.FunctionVersionNS;

    public enum ReceiveFunctionVersionType { UserSetting }

    public class ReceiveSetting
    {
        public int Port;
        public int Timeout;
        public int KeepAliveTimeout;
        public bool Ssl;
        public string CertificateFilePath;
    }

    public class ProtocolVersion
    {
        public string Major;
        public string Minor;
    }

    public class OpenAPIVersion
    {
        public ProtocolVersion ProtocolVersion;
    }

    public class OpenAPIAuthentication
    {
        public string UserName;
        public string Password;
    }

    public class SendSetting
    {
        public OpenAPIVersion OpenAPIVersion;
        public OpenAPIAuthentication OpenAPIAuthentication;
        public bool Ssl;
        public int Port;
        public int Timeout;
        public string CertificateFile;
    }

    public class FunctionVersionSetting
    {
        public FunctionVersion FunctionVersion;
    }

    public class DeviceCommunicationSetting
    {
        public DeviceLoginSetting DeviceLoginSetting { get; set; }
        public ReceiveSetting ReceiveSetting { get; set; }
        public SendSetting SendSetting { get; set; }
        public FunctionVersionSetting FunctionVersionSetting { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqCreateLogFileNS
{
    public class ApplicationRegistration
    {
        public string ID;
        public string No;
    }

    public class ReqCreateLogFile
    {
        public ApplicationRegistration ApplicationRegistration;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS
{
    public class ApplicationRegistration
    {
        public string ID;
        public string No;
    }

    public class ReqConfirm
    {
        public string Item;
        public ApplicationRegistration ApplicationRegistration;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS
{
    public class JobLogStatusInfo
    {
        public string State;
        public string ProgressRate;
    }

    public class ResConfirm
    {
        public JobLogStatusInfo JobLogStatus = new JobLogStatusInfo();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqGetLogFileNS
{
    public class ApplicationRegistration
    {
        public string ID;
        public string No;
    }

    public class ReqGetLogFile
    {
        public ApplicationRegistration ApplicationRegistration;
        public string OutputFilePath;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResGetLogFileNS
{
    public class ResGetLogFile
    {
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqNotifyGetLogFileNS
{
    public class ApplicationRegistration
    {
        public string ID;
        public string No;
    }

    public class ReqNotifyGetLogFile
    {
        public ApplicationRegistration ApplicationRegistration;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS
{
    public class ErrorInfoDetail
    {
        public string Description;
        public string Code;
    }

    public class StatusResult
    {
        public ErrorInfoDetail ErrorInfo;
        public string ResultInfo;
    }

    public class FaultResult
    {
        public string ErrorDescription;
        public string ErrorDetails;
        public string FaultRequest;
        public string ResultInfo;
    }

    public class FaultDetail
    {
        public FaultResult Result = new FaultResult();
    }

    public class FaultInfo
    {
        public FaultDetail detail = new FaultDetail();
        public string faultcode;
        public string faultstring;
    }

    public class StatusErrorInfo
    {
        public StatusResult Result;
        public FaultInfo Fault;
    }

    public class ErrorInfoListInfo
    {
        public List<StatusErrorInfo> StatusErrorInfo = new List<StatusErrorInfo>();
    }

    public class StatusInfo
    {
        public string TotalStatus;
        public ErrorInfoListInfo ErrorInfoList = new ErrorInfoListInfo();

        internal static StatusInfo Ok()
        {
            return new StatusInfo { TotalStatus = "1" };
        }
    }
}
