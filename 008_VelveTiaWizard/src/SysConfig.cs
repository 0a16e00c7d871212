/*
 * Holds the settings a setup wizard collects (license, database, web server mode, service ports,
 * content path) and applies them to the machine. CheckDbConnect tests the chosen database by
 * opening a server-level catalog and, on success, keeps a DbUtilityBase bound to the product
 * database. IsDbExist and Save use that object, so they need a prior successful check. Save
 * creates or updates the database, stores the registration data, writes the settings to an INI
 * file under the install path, sets up an IIS virtual directory when IIS mode is chosen, appends
 * the center URL to the client download, and then restarts six Windows services on a new thread.
 * Several port and path properties fall back to built-in defaults while their backing field is
 * zero or empty.
 */
using System;
using System.IO;
using System.Net;
using VelveTia.Wizard.DbUtility;
using System.Text;
using System.Windows;
using System.DirectoryServices;
using System.Collections;
using System.ServiceProcess;
using System.Threading;
using System.Security.AccessControl;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Net.NetworkInformation;
using VelveTia.Wizard.Resources;
using Microsoft.Web.Administration;


namespace VelveTia.Wizard
{
    /// <summary>
    /// One instance lives through a wizard run: setters take user input and getters apply defaults,
    /// so reading a property can give a value that was never set.
    /// </summary>
    public class SysConfig
    {
        /// <summary>
        /// Supplies install path, product name, database name, content path and INI writing; the
        /// INI, web, shortcut and client paths below are all built from its InstallPath.
        /// </summary>
        private readonly Utility _utility = new Utility();

        /// <summary>
        /// Starts with English and copies the content path from _utility once, so later changes to
        /// _utility.ContentPath are not seen unless PrintContentPath is set again.
        /// </summary>
        public SysConfig()
        {
            Language = Language.Eng;
            _printContentPath = _utility.ContentPath;
            

        }

        /// <summary>
        /// Joins product name and version with one space.
        /// </summary>
        public string Version
        {
            get { return _utility.ProductName + " " + _utility.Version; }
        }

        /// <summary>
        /// Chosen license type; when Trial, RegCode and CompanyName ignore their stored values, and
        /// Save passes the mode itself to SaveRegType.
        /// </summary>
        public LisenseMode LisenseMode { get; set; }

        private string _regCode;

        public string RegCode
        {
            get
            {
                // Trial installs never carry a registration code, so Save's InitRegCode receives
                // an empty string whatever was typed.
                if (LisenseMode == LisenseMode.Trial) return string.Empty;

                return _regCode;
            }
            set { _regCode = value; }
        }

        private string _companyName;

        public string CompanyName
        {
            get
            {
                // Trial installs register under the fixed name "Trial Version" instead of the
                // entered company.
                if (LisenseMode == LisenseMode.Trial) return "Trial Version";

                return _companyName;
            }
            set { _companyName = value; }
        }

        public Language Language { get; set; }

        /// <summary>
        /// New makes Save call CreateDataBase; any other value makes it call UpdateDataBase.
        /// </summary>
        public DataBaseInstallMode DataBaseInstallMode { get; set; }

        /// <summary>
        /// Selects the connection-string format, the connection test and the DBType tag written to
        /// the INI; only SqlServer and MySql are handled.
        /// </summary>
        public DataBaseType DataBaseType { get; set; }

        /// <summary>
        /// Set only by a successful CheckDbConnect and bound to the full product-database string;
        /// IsDbExist and Save dereference it, so calling them before such a check throws
        /// NullReferenceException.
        /// </summary>
        private DbUtilityBase _dbUtilityBase;

