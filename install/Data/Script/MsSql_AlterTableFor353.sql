-- Upgrade of an existing VelveTia database, read by the wizard's DbUtilityBase: one section per version, headed
-- by a line --[version], run when that version is newer than the one stored in RegInfo (F9, and F8 the build
-- date). Lines of a section are joined without a separator: one statement per line, no comments inside.
--[5.0]
IF OBJECT_ID('RegInfo') IS NULL CREATE TABLE RegInfo (RegID INT IDENTITY(1,1) NOT NULL, CompanyName NVARCHAR(255) NULL, RegCode NVARCHAR(2000) NULL, F8 NVARCHAR(255) NULL, F9 NVARCHAR(255) NULL, PRIMARY KEY (RegID));
IF OBJECT_ID('Settings') IS NULL CREATE TABLE Settings (SettingID INT IDENTITY(1,1) NOT NULL, F0 NVARCHAR(255) NULL, F1 NVARCHAR(1000) NULL, F2 NVARCHAR(255) NULL, F3 NVARCHAR(255) NULL, F4 NVARCHAR(255) NULL, F5 NVARCHAR(255) NULL, F6 NVARCHAR(255) NULL, F7 NVARCHAR(255) NULL, F8 NVARCHAR(255) NULL, F9 NVARCHAR(255) NULL, F10 NVARCHAR(255) NULL, PRIMARY KEY (SettingID));
