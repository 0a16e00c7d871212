-- Seed rows and settings of the VelveTia database. Statements are split on semicolons: none in comments.

-- Default configuration: every function allowed, no quota limit, no charge.
INSERT INTO Configs(ConfigID,ConfigName,ConfigType,IsDefault,RoleBase) VALUES (1,'Default','U','Y','');
INSERT INTO ConfigFunction(ConfigID,MonoPrint,ColorPrint,MonoCopy,ColorCopy,Scan,Fax) VALUES (1,'Y','Y','Y','Y','Y','Y');
INSERT INTO ConfigQuota(ConfigID,QuotaType) VALUES (1,'N');
INSERT INTO ConfigFee(ConfigID,IsHD) VALUES (1,'N');
-- The group that users without a group are imported into.
INSERT INTO Groups(GroupName,ConfigID,ParentID,IsClientAudit,Uda03) VALUES ('TempGroup',1,0,'N','1');
-- Registration: the row the wizard writes in trial mode (F8 build date, F9 database version).
INSERT INTO RegInfo(CompanyName,RegCode,F8,F9) VALUES ('Trial Version','','','V5.0');
-- Settings defaults (keys as listed above the Settings table).
INSERT INTO Settings(F0,F1) VALUES
    ('RegType','0'),
    ('EnableProject','N'),
    ('EnableClient','N'),
    ('EnableHA','N'),
    ('EnableChargeOnlyOnProject','N'),
    ('IsDomainAuth','N'),
    ('AuthMode','USER'),
    ('CustomerCode',''),
    ('MasterServerPrimaryIp','127.0.0.1'),
    ('MasterServerSecondaryIp',''),
    ('RegInfoEWBPath','http://{0}'),
    ('OpenLdapAddress',''),
    ('ChangeCardID','N'),
    ('UserNameBaseOnMFP','N'),
    ('LargePaperSizes','A3,B4'),
    ('PauseJobOverTime','43200'),
    ('KonicaMinoltaAuthPort','50010'),
    ('KonicaMinoltaPullPrintPort','50011'),
    ('KonicaMinoltaScanPort','50012'),
    ('KonicaMinoltaJobManagementPort','50013'),
    ('AutoSyncStatus','N'),
    ('ImptMode','1'),
    ('PropNameOFCardId',''),
    ('UpdateExistsUser','Y'),
    ('IsImportSubdomainData','N'),
    ('MultipleGroup','N');
-- KM plug-in: the scan FTP server (F1 host, F2 user, F3 password, anonymous when F2 is empty) and the SMTP server
-- scans are mailed through (F1 host, F2 port, F3 sender address, F4 user, F5 password).
INSERT INTO Settings(F0,F1,F2,F3) VALUES ('FTPServer','127.0.0.1','','');
INSERT INTO Settings(F0,F1,F2,F3) VALUES ('MailServer','127.0.0.1','25','velvetia@localhost');
-- Data server: the print server's envelope queue port and the client pop-up port (the normal queue's port is
-- Servers.HttpServerPort, 8082 when empty), the print-server agent's key (empty refuses every agent) and
-- version, the MFP card-login ports (Kyocera, Sharp) and the LDAP host users are checked against.
INSERT INTO Settings(F0,F1) VALUES
    ('EnvelopePrinterPort','8081'),
    ('ClientPort','8083'),
    ('AgentKey',''),
    ('AgentVersion','5.0'),
    ('KyoceraLoginPort','8088'),
    ('SharpLoginPort','8089'),
    ('DomainServer','localhost');
