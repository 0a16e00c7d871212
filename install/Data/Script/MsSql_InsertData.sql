-- Seed rows and settings of the VelveTia database (SQL Server, the counterpart of the MySql_ script). Statements are split on semicolons: none in comments.

-- Default configuration: every function allowed, no quota limit, no charge.
SET IDENTITY_INSERT Configs ON;
INSERT INTO Configs(ConfigID,ConfigName,ConfigType,IsDefault,RoleBase) VALUES (1,'Default','U','Y','');
SET IDENTITY_INSERT Configs OFF;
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