        /// <summary>
        /// Built fresh on every read from the current fields, so changing server or credentials
        /// after CheckDbConnect changes what the INI gets but not the string already held by
        /// _dbUtilityBase.
        /// </summary>
        public string DataBaseConnStr
        {
            
            get
            {
                // The database name comes from _utility, not from user input, and fills the
                // catalog or database slot in both formats.
                string dataBaseName = _utility.DbName;
                switch (DataBaseType)
                {
                    case DataBaseType.SqlServer:
                        // Format slot 2 is the server and slot 3 the catalog: server "db1", user
                        // "sa", password "pw" give "Password=pw;Persist Security Info=True;User
                        // ID=sa;Initial Catalog=<DbName>;Data Source=db1". The outer Format with
                        // "{0}" returns the inner string unchanged.
                        return string.Format("{0}", string.Format("Password={0};Persist Security Info=True;User ID={1};Initial Catalog={3};Data Source={2}", DataBasePassword, DataBaseUserName, DataBaseServerName, dataBaseName));
                    case DataBaseType.MySql:
                        // The ODBC form the shared layer reads (as scripts/setup-install.sh writes it).
                        return string.Format("Driver={0};Server={1};Port={2};Database={3};Uid={4};Pwd={5};Option=3;", DataBaseDriver, DataBaseServerName, DataBasePort, dataBaseName, DataBaseUserName, DataBasePassword);

                }
                // Any type other than the two above yields an empty string, which then fails the
                // connection check and is written as an empty ConnectString.
                return "";
            }
        }

        public string DataBaseServerName { get; set; }

        public string DataBaseUserName { get; set; }

        public string DataBasePassword { get; set; }

        /// <summary>
        /// Used only by the MySql string; this property has no default, so zero is written as
        /// "Port=0".
        /// </summary>
        public int DataBasePort { get; set; }

        /// <summary>
        /// ODBC driver name, placed verbatim after "Driver=" in the MySql string.
        /// </summary>
        public string DataBaseDriver { get; set; }

        /// <summary>
        /// IIS turns on the virtual directory setup and the IIS shortcut URL; any other mode writes
        /// IISEnable=N and uses the CassiniPort URL.
        /// </summary>
        public WebServerMode WebServerMode { get; set; }

        private string _iisVirtualDirectory;

        public string IISVirtualDirectory
        {
            get
            {
                // Null or empty falls back to the path from _utility, and to "PrintUsage" only
                // when that is null; the result also names the IIS app pool as "pu" plus this
                // value.
                if (string.IsNullOrEmpty(_iisVirtualDirectory))
                    return _utility.IISVirtualPath ?? "PrintUsage";
                return _iisVirtualDirectory;
            }
            set { _iisVirtualDirectory = value; }
        }

        private int _cassiniPort;

        public int CassiniPort
        {
            get
            {
                // Zero means unset and yields 8090, so assigning 0 restores the default; negative
                // values pass through unchanged.
                if (_cassiniPort == 0)
                    return 8090;
                return _cassiniPort;
            }
            set { _cassiniPort = value; }
        }

        /// <summary>
        /// Always the local host name from DNS, so the center server is taken to be the machine
        /// running this wizard; it has no setter.
        /// </summary>
        public string CenterName // -- center server
        {
            get { return Dns.GetHostName(); }
        }

        private int _centerPort;

        public int CenterPort
        {
            get
            {
                // Same zero-means-default rule as CassiniPort, here 8300; the value goes to the
                // INI and into the client URL.
                if (_centerPort != 0)
                    return _centerPort;
                return 8300;
            }
            set { _centerPort = value; }
        }

        private string _centerIP;
        public string CenterIP 
        {
            get
            { 
                // Null is turned into an empty string, so SaveIniConfig can call ToString on the
                // result without a null check.
                if (!string.IsNullOrEmpty(_centerIP))
                    return _centerIP;
                return "";

            }
            set
            {
                _centerIP = value;
            }
        }
        

        /// <summary>
        /// Fixed at 8600 with no setter; written to the INI's ICCard section.
        /// </summary>
        public int ICCardPort
        {
            get
            {
                return 8600;
            }
        }

        private int _uServicePort;

