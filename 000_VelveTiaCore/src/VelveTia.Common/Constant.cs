namespace VelveTia.Common
{
    /// <summary>
    /// Fixed values shared by the parts.
    /// </summary>
    public static class Constant
    {
        // User import settings: the Settings keys (F0) and the values of Impt_AutoSyncMode.
        public static readonly string Impt_PeriodSet = "Impt_PeriodSet";
        public static readonly string AutoSyncTime = "AutoSyncTime";
        public static readonly string Impt_AutoSyncMode = "Impt_AutoSyncMode";
        /// <summary>Import mode values: directory OU, NT groups, mixed.</summary>
        public static readonly string[] ImptMode = { "AD", "NT", "MIX" };
        /// <summary>Database source values: Access, SQL Server, MySQL.</summary>
        public static readonly string[] ImptDbType = { "ACCESS", "MSSQL", "MYSQL" };
        /// <summary>Server, user, password, database, port, Windows authentication (Y), Access file.</summary>
        public static readonly string[] ImptDbInfo = { "ImptDbInfo0", "ImptDbInfo1", "ImptDbInfo2", "ImptDbInfo3", "ImptDbInfo4", "ImptDbInfo5", "ImptDbInfo6" };
        /// <summary>Table, user name, full name, group, card ID and e-mail columns.</summary>
        public static readonly string[] ImptTableCol = { "ImptTableCol0", "ImptTableCol1", "ImptTableCol2", "ImptTableCol3", "ImptTableCol4", "ImptTableCol5" };
        /// <summary>Exclusion rule on (Y/N), its mode (Prefix/Surfix) and keyword.</summary>
        public static readonly string[] ImptHasException = { "ImptHasException0", "ImptHasException1", "ImptHasException2" };
        // Settings keys (Settings.F0) of the KM plug-in.
        public const string SettingFTPServer = "FTPServer";
        public const string SettingMailServer = "MailServer";
        public const string KonicaMinoltaAuthPort = "KonicaMinoltaAuthPort";
        public const string KonicaMinoltaPullPrintPort = "KonicaMinoltaPullPrintPort";
        public const string KonicaMinoltaScanPort = "KonicaMinoltaScanPort";
        public const string KonicaMiniltaJobManagementPort = "KonicaMinoltaJobManagementPort";
        // Settings keys (F0) of multi-field rows.
        public static readonly string SettingRegType = "RegType";
        public static readonly string SettingReportSummary = "ReportSummary";
        public static readonly string TransferAndDelete = "TransferAndDelete";
        // PrintLogs.Uda01 of jobs printed through the XPS driver.
        public static readonly string XPSDriverType = "XPS";
        public static readonly string ClientlanguageDefault = "ENG";


        public const string PrinterModelKyocera = "Kyocera";
        public const string PrinterModelSolvimexEb2 = "SolvimexEB2";
        public const string PrinterModelSolvimexEb3 = "SolvimexEB3";
        public const string PrinterModelKonicaMinolta = "KonicaMinolta";
        public const string PrinterModelSharp = "Sharp";
        public const string SettingCardReaderForCharge = "CardReaderForCharge";
    }
}
