-- Creates the VelveTia database (SQL Server, the counterpart of the MySql_ script). Statements are split on semicolons: none in comments.
IF DB_ID('PrintUsage') IS NULL CREATE DATABASE PrintUsage;
