namespace VelveTia.Common
{
    /// <summary>
    /// Fixed values shared by the parts.
    /// </summary>
    public static class Constant
    {
        // Settings keys (Settings.F0) of the KM plug-in.
        public const string SettingFTPServer = "FTPServer";
        public const string SettingMailServer = "MailServer";
        public const string KonicaMinoltaAuthPort = "KonicaMinoltaAuthPort";
        public const string KonicaMinoltaPullPrintPort = "KonicaMinoltaPullPrintPort";
        public const string KonicaMinoltaScanPort = "KonicaMinoltaScanPort";
        public const string KonicaMiniltaJobManagementPort = "KonicaMinoltaJobManagementPort";
    }
}
