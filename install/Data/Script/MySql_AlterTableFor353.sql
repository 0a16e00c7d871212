-- Upgrade of an existing VelveTia database, read by the wizard's DbUtilityBase: one section per version, headed
-- by a line --[version], run when that version is newer than the one stored in RegInfo (F9, and F8 the build
-- date). Lines of a section are joined without a separator: one statement per line, no comments inside.
--[5.0]
CREATE TABLE IF NOT EXISTS RegInfo (RegID INT NOT NULL AUTO_INCREMENT, CompanyName VARCHAR(255) NULL, RegCode VARCHAR(2000) NULL, F8 VARCHAR(255) NULL, F9 VARCHAR(255) NULL, PRIMARY KEY (RegID)) DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS Settings (SettingID INT NOT NULL AUTO_INCREMENT, F0 VARCHAR(255) NULL, F1 VARCHAR(1000) NULL, F2 VARCHAR(255) NULL, F3 VARCHAR(255) NULL, F4 VARCHAR(255) NULL, F5 VARCHAR(255) NULL, F6 VARCHAR(255) NULL, F7 VARCHAR(255) NULL, F8 VARCHAR(255) NULL, F9 VARCHAR(255) NULL, F10 VARCHAR(255) NULL, PRIMARY KEY (SettingID)) DEFAULT CHARSET=utf8mb4;