        public int UServicePort
        {
            get
            {
                // Zero gives 8082.
                if (_uServicePort != 0)
                    return _uServicePort;
                return 8082;
            }
            set { _uServicePort = value; }
        }

        private int _lpdServerPort;

        public int LpdServerPort
        {
            get
            {
                // Zero gives 8081.
                if (_lpdServerPort != 0)
                    return _lpdServerPort;
                return 8081;
            }
            set { _lpdServerPort = value; }
        }

        private int _httpServerPort;

        public int HttpServerPort
        {
            get
            {
                // Zero gives 8100.
                if (_httpServerPort != 0)
                    return _httpServerPort;
                return 8100;
            }
            set { _httpServerPort = value; }
        }


        private string _printContentPath;

        /// <summary>
        /// No default logic here; the constructor seeds it, and whatever was set last is written to
        /// the INI's Content section.
        /// </summary>
        public string PrintContentPath
        {
            get { return _printContentPath; }
            set { _printContentPath = value; }
        }

        /// <summary>
        /// Resource path into this assembly, with one image folder per product name, pointing at
        /// the embedded Logo.BMP.
        /// </summary>
        public string LogoPath
        {
            get { return "/VelveTia.Wizard;component/Resources/Images/" + _utility.ProductName + "/Logo.BMP"; }
        }

        /// <summary>
        /// Same product folder as LogoPath, pointing at the icon file.
        /// </summary>
        public string IcoPath
        {
            get { return "/VelveTia.Wizard;component/Resources/Images/" + _utility.ProductName + "/PrintUsage.ico"; }
        }


        /// <summary>
        /// Returns false without connecting when server or user name is empty; the password may be
        /// empty. On success it replaces any earlier _dbUtilityBase, and on failure it leaves the
        /// earlier one in place.
        /// </summary>
        public bool CheckDbConnect()
        {
            switch (DataBaseType)
            {
                case DataBaseType.SqlServer:
                    if (string.IsNullOrEmpty(DataBaseServerName) || string.IsNullOrEmpty(DataBaseUserName)) return false;
                    // Swaps the product catalog for master so the login and server can be tested
                    // before the product database exists, e.g. "Initial Catalog=<DbName>" becomes
                    // "Initial Catalog=master"; this is a plain text replace of that exact
                    // substring.
                    var connection = new SqlConnection(DataBaseConnStr.Replace(string.Format("Initial Catalog={0}", _utility.DbName), "Initial Catalog=master"));
                    try
                    {
                        connection.Open();
                        connection.Close();
                        // The utility gets the unmodified string, which targets the product
                        // database itself.
                        _dbUtilityBase = new MsSqlUtility(DataBaseConnStr);
                        return true;
                    }
                    catch
                    {
                        // Any exception, such as bad credentials or an unreachable server, becomes
                        // false with no message, so the caller cannot tell the cause.
                        return false;
                    }
                case DataBaseType.MySql:
                    // Driver, port and password are not checked here; a bad driver name surfaces
                    // only as a failed Open.
                    if (string.IsNullOrEmpty(DataBaseServerName) || string.IsNullOrEmpty(DataBaseUserName)) return false;
                    // information_schema opens while the product database is still missing.
                    var odbcConnection = new OdbcConnection(DataBaseConnStr.Replace(string.Format("Database={0}", _utility.DbName), "Database=information_schema"));
                    try
                    {
                        odbcConnection.Open();
                        odbcConnection.Close();
                        // As with SQL Server, the kept utility gets the full string naming the
                        // product database.
                        _dbUtilityBase = new MySqlUtility(DataBaseConnStr);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }


                    
            }
            return false;
        }

        /// <summary>
        /// Delegates to the utility made by the last successful CheckDbConnect.
        /// </summary>
        public bool IsDbExist()
        {
            return _dbUtilityBase.DbExist();
        }

