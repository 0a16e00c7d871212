/*
 * Implements the database helpers for MySQL over ODBC. CreateDataBase runs the drop and create
 * scripts through a connection to information_schema, then reconnects to the target database to
 * run the table and data scripts. UpdateDataBase hands one alter script to the base upgrade logic,
 * which reads the stored version and build date through GetDbVersion and GetBuildDate.
 * Registration values are written by delete-then-insert into RegInfo and Settings, and RegInfo's
 * F8 and F9 hold the build date and version that later upgrades compare against. Most database
 * errors are caught and ignored.
 */
using System;
using System.Data.Odbc;

namespace VelveTia.Wizard.DbUtility
{
    public class MySqlUtility : DbUtilityBase
    {
        public MySqlUtility(String connString)
            : base(connString)
        {
        }

        public override void CreateDataBase()
        {
            // Script paths are built under InstallPath in Data\Script with backslash separators.
            string dropDbCmdPath = InstallPath + "\\Data\\Script\\MySql_DropDB.sql";
            string createDbCmdPath = InstallPath + "\\Data\\Script\\MySql_CreateDB.sql";
            string createTableCmdPath = InstallPath + "\\Data\\Script\\MySql_CreateTable.sql";
            string insertDataCmdPath = InstallPath + "\\Data\\Script\\MySql_InsertData.sql";

            var utility = new Utility();

            //Drop Database
            using (var conn = new OdbcConnection(ConnString.Replace(String.Format("Database={0}", utility.DbName), "Database=information_schema")))
            {
                // Open sits outside the try, so a failure to connect here reaches the caller.
                conn.Open();
                try
                {
                    var cmd = new OdbcCommand { Connection = conn };
                    ExecuteCommand(cmd, GetCommand(dropDbCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    ExecuteCommand(cmd, GetCommand(createDbCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception )
                {                    
                }
            }

            //创建数据库结构
            using (var conn = new OdbcConnection(ConnString))
            {
                try
                {
                    conn.Open();
                    try
                    {
                        var cmd = new OdbcCommand { Connection = conn };
                        // Tables are created before the insert script runs, since the inserts need
                        // them.
                        ExecuteCommand(cmd, GetCommand(createTableCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                        ExecuteCommand(cmd, GetCommand(insertDataCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    catch (Exception )
                    {
                    }
                }
                finally
                {
                    if(conn!=null) conn.Dispose();
                }
            }
        }

        public override void UpdateDataBase()
        {
            // Only one alter script is used, and the stored version decides which of its sections
            // run.
            var alterTableCmdPath = InstallPath + "\\Data\\Script\\MySql_AlterTableFor353.sql";

            using (var conn = new OdbcConnection(ConnString))
            {
                conn.Open();
                // One command object is shared, and the base sets its text for each statement.
                var cmd = new OdbcCommand { Connection = conn }; 
                CheckAndUpdateDatabase(cmd, alterTableCmdPath);
            }
        }

        public override bool DbExist()
        {            
            // The database counts as existing when a connection with the full connection string
            // opens; any exception means false.
            var conn = new OdbcConnection(ConnString);

            try
            {
                conn.Open();
                conn.Close();
                return true;            
            }
            catch
            {
                return false;
            }            
        }

        public override void InitRegCode(string regCode, string companyName)
        {
            // Deleting first leaves RegInfo with a single row, which GetDbVersion and GetBuildDate
            // read with ExecuteScalar.
            string deleteCmd = "DELETE FROM RegInfo";
            string insertCmd = "INSERT INTO RegInfo(CompanyName,RegCode,F8,F9) VALUES(?,?,?,?)";

            using (var conn = new OdbcConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new OdbcCommand { Connection = conn };

                    cmd.CommandText = deleteCmd;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = insertCmd;
                    // ODBC binds "?" placeholders by position, so parameters are added in column
                    // order and their names do not matter.
                    cmd.Parameters.Add(new OdbcParameter("@CompanyName", companyName));
                    cmd.Parameters.Add(new OdbcParameter("@RegCode", regCode));
                    // F8 receives the build date taken from Utility, and F9 receives the DbVersion
                    // constant.
                    cmd.Parameters.Add(new OdbcParameter("@F8", BuildDate));
                    cmd.Parameters.Add(new OdbcParameter("@F9", DbVersion));
                    cmd.ExecuteNonQuery();
                }
                catch (Exception )
                {                    
                }
            }
        }

        public override void SaveRegType(LisenseMode lisenseMode)
        {
            // Only the RegType row is replaced; other Settings rows stay.
            string deleteCmd = "DELETE FROM Settings WHERE F0='RegType'";
            string insertCmd = "INSERT INTO Settings(F0,F1) VALUES (?,?)";

            using (var conn = new OdbcConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new OdbcCommand { Connection = conn };

                    cmd.CommandText = deleteCmd;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = insertCmd;
                    cmd.Parameters.Add(new OdbcParameter("@F0", "RegType"));
                    // Stores "1" for RegDog and "0" for every other mode.
                    cmd.Parameters.Add(new OdbcParameter("@F1", lisenseMode == LisenseMode.RegDog ? "1" : "0"));
                    cmd.ExecuteNonQuery();
                }
                catch (Exception )
                {
                }
            }
        }

        protected override decimal GetDbVersion()
        {
            const string sql = "SELECT F9 FROM RegInfo";

            using (var conn = new OdbcConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new OdbcCommand { Connection = conn, CommandText = sql };
                    object result = cmd.ExecuteScalar();
                    // "V5.0" becomes 5.0. When there is no row, ExecuteScalar returns null and
                    // ToString throws, which lands in the catch.
                    return Convert.ToDecimal(result.ToString().Replace("V", ""));
                }
                catch (Exception )
                {
                    // 0 stands for an unknown version; the base then runs every section keyed
                    // above 0.
                    return 0;
                }
            }
        }

        protected override decimal GetBuildDate()
        {
            const string sql = "SELECT F8 FROM RegInfo";

            using (var conn = new OdbcConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new OdbcCommand { Connection = conn, CommandText = sql };
                    object result = cmd.ExecuteScalar();
                    // Any read or parse failure returns 0, which makes the base compare by version
                    // alone.
                    return Convert.ToDecimal(result.ToString().Replace("V", ""));
                }
                catch (Exception )
                {
                    return 0;
                }
            }
        }  
    }
}
