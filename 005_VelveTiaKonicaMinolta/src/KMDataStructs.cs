/*
 * Defines data holders for the Konica Minolta integration. One loads FTP connection details from a
 * stored settings record. One records the outcome of a setup function call. An abstract base class
 * gives default values for app configuration.
 */
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Entity;
using SharpSDK.Setup;
using System;

namespace VelveTia.KonicaMinolta
{
    public class KMFTPSettings
    {
        public string ftpHost;
        public string ftpPath;
        public string ftpUser;
        public string ftpPassword;
        public int port;
        /// <summary>
        /// Reads the settings record keyed by Constant.SettingFTPServer. The host comes from F1,
        /// the user from F2 and the password from F3. The folder path comes from the caller, and
        /// the port is always 21. Any failure is logged and then thrown again, so the caller never
        /// receives a partly filled object.
        /// </summary>
        public KMFTPSettings(string ftpFolderPath)
        {
            try
            {
                SettingsEntity setting = OptionBLL.GetSettingByF0(Constant.SettingFTPServer);
                ftpHost = setting.F1;
                ftpPath = ftpFolderPath;
                ftpUser = setting.F2;
                ftpPassword = setting.F3;
                port = 21;
            }
            catch(Exception ex)
            {
                LogHelper.WriteLog("Cannot fetch FTP info, please check FTP setting", ex);
                throw ex;
            }
        }
    }

    public class SetupResultInfo
    {
        private SetupFunctionName functionName;
        private SetupResult result;
        private string errorInfo;

        public SetupFunctionName FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }

        public SetupResult Result
        {
            get { return result; }
            set { result = value; }
        }

        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }

        /// <summary>
        /// errInfo defaults to an empty string, so callers can leave it out when there is no error
        /// to report.
        /// </summary>
        public SetupResultInfo(SetupFunctionName funcName, SetupResult stpresult, string errInfo = "")
        {
            functionName = funcName;
            result = stpresult;
            errorInfo = errInfo;
        }
    }


    public abstract class APPConfig
    {
        public string Name;
        public string ID;
        public string ServerAddress;
        public int ServerPort;
        public bool SSL;
        public string SLKFile;
        public FuncVer AppFunctionVersion;
        public FuncVer SetupFunctionVersion;
        public string ClientCertificatePath;
        /// <summary>
        /// SSL starts switched on, the port starts at 0 and the strings start empty until they are
        /// set later. Both function versions start at FuncVer.Major.
        /// </summary>
        public APPConfig()
        {
            Name = String.Empty;
            ID = String.Empty;
            ServerAddress = String.Empty;
            ServerPort = 0;
            SSL = true;
            SLKFile = String.Empty;
            AppFunctionVersion = FuncVer.Major;
            SetupFunctionVersion = FuncVer.Major;
            // The path is built from the application base directory, so the certificate file is
            // looked for next to the running program.
            ClientCertificatePath = AppDomain.CurrentDomain.BaseDirectory + "ClentCert.p12";
        }
    }


}
