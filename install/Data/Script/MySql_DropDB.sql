-- Drops the VelveTia database before the wizard creates it anew. Statements are split on semicolons: none in comments.
DROP DATABASE IF EXISTS PrintUsage;