        /// <summary>
        /// The order matters: the database must be created or updated before registration data is
        /// written into it, and the INI and client file are written before the services restart, so
        /// they start against the new settings. Exceptions from the database calls are not caught
        /// here and stop the remaining steps.
        /// </summary>
        public void Save()
        {
            if (DataBaseInstallMode == DataBaseInstallMode.New)
            {
                _dbUtilityBase.CreateDataBase();
            }
            else
            {
                _dbUtilityBase.UpdateDataBase();
            }

            // In Trial mode these two getters yield an empty code and "Trial Version".
            _dbUtilityBase.InitRegCode(RegCode, CompanyName);
            _dbUtilityBase.SaveRegType(LisenseMode);

            SaveIniConfig();

            WriteConfigForClient();

            // Each restart waits up to 20 seconds to stop and 20 to start, for six services, so up
            // to about four minutes; it runs on its own thread so Save returns at once. The thread
            // is not a background thread, so the process stays alive until it ends.
            var t = new Thread(ReStartAllService);
            t.Start();

        }

        /// <summary>
        /// Writes to bin\SysConfig.ini under the install path; between the IIS keys and the
        /// database keys it also creates the IIS site, grants folder rights and rewrites the
        /// shortcut.
        /// </summary>
        private void SaveIniConfig()
        {

            var iniFile = _utility.InstallPath + @"\bin\SysConfig.ini";
            // Y or N depending on whether IIS mode is chosen; the virtual path and Cassini port
            // are written in both modes.
            _utility.IniWriteValue(iniFile, "IIS", "IISEnable", WebServerMode == WebServerMode.IIS ? "Y" : "N");
            _utility.IniWriteValue(iniFile, "IIS", "IISVirtualPath", IISVirtualDirectory);
            _utility.IniWriteValue(iniFile, "IIS", "CassiniPort", CassiniPort.ToString());

            if (WebServerMode == WebServerMode.IIS)
            {
                // The result is ignored; CreateWebSite reports success or failure to the user
                // itself through message boxes.
                CreateWebSite();
            }


            CleanReportImages();
            ReWriteShotcut();

            switch (DataBaseType)
            {
                case DataBaseType.SqlServer:
                    // The INI stores a type tag rather than the enum name; an unknown type writes
                    // no DBType key at all.
                    _utility.IniWriteValue(iniFile, "DataBase", "DBType", "2000");
                    break;
                case DataBaseType.MySql:
                    _utility.IniWriteValue(iniFile, "DataBase", "DBType", "MySql");
                    break;

            }


            

            // The same string DataBaseConnStr builds now, credentials included; it is empty for an
            // unknown type.
            _utility.IniWriteValue(iniFile, "DataBase", "ConnectString", DataBaseConnStr);

            // CenterIP is empty when unset; MasterServer is always this machine's host name.
            _utility.IniWriteValue(iniFile, "PrintCenter", "MasterServerIP", CenterIP.ToString());
            _utility.IniWriteValue(iniFile, "PrintCenter", "MasterServer", CenterName);
            _utility.IniWriteValue(iniFile, "PrintCenter", "MasterServerPort", CenterPort.ToString());

            _utility.IniWriteValue(iniFile, "ICCard", "ICCardPort", ICCardPort.ToString());

            _utility.IniWriteValue(iniFile, "PrintServer", "UservicePort", UServicePort.ToString());
            _utility.IniWriteValue(iniFile, "PrintServer", "LPDServerPort", LpdServerPort.ToString());
            _utility.IniWriteValue(iniFile, "PrintServer", "HttpServerPort", HttpServerPort.ToString());
            // The log level is fixed and is not taken from any property.
            _utility.IniWriteValue(iniFile, "PrintServer", "LPDServerLogLevel", "ALL");

            _utility.IniWriteValue(iniFile, "Content", "PrintContentPath", PrintContentPath);

        }



