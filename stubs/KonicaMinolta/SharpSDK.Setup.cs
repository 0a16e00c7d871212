// Stand-in for the vendor setup helper assembly SharpSDK.Setup: the names of the device setup steps and
// their result, and the function version marker. Only the members the VelveTia KM plug-in uses.
namespace SharpSDK.Setup
{
    public enum SetupFunctionName
    {
        Precondition,
        GetDeviceInfo,
        DeleteAnyAuthApps,
        SetupApplicationAuth,
        SetupApplicationScan,
        SetupApplicationPull,
        DeleteAnyJobManagementApp,
        SetupJobManagement,
        SetChargeConfiguration,
        SetJobLogConfiguration,
        SetLanguage,
        ChangeAuthenticationSettingTrue,
        ChangeAuthenticationSettingFalse,
        DeleteAuth,
        DeleteScan,
        DeletePullPrint,
        DeleteJobMangement
    }

    public enum SetupResult { Success, Fail }

    public enum FuncVer { Major }
}
