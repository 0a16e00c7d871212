-- Drops the VelveTia database before the wizard creates it anew (SQL Server, the counterpart of the MySql_ script). Statements are split on semicolons: none in comments.
IF DB_ID('PrintUsage') IS NOT NULL ALTER DATABASE PrintUsage SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
IF DB_ID('PrintUsage') IS NOT NULL DROP DATABASE PrintUsage;
