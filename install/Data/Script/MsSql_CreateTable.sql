-- Tables of the VelveTia database (SQL Server, the counterpart of the MySql_ script). Statements are split on semicolons: none in comments.

CREATE TABLE Users (
    UserID INT IDENTITY(1,1) NOT NULL,
    GroupID INT NOT NULL DEFAULT 0,
    ConfigID INT NOT NULL DEFAULT 0,
    UserName NVARCHAR(255) NULL,
    UserFullName NVARCHAR(255) NULL,
    UserPassword NVARCHAR(255) NULL,
    UserEmail NVARCHAR(255) NULL,
    UserType NVARCHAR(255) NULL,
    CardID NVARCHAR(255) NULL,
    MFPLoginID NVARCHAR(255) NULL,
    PINCode NVARCHAR(255) NULL,
    IDNumber INT NOT NULL DEFAULT 0,
    IsDeleted NVARCHAR(255) NULL,
    IsMonitored NVARCHAR(255) NULL,
    IsSaveImg NVARCHAR(255) NULL,
    IsManualAudit NVARCHAR(255) NULL,
    IsClientAudit NVARCHAR(255) NULL,
    IsAudit NVARCHAR(255) NULL,
    IsCardAudit NVARCHAR(255) NULL,
    IsFollowMe NVARCHAR(255) NULL,
    IsReceiveNotify NVARCHAR(255) NULL,
    IsUniversalDriverUserAudit NVARCHAR(255) NULL,
    ClientLanguage NVARCHAR(255) NULL,
    ClientIP NVARCHAR(255) NULL,
    ClientHostName NVARCHAR(255) NULL,
    ClientLoginStatus NVARCHAR(255) NULL,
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
    LoginIP NVARCHAR(255) NULL,
    LoginDttm DATETIME NULL,
    SiteID NVARCHAR(255) NULL,
    AddDate DATETIME NULL,
    UpdateDate DATETIME NULL,
    UpdateBy NVARCHAR(255) NULL,
    UpdateIP NVARCHAR(255) NULL,
    UpdateDttm DATETIME NULL,
    Uda01 NVARCHAR(255) NULL,
    Uda02 NVARCHAR(255) NULL,
    PRIMARY KEY (UserID)
);

-- Groups: GroupsBLL.GetTempGroup returns the group named TempGroup (seeded).
CREATE TABLE Groups (
    GroupID INT IDENTITY(1,1) NOT NULL,
    GroupName NVARCHAR(255) NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    ParentID INT NOT NULL DEFAULT 0,
    IsClientAudit NVARCHAR(255) NULL,
    TotalJobs INT NOT NULL DEFAULT 0,
    TotalPages DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    Uda01 NVARCHAR(255) NULL,
    Uda02 NVARCHAR(255) NULL,
    Uda03 NVARCHAR(255) NULL,
    Uda04 NVARCHAR(255) NULL,
    Uda05 NVARCHAR(255) NULL,
    PRIMARY KEY (GroupID)
);

CREATE TABLE Printers (
    PrinterID INT IDENTITY(1,1) NOT NULL,
    ServerID INT NOT NULL DEFAULT 0,
    ConfigID INT NOT NULL DEFAULT 0,
    PrinterName NVARCHAR(255) NULL,
    PrinterIP NVARCHAR(255) NULL,
    PrinterType NVARCHAR(255) NULL,
    PrinterGroupID NVARCHAR(255) NULL,
    IsVirtual NVARCHAR(255) NULL,
    MfpSerialNumber NVARCHAR(255) NULL,
    KMPassword NVARCHAR(255) NULL,
    CardReaderURI NVARCHAR(255) NULL,
    DPI INT NOT NULL DEFAULT 0,
    IsCardLogin NVARCHAR(255) NULL,
    IsCardAudit NVARCHAR(255) NULL,
    IsFollowMe NVARCHAR(255) NULL,
    IsClientAudit NVARCHAR(255) NULL,
    PRIMARY KEY (PrinterID)
);