        /// <summary>
        /// 创建虚拟站点
        /// </summary>
        private bool CreateWebSite()
        {
            // Creates or reuses an app pool on IIS newer than version 6, then recreates the
            // virtual directory under the first web site (W3SVC/1). On version 6 or lower, a
            // version lookup error, or an app pool failure, it writes script maps instead. Returns
            // true after showing the success box; any exception from the directory steps shows the
            // failure box and returns false.
            try
            {
                string siteName = IISVirtualDirectory;
                bool isSetAppPoolName = false;
                // For example, the default "PrintUsage" gives the pool "puPrintUsage".
                string appPoolName = "pu" + siteName;
                string output = "";

                #region 创建应用程序池


                try
                {
                    string errorMsg = "";
                    string version = GetIisVersion(out errorMsg);

                    // A version lookup failure is shown to the user but does not stop setup; it
                    // only selects the script-map path.
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        MessageBox.Show(errorMsg);
                        isSetAppPoolName = false;
                    }
                    else
                    {
                        int versionNum;
                        // A non-numeric version also falls back to script maps.
                        if (!int.TryParse(version, out versionNum))
                        {
                            isSetAppPoolName = false;
                        }

                        else if (versionNum > 6) //如果IIS版本大于6则创建应用程序池
                        {
                            // If this throws, the catch below shows the app-pool error and setup
                            // still goes on with the virtual directory, using script maps.
                            output = CreateOsaAppPool(appPoolName);
                            isSetAppPoolName = true;
                        }
                        else
                        {
                            isSetAppPoolName = false;
                        }
                    }

                }
                catch (Exception ex1)
                {
                    MessageBox.Show(string.Format(Strings.WizardView_WebServer_CreateAppPoolError, appPoolName, ex1.Message));
                    isSetAppPoolName = false;
                }

                #endregion

                var rootVirDir = new DirectoryEntry("IIS://localhost/W3SVC/1/ROOT");
                // Any existing child with the same name is deleted first so the Add below starts
                // from a fresh entry; a failed delete is ignored.
                foreach (DirectoryEntry c in rootVirDir.Children)
                {
                    if (c.Name == siteName)
                    {
                        try
                        {
                            rootVirDir.Invoke("Delete", new[] { c.SchemaClassName, siteName });
                            rootVirDir.CommitChanges();

                        }
                        catch (Exception)
                        {
                            
                        }
                        
                    }
                }

                // The directory points at the Avalon folder under the install path, and AppCreate
                // turns it into an application root before its name and pool are set.
                var printUsageVirDir = rootVirDir.Children.Add(siteName, "IIsWebVirtualDir");
                printUsageVirDir.Properties["Path"][0] = _utility.InstallPath + "\\Avalon";
                printUsageVirDir.Invoke("AppCreate", new object[] { true });
                printUsageVirDir.Properties["AppFriendlyName"][0] = siteName;
                // A pool is assigned only when CreateOsaAppPool returned normally; otherwise the
                // list from AddScriptArray replaces the directory's ScriptMaps.
                if (isSetAppPoolName)
                {
                    printUsageVirDir.Properties["AppPoolId"][0] = appPoolName;
                }
                else
                {
                    var scriptMap = (object[])printUsageVirDir.InvokeGet("ScriptMaps");

                    var allExtension = new StringBuilder();
                    foreach (var s in scriptMap)
                    {
                        allExtension.Append(s + "\r\n");
                    }

                    var scriptMaps = AddScriptArray();
                    printUsageVirDir.Properties["ScriptMaps"].Value = scriptMaps.ToArray();
                }
                printUsageVirDir.CommitChanges();

                // output holds the app-pool text when a pool was configured, otherwise it is
                // empty, followed by the success message.
                MessageBox.Show( output +"\r\n"+Strings.WizardView_WebServer_CreateVirtualPathSuccessful, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return true;


            }
            catch
            {
                MessageBox.Show(Strings.WizardView_WebServer_CreateVirtualPathFailed);
                return false;
            }



        }

