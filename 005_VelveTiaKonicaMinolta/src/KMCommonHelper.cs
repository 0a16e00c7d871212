using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.CollectionClasses;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using VelveTia.BO;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Contracts;
using VelveTia.Entity;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// What the KM services share: the apps' IDs and names, the OpenAPI function versions, local files and
    /// folders (App.config keys KMCertFile, KMSLKFile, KMFTPDownloadPath, KMJobLogsTempPath, relative to the
    /// program's folder), panel texts, the device's application list, the cards waiting for a binding and the
    /// job-log forwarding.
    /// </summary>
    public static class KMCommonHelper
    {
        // App IDs are 8 characters or less.
        public const string AuthServiceID = "PUAUTH";
        public const string AuthServiceName = "PrintUsageAuth";
        public const string PrintServiceID = "PUPULL";
        public const string PrintServiceName = "PrintUsagePull";
        public const string ScanServiceID = "PUSCAN";
        public const string ScanServiceName = "PrintUsageScan";
        public const string jobManagementServiceID = "PUJOBLOG";
        public const string jobManagementServiceName = "PrintUsageJobLog";

        public const int JobManagementVersionMajor = 1;
        public const int JobManagementVersionMinor = 0;

        /// <summary>The device's OpenAPI (SSL) port the SDK client talks to.</summary>
        public const int SDKClientPort = 50003;

        /// <summary>Auth app number by printer IP.</summary>
        public static Hashtable hashAuthAppNumbers = Hashtable.Synchronized(new Hashtable());

        // Card ID read by a card reader that no user holds yet, by printer ID, until a user binds it.
        private static readonly Hashtable _currentCards = Hashtable.Synchronized(new Hashtable());

        private static readonly Dictionary<string, string[]> _texts = new Dictionary<string, string[]>
        {
            // key: { English, ChineseSimplified }
            { "AuthService_SelfRegistInvalidTokenError", new[] { "Invalid user name or password, the card is not registered.", "用户名或密码错误，卡未注册。" } },
            { "AuthService_LoginFailed", new[] { "Login failed.", "登录失败。" } },
            { "AuthService_PrinterNotSupportCardLogin", new[] { "This printer does not allow card login.", "此打印机不支持刷卡登录。" } },
            { "AuthService_SelfRegistMessage", new[] { "Unknown card. Enter your user name and password to register it.", "未知的卡，请输入用户名和密码进行注册。" } },
            { "AuthService_SelfRegistTitle", new[] { "Card registration", "卡注册" } },
            { "AuthService_ControlUserNameText", new[] { "User Name", "用户名" } },
            { "AuthService_ControlPasswordText", new[] { "Password", "密码" } },
            { "AuthService_EmailIncorrect", new[] { "Your e-mail address is missing or invalid.", "您的电子邮件地址为空或无效。" } },
            { "PrintService_JobStartMessage", new[] { "The selected jobs are being printed.", "所选作业正在打印。" } },
            { "ScanService_Screen_TitleMessage", new[] { "Scan to E-mail", "扫描到电子邮件" } },
            { "ScanService_Screen_HaveNotPermission", new[] { "You are not allowed to scan.", "您没有扫描权限。" } },
            { "ScanService_Screen_TicketButton", new[] { "Scan to my e-mail", "扫描到我的邮箱" } },
        };

        private static string AppFile(string key, string defaultName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[key] ?? defaultName);
        }

        private static string AppFolder(string key, string defaultName)
        {
            string path = AppFile(key, defaultName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The server certificate the SSL listeners use.</summary>
        public static string GetCertFile()
        {
            return AppFile("KMCertFile", "KMServer.pfx");
        }

        /// <summary>The vendor's application licence file (SLK) sent with each app install.</summary>
        public static string GetSLKFile()
        {
            return AppFile("KMSLKFile", "KMApplication.slk");
        }

        /// <summary>Local folder the scanned files are downloaded to from the FTP server.</summary>
        public static string GetFTPDownloadPath()
        {
            return AppFolder("KMFTPDownloadPath", "KMScan");
        }

        /// <summary>Local folder the device's job logs are downloaded to.</summary>
        public static string GetJobLogsTempPath()
        {
            return AppFolder("KMJobLogsTempPath", "KMJobLogs");
        }

        /// <summary>A panel text in the panel's language (PanelLanguage name), English when there is none.</summary>
        public static string GetResourceStr(string language, string key)
        {
            string[] texts;
            if (!_texts.TryGetValue(key, out texts))
            {
                return key;
            }
            return language == PanelLanguage.ChineseSimplified.ToString() ? texts[1] : texts[0];
        }

        /// <summary>The card ID as the panel's card reader gave it (hex digits), without blanks.</summary>
        public static string GetFormatedCardID(string cardHex, string mfpIp)
        {
            return (cardHex ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
        }

        public static void SaveCurrentCardHashtable(int printerId, string cardId)
        {
            _currentCards[printerId] = cardId;
        }

        public static string GetCardIdFromHashtable(int printerId)
        {
            return _currentCards[printerId] as string;
        }

        /// <summary>Binds the card last read at this printer (see KMHelper.BindingCard) to the user.</summary>
        public static bool CardRegistForWeb(string mfpIp, UsersEntity user)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(mfpIp);
            string cardId = printer == null ? null : GetCardIdFromHashtable(printer.PrinterID);
            if (string.IsNullOrEmpty(cardId))
            {
                LogHelper.WriteLog(string.Format("No card waits for a binding on {0}.", mfpIp));
                return false;
            }
            user.CardID = cardId;
            UsersBLL.SaveUser(user);
            _currentCards.Remove(printer.PrinterID);
            return true;
        }

        // The OpenAPI function versions the apps are written against.
        public static FunctionVersion GetSetupFunctionVersion()
        {
            return new FunctionVersion { ApplicationType = ApplicationType.Setup, Major = 3, Minor = 0, Special = string.Empty };
        }

        public static FunctionVersion GetAuthFunctionVersion()
        {
            return new FunctionVersion { ApplicationType = ApplicationType.AuthenticationConcealment, Major = 4, Minor = 2, Special = string.Empty };
        }

        public static FunctionVersion GetScanFunctionVersion()
        {
            return new FunctionVersion { ApplicationType = ApplicationType.ScanTypeD, Major = 3, Minor = 0, Special = string.Empty };
        }

        public static FunctionVersion GetPullFunctionVersion()
        {
            return new FunctionVersion { ApplicationType = ApplicationType.PullPrint, Major = 3, Minor = 0, Special = string.Empty };
        }

        public static FunctionVersion GetJobManagementVersion()
        {
            return new FunctionVersion { ApplicationType = ApplicationType.ExternalServices, Major = JobManagementVersionMajor, Minor = JobManagementVersionMinor, Special = string.Empty };
        }

        /// <summary>The applications installed on the device.</summary>
        public static ApplicationInfoCollection GetApplicationList(string ip)
        {
            GetApplicationListRequest request = new GetApplicationListRequest();
            request.ClientProtocol.FunctionVersion = GetSetupFunctionVersion();
            return request.Send(ip);
        }

        /// <summary>The number of the app with this name on the device, 0 when it is not installed.</summary>
        public static int GetAppNumber(string ip, string appName)
        {
            foreach (ApplicationInfo app in GetApplicationList(ip))
            {
                if (app.Name == appName)
                {
                    return app.No;
                }
            }
            return 0;
        }

        public static int GetAppNumbersFromHashtable(ref Hashtable appNumbers, string ip)
        {
            object no = appNumbers[ip];
            return no == null ? 0 : (int)no;
        }

        public static void SaveAppNumbersHashtable(ref Hashtable appNumbers, string ip, int appNo)
        {
            appNumbers[ip] = appNo;
        }
   
        /// <summary>
        /// Records the jobs of a device job log through the DataServer's plug-in service: each Job element
        /// (children JobID, JobType P/C/S/F, UserName, DocumentName, PaperSize, Duplex S/D, Copies,
        /// ColorPages, MonoPages, EndTime) is priced and saved as a job of the printer at this IP.
        /// </summary>
        public static void SendKMJobResult(string logData, string ip)
        {
            XmlDocument log = new XmlDocument();
            log.XmlResolver = null;
            log.LoadXml(logData);
            IPlugInService proxy = SvcHepler.GetSvcProxy<IPlugInService>();
            try
            {
                foreach (XmlElement job in log.GetElementsByTagName("Job"))
                {
                    JobDetailPlugIn detail = new JobDetailPlugIn
                    {
                        JobID = Field(job, "JobID"),
                        JobType = Field(job, "JobType"),
                        UserName = Field(job, "UserName"),
                        PrinterIP = ip,
                        DocName = Field(job, "DocumentName"),
                        PaperSize = Field(job, "PaperSize"),
                        Duplex = Field(job, "Duplex"),
                        Copies = Convert.ToInt32(Field(job, "Copies") ?? "1"),
                        ColorPages = Convert.ToInt32(Field(job, "ColorPages") ?? "0"),
                        MonoPages = Convert.ToInt32(Field(job, "MonoPages") ?? "0"),
                        SubmitTime = Field(job, "EndTime") == null ? DateTime.Now : DateTime.Parse(Field(job, "EndTime"))
                    };
                    decimal monoCost = 0, colorCost = 0, paperCost = 0;
                    decimal totalCost = proxy.GetTotalScanMonoColorPaperCost(ip, detail.PaperSize, detail.Copies, detail.Duplex, detail.ColorPages, detail.MonoPages,
                        ref monoCost, ref colorCost, ref paperCost, detail.JobType);
                    proxy.SendKMJobResultWithCost(detail, totalCost, monoCost, colorCost, paperCost);
                    LogHelper.WriteLog(string.Format("KM job {0} of {1} on {2} recorded, cost {3}.", detail.JobID, detail.UserName, ip, totalCost));
                }
            }
            finally
            {
                SvcHepler.Close<IPlugInService>(proxy);
            }
        }

        private static string Field(XmlElement job, string name)
        {
            XmlNode node = job[name];
            return node == null ? null : node.InnerText.Trim();
        }
    }
}