CREATE TABLE Servers (
    ServerID INT IDENTITY(1,1) NOT NULL,
    ServerName NVARCHAR(255) NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    IsMonitored NVARCHAR(255) NULL,
    BatServer NVARCHAR(255) NULL,
    HostIP NVARCHAR(255) NULL,
    Uda01 NVARCHAR(255) NULL,
    Uda02 NVARCHAR(255) NULL,
    Uda03 NVARCHAR(255) NULL,
    Uda04 NVARCHAR(255) NULL,
    Uda05 NVARCHAR(255) NULL,
    Uda06 NVARCHAR(255) NULL,
    PRIMARY KEY (ServerID)
);

CREATE TABLE Configs (
    ConfigID INT IDENTITY(1,1) NOT NULL,
    ConfigName NVARCHAR(255) NULL,
    ConfigType NVARCHAR(255) NULL,
    IsDefault NVARCHAR(255) NULL,
    RoleBase NVARCHAR(255) NULL,
    PRIMARY KEY (ConfigID)
);

CREATE TABLE ConfigFunction (
    ConfigFunctionID INT IDENTITY(1,1) NOT NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    MonoPrint NVARCHAR(255) NULL,
    ColorPrint NVARCHAR(255) NULL,
    MonoCopy NVARCHAR(255) NULL,
    ColorCopy NVARCHAR(255) NULL,
    Scan NVARCHAR(255) NULL,
    Fax NVARCHAR(255) NULL,
    PRIMARY KEY (ConfigFunctionID)
);

-- ConfigQuota: QuotaType D, W, M, Q or Y resets the user quota each period, N is no quota limit.
CREATE TABLE ConfigQuota (
    ConfigQuotaID INT IDENTITY(1,1) NOT NULL,
    ConfigID INT NOT NULL DEFAULT 0,
    QuotaType NVARCHAR(255) NULL,
    QuotaValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    MonoPrintValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorPrintValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    MonoCopyValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorCopyValue DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (ConfigQuotaID)
);

CREATE TABLE ConfigFee (
    ConfigFeeID INT IDENTITY(1,1) NOT NULL,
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
    IsHD NVARCHAR(255) NULL,
    PRIMARY KEY (ConfigFeeID)
);

-- PrintLogs: a Param name Pu_X passed to PrintLogsBLL.GetPrintLogs means column X.
CREATE TABLE PrintLogs (
    JobID INT IDENTITY(1,1) NOT NULL,
    FunctionGUID NVARCHAR(255) NULL,
    UserID INT NOT NULL DEFAULT 0,
    [User] NVARCHAR(255) NULL,
    UserFullName NVARCHAR(255) NULL,
    GroupID INT NOT NULL DEFAULT 0,
    GroupName NVARCHAR(255) NULL,
    PrinterID INT NOT NULL DEFAULT 0,
    PrinterName NVARCHAR(255) NULL,
    ServerID INT NOT NULL DEFAULT 0,
    PrinterServer NVARCHAR(255) NULL,
    Computer NVARCHAR(255) NULL,
    IP NVARCHAR(255) NULL,
    Document NVARCHAR(500) NULL,
    ImgFileName NVARCHAR(255) NULL,
    LogType NVARCHAR(255) NULL,
    TotalPages INT NOT NULL DEFAULT 0,
    MonoPages INT NOT NULL DEFAULT 0,
    ColorPages INT NOT NULL DEFAULT 0,
    Copies INT NOT NULL DEFAULT 0,
    Duplex NVARCHAR(255) NULL,
    PaperSize NVARCHAR(255) NULL,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    Status NVARCHAR(255) NULL,
    ResultDesc NVARCHAR(255) NULL,
    ProjectID NVARCHAR(255) NULL,
    TransFlag NVARCHAR(255) NULL,
    SubmitTime DATETIME NULL,
    Uda01 NVARCHAR(255) NULL,
    PRIMARY KEY (JobID)
);

