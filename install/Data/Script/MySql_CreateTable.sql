-- Tables of the VelveTia database (MariaDB/MySQL). Statements are split on semicolons: none in comments.

CREATE TABLE IF NOT EXISTS Users (
    UserID INT NOT NULL AUTO_INCREMENT,
    GroupID INT NOT NULL DEFAULT 0,
    ConfigID INT NOT NULL DEFAULT 0,
    UserName VARCHAR(255) NULL,
    UserFullName VARCHAR(255) NULL,
    UserPassword VARCHAR(255) NULL,
    UserEmail VARCHAR(255) NULL,
    UserType VARCHAR(255) NULL,
    CardID VARCHAR(255) NULL,
    MFPLoginID VARCHAR(255) NULL,
    PINCode VARCHAR(255) NULL,
    IDNumber INT NOT NULL DEFAULT 0,
    IsDeleted VARCHAR(255) NULL,
    IsMonitored VARCHAR(255) NULL,
    IsSaveImg VARCHAR(255) NULL,
    IsManualAudit VARCHAR(255) NULL,
    IsClientAudit VARCHAR(255) NULL,
    IsAudit VARCHAR(255) NULL,
    IsCardAudit VARCHAR(255) NULL,
    IsFollowMe VARCHAR(255) NULL,
    IsReceiveNotify VARCHAR(255) NULL,
    IsUniversalDriverUserAudit VARCHAR(255) NULL,
    ClientLanguage VARCHAR(255) NULL,
    ClientIP VARCHAR(255) NULL,
    ClientHostName VARCHAR(255) NULL,
    ClientLoginStatus VARCHAR(255) NULL,
    TotalJobs DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalPages DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    CurrentQuota DECIMAL(18,4) NOT NULL DEFAULT 0,
    CurrentMonoCopyQuota DECIMAL(18,4) NOT NULL DEFAULT 0,
    CurrentMonoPrintQuota DECIMAL(18,4) NOT NULL DEFAULT 0,
    CurrentColorCopyQuota DECIMAL(18,4) NOT NULL DEFAULT 0,
    CurrentColorPrintQuota DECIMAL(18,4) NOT NULL DEFAULT 0,
    QuotaLastUpdate DATETIME NULL,
    LoginTimes INT NOT NULL DEFAULT 0,
    LoginIP VARCHAR(255) NULL,
    LoginDttm DATETIME NULL,
    SiteID VARCHAR(255) NULL,
    AddDate DATETIME NULL,
    UpdateDate DATETIME NULL,
    UpdateBy VARCHAR(255) NULL,
    UpdateIP VARCHAR(255) NULL,
    UpdateDttm DATETIME NULL,
    Uda01 VARCHAR(255) NULL,
    Uda02 VARCHAR(255) NULL,
    PRIMARY KEY (UserID)
) DEFAULT CHARSET=utf8mb4;