        /// <summary>
        /// Creates the pool through ADSI only when absent, then on every call sets .NET v4.0,
        /// integrated pipeline, 32-bit on 64-bit Windows and the LocalSystem identity through
        /// ServerManager, so an existing pool with this name is reconfigured. Returns the creation
        /// notice, if any, followed by a summary of those settings.
        /// </summary>
        private string CreateOsaAppPool(string AppPoolName)
        {
            string output = "";
            if (!IsAppPoolName(AppPoolName))
            {
                var iisAppPool = new DirectoryEntry("IIS://localhost/W3SVC/AppPools");

                var childAppPool = iisAppPool.Children.Add(AppPoolName, "IIsApplicationPool");
                childAppPool.CommitChanges();
                output = Strings.WizardView_WebServer_CreateAppPoolSuccessful;
            }
            
            // ServerManager is created after the ADSI commit, so the pool made above is among its
            // ApplicationPools.
            var sm = new ServerManager();
            sm.ApplicationPools[AppPoolName].ManagedRuntimeVersion = "v4.0";
            sm.ApplicationPools[AppPoolName].ManagedPipelineMode = ManagedPipelineMode.Integrated;
            sm.ApplicationPools[AppPoolName].Enable32BitAppOnWin64 = true;
            sm.ApplicationPools[AppPoolName].ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
            sm.CommitChanges();

            // The values are read back after the commit, so the message shows what ServerManager
            // holds rather than the constants set above.
            output += string.Format(Strings.WizardView_WebServer_CreateAppPoolResult, sm.ApplicationPools[AppPoolName].ManagedPipelineMode.ToString(),
                sm.ApplicationPools[AppPoolName].ManagedRuntimeVersion,
                sm.ApplicationPools[AppPoolName].Enable32BitAppOnWin64.ToString(),
                sm.ApplicationPools[AppPoolName].ProcessModel.IdentityType.ToString());

            return output;
        }