CREATE TABLE PrintLogsContent (
    ContentID INT IDENTITY(1,1) NOT NULL,
    Pu_JobID INT NOT NULL DEFAULT 0,
    Pu_Content NVARCHAR(MAX) NULL,
    PRIMARY KEY (ContentID)
);

-- PrintQueue: ID is the row key, QUEUE_ID the job GUID the print server sends, JOB_NUM its Windows job number.
CREATE TABLE PrintQueue (
    ID INT IDENTITY(1,1) NOT NULL,
    QUEUE_ID NVARCHAR(255) NULL,
    QUEUE_TYPE NVARCHAR(255) NULL,
    JOB_NUM NVARCHAR(255) NULL,
    USERID INT NOT NULL DEFAULT 0,
    USER_NAME NVARCHAR(255) NULL,
    PRINTERID INT NOT NULL DEFAULT 0,
    PRINTER_NAME NVARCHAR(255) NULL,
    PRINT_SERVER NVARCHAR(255) NULL,
    PROJECT_ID INT NOT NULL DEFAULT 0,
    PROJECT_NAME NVARCHAR(255) NULL,
    DOCUMENT_TITLE NVARCHAR(500) NULL,
    IP NVARCHAR(255) NULL,
    SUBMIT_TIME DATETIME NULL,
    COLOR NVARCHAR(255) NULL,
    COPIES INT NOT NULL DEFAULT 0,
    DUPLEX NVARCHAR(255) NULL,
    TOTAL_PAGES INT NOT NULL DEFAULT 0,
    PAPER_SIZE NVARCHAR(255) NULL,
    STATUS NVARCHAR(255) NULL,
    Orientation NVARCHAR(255) NULL,
    HasNInOne NVARCHAR(255) NULL,
    PaperSource NVARCHAR(255) NULL,
    NInOne NVARCHAR(255) NULL,
    PageHeight NVARCHAR(255) NULL,
    PageWidth NVARCHAR(255) NULL,
    ActualCopies INT NOT NULL DEFAULT 0,
    ActualDuplex INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
);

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
CREATE TABLE Settings (
    SettingID INT IDENTITY(1,1) NOT NULL,
    F0 NVARCHAR(255) NULL,
    F1 NVARCHAR(1000) NULL,
    F2 NVARCHAR(255) NULL,
    F3 NVARCHAR(255) NULL,
    F4 NVARCHAR(255) NULL,
    F5 NVARCHAR(255) NULL,
    F6 NVARCHAR(255) NULL,
    F7 NVARCHAR(255) NULL,
    F8 NVARCHAR(255) NULL,
    F9 NVARCHAR(255) NULL,
    F10 NVARCHAR(255) NULL,
    PRIMARY KEY (SettingID)
);

CREATE TABLE ProjectInfo (
    ProjectID INT IDENTITY(1,1) NOT NULL,
    ProjectName NVARCHAR(255) NULL,
    TotalJobs INT NOT NULL DEFAULT 0,
    TotalPages DECIMAL(18,4) NOT NULL DEFAULT 0,
    TotalCost DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectID)
);

CREATE TABLE ProjectUsers (
    ProjectUserID INT IDENTITY(1,1) NOT NULL,
    ProjectID INT NOT NULL DEFAULT 0,
    UserID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectUserID)
);

CREATE TABLE UserAgents (
    UserAgentID INT IDENTITY(1,1) NOT NULL,
    UserID INT NOT NULL DEFAULT 0,
    AgentUserID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (UserAgentID)
);

CREATE TABLE Admins (
    AdminID INT IDENTITY(1,1) NOT NULL,
    AdminName NVARCHAR(255) NULL,
    AdminPWD NVARCHAR(255) NULL,
    PRIMARY KEY (AdminID)
);

CREATE TABLE RegInfo (
    RegID INT IDENTITY(1,1) NOT NULL,
    CompanyName NVARCHAR(255) NULL,
    RegCode NVARCHAR(2000) NULL,
    F8 NVARCHAR(255) NULL,
    F9 NVARCHAR(255) NULL,
    PRIMARY KEY (RegID)
);