-- Groups: GroupsBLL.GetTempGroup returns the group named TempGroup (seeded).
CREATE TABLE IF NOT EXISTS Groups (
    GroupID INT NOT NULL AUTO_INCREMENT,
    GroupName VARCHAR(255) NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    ParentID INT NOT NULL DEFAULT 0,
    IsClientAudit VARCHAR(255) NULL,
    TotalJobs INT NOT NULL DEFAULT 0,
    TotalPages DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    Uda01 VARCHAR(255) NULL,
    Uda02 VARCHAR(255) NULL,
    Uda03 VARCHAR(255) NULL,
    Uda04 VARCHAR(255) NULL,
    Uda05 VARCHAR(255) NULL,
    PRIMARY KEY (GroupID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Printers (
    PrinterID INT NOT NULL AUTO_INCREMENT,
    ServerID INT NOT NULL DEFAULT 0,
    ConfigID INT NOT NULL DEFAULT 0,
    PrinterName VARCHAR(255) NULL,
    PrinterIP VARCHAR(255) NULL,
    PrinterType VARCHAR(255) NULL,
    PrinterGroupID VARCHAR(255) NULL,
    IsVirtual VARCHAR(255) NULL,
    MfpSerialNumber VARCHAR(255) NULL,
    KMPassword VARCHAR(255) NULL,
    CardReaderURI VARCHAR(255) NULL,
    DPI INT NOT NULL DEFAULT 0,
    IsCardLogin VARCHAR(255) NULL,
    IsCardAudit VARCHAR(255) NULL,
    IsFollowMe VARCHAR(255) NULL,
    IsClientAudit VARCHAR(255) NULL,
    PRIMARY KEY (PrinterID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Servers (
    ServerID INT NOT NULL AUTO_INCREMENT,
    ServerName VARCHAR(255) NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    IsMonitored VARCHAR(255) NULL,
    BatServer VARCHAR(255) NULL,
    HostIP VARCHAR(255) NULL,
    Uda01 VARCHAR(255) NULL,
    Uda02 VARCHAR(255) NULL,
    Uda03 VARCHAR(255) NULL,
    Uda04 VARCHAR(255) NULL,
    Uda05 VARCHAR(255) NULL,
    Uda06 VARCHAR(255) NULL,
    HttpServerPort VARCHAR(255) NULL,
    PRIMARY KEY (ServerID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Configs (
    ConfigID INT NOT NULL AUTO_INCREMENT,
    ConfigName VARCHAR(255) NULL,
    ConfigType VARCHAR(255) NULL,
    IsDefault VARCHAR(255) NULL,
    RoleBase VARCHAR(255) NULL,
    PRIMARY KEY (ConfigID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ConfigFunction (
    ConfigFunctionID INT NOT NULL AUTO_INCREMENT,
    ConfigID INT NOT NULL DEFAULT 0,
    MonoPrint VARCHAR(255) NULL,
    ColorPrint VARCHAR(255) NULL,
    MonoCopy VARCHAR(255) NULL,
    ColorCopy VARCHAR(255) NULL,
    Scan VARCHAR(255) NULL,
    Fax VARCHAR(255) NULL,
    PRIMARY KEY (ConfigFunctionID)
) DEFAULT CHARSET=utf8mb4;

-- ConfigQuota: QuotaType D, W, M, Q or Y resets the user quota each period, N is no quota limit.
CREATE TABLE IF NOT EXISTS ConfigQuota (
    ConfigQuotaID INT NOT NULL AUTO_INCREMENT,
    ConfigID INT NOT NULL DEFAULT 0,
    QuotaType VARCHAR(255) NULL,
    QuotaValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    MonoPrintValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorPrintValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    MonoCopyValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorCopyValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (ConfigQuotaID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ConfigFee (
    ConfigFeeID INT NOT NULL AUTO_INCREMENT,
    ConfigID INT NOT NULL DEFAULT 0,
    NormalPurchase DECIMAL(18,4) NOT NULL DEFAULT 0,
    NormalColorPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    DoubleColorPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    GrayPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    OcrPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    A4OcrPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    A3OcrPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    NormalOCRPurchase DECIMAL(18,4) NOT NULL DEFAULT 0,
    BlackPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    FullColorPrice DECIMAL(18,4) NOT NULL DEFAULT 0,
    A3Price DECIMAL(18,4) NOT NULL DEFAULT 0,
    A4Price DECIMAL(18,4) NOT NULL DEFAULT 0,
    IsHD VARCHAR(255) NULL,
    PRIMARY KEY (ConfigFeeID)
) DEFAULT CHARSET=utf8mb4;

-- PrintLogs: a Param name Pu_X passed to PrintLogsBLL.GetPrintLogs means column X.
CREATE TABLE IF NOT EXISTS PrintLogs (
    JobID INT NOT NULL AUTO_INCREMENT,
    FunctionGUID VARCHAR(255) NULL,
    UserID INT NOT NULL DEFAULT 0,
    User VARCHAR(255) NULL,
    UserFullName VARCHAR(255) NULL,
    GroupID INT NOT NULL DEFAULT 0,
    GroupName VARCHAR(255) NULL,
    PrinterID INT NOT NULL DEFAULT 0,
    PrinterName VARCHAR(255) NULL,
    ServerID INT NOT NULL DEFAULT 0,
    PrinterServer VARCHAR(255) NULL,
    Computer VARCHAR(255) NULL,
    IP VARCHAR(255) NULL,
    Document VARCHAR(500) NULL,
    ImgFileName VARCHAR(255) NULL,
    LogType VARCHAR(255) NULL,
    TotalPages INT NOT NULL DEFAULT 0,
    MonoPages INT NOT NULL DEFAULT 0,
    ColorPages INT NOT NULL DEFAULT 0,
    Copies INT NOT NULL DEFAULT 0,
    Duplex VARCHAR(255) NULL,
    PaperSize VARCHAR(255) NULL,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    Status VARCHAR(255) NULL,
    ResultDesc VARCHAR(255) NULL,
    ProjectID VARCHAR(255) NULL,
    TransFlag VARCHAR(255) NULL,
    SubmitTime DATETIME NULL,
    Uda01 VARCHAR(255) NULL,
    PRIMARY KEY (JobID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS PrintLogsContent (
    ContentID INT NOT NULL AUTO_INCREMENT,
    Pu_JobID INT NOT NULL DEFAULT 0,
    Pu_Content LONGTEXT NULL,
    PRIMARY KEY (ContentID)
) DEFAULT CHARSET=utf8mb4;

-- PrintQueue: ID is the row key, QUEUE_ID the job GUID the print server sends, JOB_NUM its Windows job number.
CREATE TABLE IF NOT EXISTS PrintQueue (
    ID INT NOT NULL AUTO_INCREMENT,
    QUEUE_ID VARCHAR(255) NULL,
    QUEUE_TYPE VARCHAR(255) NULL,
    JOB_NUM VARCHAR(255) NULL,
    USERID INT NOT NULL DEFAULT 0,
    USER_NAME VARCHAR(255) NULL,
    PRINTERID INT NOT NULL DEFAULT 0,
    PRINTER_NAME VARCHAR(255) NULL,
    PRINT_SERVER VARCHAR(255) NULL,
    PROJECT_ID INT NOT NULL DEFAULT 0,
    PROJECT_NAME VARCHAR(255) NULL,
    DOCUMENT_TITLE VARCHAR(500) NULL,
    IP VARCHAR(255) NULL,
    SUBMIT_TIME DATETIME NULL,
    COLOR VARCHAR(255) NULL,
    COPIES INT NOT NULL DEFAULT 0,
    DUPLEX VARCHAR(255) NULL,
    TOTAL_PAGES INT NOT NULL DEFAULT 0,
    PAPER_SIZE VARCHAR(255) NULL,
    STATUS VARCHAR(255) NULL,
    Orientation VARCHAR(255) NULL,
    HasNInOne VARCHAR(255) NULL,
    PaperSource VARCHAR(255) NULL,
    NInOne VARCHAR(255) NULL,
    PageHeight VARCHAR(255) NULL,
    PageWidth VARCHAR(255) NULL,
    ActualCopies INT NOT NULL DEFAULT 0,
    ActualDuplex INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
) DEFAULT CHARSET=utf8mb4;

-- Settings: the key/value table that OptionBLL reads and writes. F0 is the key, F1 the value
-- (flags are Y or N), F2 to F10 only for the rows that hold several fields. The wizard writes RegType.
-- Keys read through the named OptionBLL getters:
--   EnableProject, EnableClient, EnableHA, EnableChargeOnlyOnProject   Y/N switches of the data server
--   IsDomainAuth               Y/N  users sign in against the domain
--   AuthMode                   USER or COMP, import and sign-in by user or by computer
--   CustomerCode               customer code of this install
--   MasterServerPrimaryIp, MasterServerSecondaryIp   address of the master (Solvimex) server
--   RegInfoEWBPath             URL format of the Solvimex web service, {0} is the master server address
--   OpenLdapAddress            OpenLDAP address given to Solvimex, empty for none
--   ChangeCardID               Y/N  card IDs are turned from decimal to 8 hex digits
--   UserNameBaseOnMFP          Y/N  the MFP login name is the user name
--   LargePaperSizes            comma list of the paper sizes that count as large
--   PauseJobOverTime           seconds a paused job may wait before it is denied
--   RefreshCardID, OriginalRefreshCardID   last card read by a card reader, formatted and raw
--   KonicaMinoltaAuthPort, KonicaMinoltaPullPrintPort, KonicaMinoltaScanPort, KonicaMinoltaJobManagementPort
--                              ports of the Konica Minolta panel services
--   AutoSyncStatus             Y/N  the user import runs by schedule
--   ImptMode                   1 keeps, 0 deletes users missing from the import source
--   PropNameOFCardId           directory attribute that holds the card ID
--   UpdateExistsUser           Y/N  the import updates users that exist
--   IsImportSubdomainData, ImportSubdomainNames, ImportSubdomainUsername, ImportSubdomainUserpwd
--                              import from sub-domains, their names (separated by semicolons), account and password
--   MultipleGroup              Y/N  the directory tree is imported as nested groups
-- Keys named by Constant members (the member value is the key):
--   RegType                    F1 0 for a registration code or trial, 1 for a dongle
--   AutoSyncTime, Impt_PeriodSet (F1 0 day, 1 week, 2 month, 3 quarter, 4 year), Impt_AutoSyncMode,
--   ImptHasException0-2, ImptDbInfo0-6, ImptTableCol0-5   user import settings (the F1 value)
--   CardReaderForCharge        F1 card reader address, F2 last card ID read there
--   FTPServer                  F1 host, F2 user, F3 password of the scan FTP server
--   ReportSummary              F1 to F10 of the report summary upload
--   TransferAndDelete          F1 period D, M or Y, F2 date of the last run
CREATE TABLE IF NOT EXISTS Settings (
    SettingID INT NOT NULL AUTO_INCREMENT,
    F0 VARCHAR(255) NULL,
    F1 VARCHAR(1000) NULL,
    F2 VARCHAR(255) NULL,
    F3 VARCHAR(255) NULL,
    F4 VARCHAR(255) NULL,
    F5 VARCHAR(255) NULL,
    F6 VARCHAR(255) NULL,
    F7 VARCHAR(255) NULL,
    F8 VARCHAR(255) NULL,
    F9 VARCHAR(255) NULL,
    F10 VARCHAR(255) NULL,
    PRIMARY KEY (SettingID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ProjectInfo (
    ProjectID INT NOT NULL AUTO_INCREMENT,
    ProjectName VARCHAR(255) NULL,
    TotalJobs INT NOT NULL DEFAULT 0,
    TotalPages DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ProjectUsers (
    ProjectUserID INT NOT NULL AUTO_INCREMENT,
    ProjectID INT NOT NULL DEFAULT 0,
    UserID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectUserID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS UserAgents (
    UserAgentID INT NOT NULL AUTO_INCREMENT,
    UserID INT NOT NULL DEFAULT 0,
    AgentUserID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (UserAgentID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Admins (
    AdminID INT NOT NULL AUTO_INCREMENT,
    AdminName VARCHAR(255) NULL,
    AdminPWD VARCHAR(255) NULL,
    PRIMARY KEY (AdminID)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS RegInfo (
    RegID INT NOT NULL AUTO_INCREMENT,
    CompanyName VARCHAR(255) NULL,
    RegCode VARCHAR(2000) NULL,
    F8 VARCHAR(255) NULL,
    F9 VARCHAR(255) NULL,
    PRIMARY KEY (RegID)
) DEFAULT CHARSET=utf8mb4;