        /// <summary>
        /// Linear, case-sensitive scan of pool names; on any error it shows the message and returns
        /// false, which makes CreateOsaAppPool try to create the pool.
        /// </summary>
        private bool IsAppPoolName(string AppPoolName)
        {
            try
            {
                bool NameIsExist = false;
                //得到所以的应用程序池
                var iisAppPool = new DirectoryEntry("IIS://localhost/W3SVC/AppPools");
                foreach (DirectoryEntry child in iisAppPool.Children)
                {
                    //用指定的应用程序池的名称与现有池名逐一比较
                    if (child.Name.Equals(AppPoolName))
                    {
                        NameIsExist = true;
                    }
                }

                return NameIsExist;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads MajorIISVersionNumber from the IIS info node as text. On any error, including a
        /// missing value, it returns an empty string and puts the exception message in errorMsg,
        /// which the caller treats as the failure signal.
        /// </summary>
        private string GetIisVersion(out string errorMsg)
        {
            try
            {
                errorMsg = "";
                var directoryEntry = new DirectoryEntry("IIS://localhost/W3SVC/INFO");

                var version = directoryEntry.Properties["MajorIISVersionNumber"].Value;
                return version.ToString();
            }
            catch (Exception ex)
            {
                errorMsg =ex.Message;
                return "";
            }
        }

        /// <summary>
        /// The same virtual directory steps as CreateWebSite, but always with script maps and no
        /// app pool, and every error is swallowed with no message or return value.
        /// </summary>
        private void CreateWebSiteOld()
        {
            try
            {
                var installPath = _utility.InstallPath;
                var rootVirDir = new DirectoryEntry("IIS://localhost/W3SVC/1/ROOT");
                foreach (DirectoryEntry c in rootVirDir.Children)
                {
                    if (c.Name == IISVirtualDirectory)
                    {
                        try
                        {
                            rootVirDir.Invoke("Delete", new[] { c.SchemaClassName, IISVirtualDirectory });
                            rootVirDir.CommitChanges();
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                var printUsageVirDir = rootVirDir.Children.Add(IISVirtualDirectory, "IIsWebVirtualDir");
                printUsageVirDir.Properties["Path"][0] = installPath + "\\Avalon";
                printUsageVirDir.Invoke("AppCreate", new object[] { true });
                printUsageVirDir.Properties["AppFriendlyName"][0] = IISVirtualDirectory;
                var scriptMap = (object[])printUsageVirDir.InvokeGet("ScriptMaps");

                var allExtension = new StringBuilder();
                foreach (var s in scriptMap)
                {
                    allExtension.Append(s + "\r\n");
                }

                var scriptMaps = AddScriptArray();
                printUsageVirDir.Properties["ScriptMaps"].Value = scriptMaps.ToArray();

                printUsageVirDir.CommitChanges();
            }
            catch
            {

            }
        }

        private void ReWriteShotcut()
        {
            var shortcavut = Path.Combine(_utility.InstallPath, "bin", (_utility.ProductName + ".url"));
            var url = WebServerMode == WebServerMode.IIS ? string.Format("http://localhost/{0}/", IISVirtualDirectory)
                : string.Format("http://localhost:{0}/", CassiniPort);
            _utility.IniWriteValue(shortcavut, "InternetShortcut", "URL", url);
        }


        /// <summary>
        /// 重新启动全部服务
        /// </summary>
        private void ReStartAllService()
        {
            // Services restart one at a time in this order; each call scans all installed
            // services, and a name that is not installed is skipped without error.
            RestartService(string.Format("{0}", "PrintCassiniServer"));
            RestartService(string.Format("{0}", "PrintDataSvc"));
            RestartService(string.Format("{0}", "PrintHttpSVC"));
            RestartService(string.Format("{0}", "PrintMonitorSVC"));
            RestartService(string.Format("{0}", "PrintSchedule"));
            RestartService(string.Format("{0}", "PrinterStatusMonitorSVC"));
        }

        /// <summary>
        /// 重启一个服务
        /// </summary>
        /// <param name="serviceName"></param>
        private void RestartService(string serviceName)
        {
            // Matching is an exact, case-sensitive comparison on ServiceName.
            var services = ServiceController.GetServices();
            foreach (var service in services)
            {
                if (service.ServiceName == serviceName)
                {
                    try
                    {
                        // A running service is stopped and awaited first, and one in any other
                        // state goes straight to Start; any exception, including a 20-second
                        // WaitForStatus timeout, is swallowed and the service is left as it is.
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));
                        }

                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 20));
                    }
                    catch
                    {
                        
                    }
                }
            }


        }

        private void WriteConfigForClient()
        {
            try
            {
                var filepath = string.Format(@"{0}\Avalon\Download\CabClient.exe", _utility.InstallPath);
                if (File.Exists(filepath))
                {
                    var fileContent = new Char[250];
                    var fs = new FileStream(filepath, FileMode.Append, FileAccess.Write);
                    var cofigContent = string.Format(@"http://{0}:{1}/ClientService/", CenterName, CenterPort);
                    // A StreamWriter made without an encoding writes UTF-8, so the URL characters
                    // take one byte each for ASCII text, as do the nulls.
                    var sr = new StreamWriter(fs);
                    var cs = cofigContent.ToCharArray();
                    // A URL longer than 250 characters makes this copy throw, and the catch below
                    // drops the write.
                    for (var i = 0; i < cs.Length; i++)
                    {
                        fileContent[i] = cs[i];
                    }
                    sr.Write(fileContent, 0, fileContent.Length);
                    sr.Close();
                    fs.Close();
                }
            }
            catch
            {
                
            }


        }

        /// <summary>
        /// 设置报表图片目录权限
        /// </summary>
        private void CleanReportImages()
        {
            // Deletes nothing: it makes sure the ChartImages and Export folders under Avalon exist
            // and gives IIS_IUSRS modify rights on both.
            string chartImagePath = Path.Combine(_utility.InstallPath, "Avalon\\ChartImages\\");
            string exportImaPath = Path.Combine(_utility.InstallPath, "Avalon\\Export\\");

            ModifyAccessRule(chartImagePath);
            ModifyAccessRule(exportImaPath);
        }

        /// <summary>
        /// 修改指定目录权限
        /// </summary>      
        private void ModifyAccessRule(string path)
        {
            // Creates the folder if missing, then adds an Allow rule granting Modify to IIS_IUSRS.
            // ObjectInherit without ContainerInherit applies the right to the folder and to the
            // files in it, but not to subfolders. Any failure, such as lacking rights to change
            // the ACL, is swallowed.
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                var directInfo = new DirectoryInfo(path);
                DirectorySecurity ds = directInfo.GetAccessControl();
                var fileSystemAccessRule = new FileSystemAccessRule("IIS_IUSRS",
                FileSystemRights.Modify,
                InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

                ds.AddAccessRule(fileSystemAccessRule);
                directInfo.SetAccessControl(ds);
            }
            catch
            {

            }
        }

        private ArrayList AddScriptArray()
        {
            // Defaults to "c:" and replaces it with the first two characters of the system folder,
            // e.g. "C:\Windows\system32" gives "C:"; only the drive comes from the system, and the
            // folders below it are fixed text.
            string driver = "c:";
            try
            {
                //Dynamic location of directory
                driver = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2);
            }
            catch { }

            // Each entry is an extension, a handler DLL path, a numeric flag and an optional verb
            // list, separated by commas. The whole list replaces the directory's ScriptMaps, so a
            // mapping left out here is gone for that directory.
            var scriptArray = new ArrayList();
            scriptArray.Add(".asp," + driver + @"\WINDOWS\system32\inetsrv\asp.dll,5,GET,HEAD,POST,TRACE");
            scriptArray.Add(".cer," + driver + @"\WINDOWS\system32\inetsrv\asp.dll,5,GET,HEAD,POST,TRACE");
            scriptArray.Add(".cdx," + driver + @"\WINDOWS\system32\inetsrv\asp.dll,5,GET,HEAD,POST,TRACE");
            scriptArray.Add(".asa," + driver + @"\WINDOWS\system32\inetsrv\asp.dll,5,GET,HEAD,POST,TRACE");
            scriptArray.Add(".idc," + driver + @"\WINDOWS\system32\inetsrv\httpodbc.dll,5,OPTIONS,GET,HEAD,POST,PUT,DELETE,TRACE");
            scriptArray.Add(".shtm," + driver + @"\WINDOWS\system32\inetsrv\ssinc.dll,5,GET,POST");
            scriptArray.Add(".shtml," + driver + @"\WINDOWS\system32\inetsrv\ssinc.dll,5,GET,POST");
            scriptArray.Add(".stm," + driver + @"\WINDOWS\system32\inetsrv\ssinc.dll,5,GET,POST");
            scriptArray.Add(".asax," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ascx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ashx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".asmx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".aspx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".axd," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".vsdisco," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".rem," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".soap," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".config," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".cs," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".csproj," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".vb," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".vbproj," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".webinfo," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".licx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".resx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".resources," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".master," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".skin," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".compiled," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".browser," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".mdb," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".jsl," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".vjsproj," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".sitemap," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".msgx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ad," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".dd," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ldd," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".sd," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".cd," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".adprototype," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".lddprototype," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".sdm," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".sdmDocument," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ldb," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".mdf," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".ldf," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".java," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".exclude," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".refresh," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".xamlx," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".aspq," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".cshtm," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            // This entry and the .svc, .xoml and .rules entries carry no verb list.
            scriptArray.Add(".cshtml," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5");
            scriptArray.Add(".vbhtm," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".vbhtml," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            scriptArray.Add(".svc," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1");
            scriptArray.Add(".xoml," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,1");
            scriptArray.Add(".rules," + driver + @"\windows\microsoft.net\framework\v4.0.30319\aspnet_isapi.dll,5");

            return scriptArray;
        }


    }
}
