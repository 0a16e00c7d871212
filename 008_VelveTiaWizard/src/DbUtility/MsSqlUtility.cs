/*
 * Performs DbUtilityBase's database tasks for SQL Server: building the database from script files,
 * running an update script, checking that it can be reached, and writing or reading the RegInfo
 * and Settings rows. Each method opens its own SqlConnection from the constructor's connection
 * string and closes it when its using block ends. Scripts are read by GetCommand, split on
 * semicolons and run statement by statement through ExecuteCommand. In the registration writes and
 * version reads, errors after the connection opens are swallowed, so a failed read yields 0.
 */
using System;
using System.Data.SqlClient;

namespace VelveTia.Wizard.DbUtility
{
    /// <summary>
    /// SQL Server setup through SqlClient, using the MsSql_* scripts under InstallPath\Data\Script.
    /// The counterpart of MySqlUtility.
    /// </summary>
    public class MsSqlUtility : DbUtilityBase
    {
        public MsSqlUtility(String connString)
            : base(connString)
        {
        }

        /// <summary>
        /// Drops and recreates the database on master, then builds tables and inserts seed data.
        /// </summary>
        public override void CreateDataBase()
        {
            // All four scripts must exist under InstallPath's Data\Script folder.
            string dropDbCmdPath = InstallPath + "\\Data\\Script\\MsSql_DropDB.sql";
            string createDbCmdPath = InstallPath + "\\Data\\Script\\MsSql_CreateDB.sql";
            string createTableCmdPath = InstallPath + "\\Data\\Script\\MsSql_CreateTable.sql";
            string insertDataCmdPath = InstallPath + "\\Data\\Script\\MsSql_InsertData.sql";

            var utility = new Utility();

            // master opens while the target database is missing; SysConfig builds
            // "Initial Catalog=<DbName>" into the connection string.
            using (var conn = new SqlConnection(ConnString.Replace(String.Format("Initial Catalog={0}", utility.DbName), "Initial Catalog=master")))
            {
                conn.Open();
                var cmd = new SqlCommand { Connection = conn };
                // Splitting on every semicolon requires that no statement holds a semicolon of its
                // own; empty pieces, such as after a trailing semicolon, are dropped. Dropping
                // runs before creating, so the create script starts without the old database.
                ExecuteCommand(cmd, GetCommand(dropDbCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                ExecuteCommand(cmd, GetCommand(createDbCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }

            // This connection names the target catalog, which exists only after the create script
            // has run, so tables and seed rows land in the new database.
            using (var conn = new SqlConnection(ConnString))
            {
                conn.Open();
                var cmd = new SqlCommand { Connection = conn };
                // Tables are built before the seed data is inserted into them.
                ExecuteCommand(cmd, GetCommand(createTableCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                ExecuteCommand(cmd, GetCommand(insertDataCmdPath).Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Applies the AlterTableFor353 script through the base class's CheckAndUpdateDatabase over
        /// a connection to the target database.
        /// </summary>
        public override void UpdateDataBase()
        {
            var alterTableCmdPath = InstallPath + "\\Data\\Script\\MsSql_AlterTableFor353.sql";

            using (var conn = new SqlConnection(ConnString))
            {
                conn.Open();
                CheckAndUpdateDatabase(new SqlCommand { Connection = conn }, alterTableCmdPath);
            }
        }

        /// <summary>
        /// Any failure to open, whether the server is unreachable, the database is missing or the
        /// login is refused, gives false alike.
        /// </summary>
        public override bool DbExist()
        {
            try
            {
                using (var conn = new SqlConnection(ConnString))
                {
                    conn.Open();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deleting every RegInfo row first leaves a single row, the one GetDbVersion and
        /// GetBuildDate read back with TOP 1; F8 gets BuildDate and F9 DbVersion.
        /// </summary>
        public override void InitRegCode(string regCode, string companyName)
        {
            using (var conn = new SqlConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new SqlCommand("DELETE FROM RegInfo", conn);
                    cmd.ExecuteNonQuery();

                    // The same command is reused with new text; the parameters are added only now,
                    // after the DELETE has run.
                    cmd.CommandText = "INSERT INTO RegInfo(CompanyName,RegCode,F8,F9) VALUES(@CompanyName,@RegCode,@F8,@F9)";
                    cmd.Parameters.AddWithValue("@CompanyName", companyName);
                    cmd.Parameters.AddWithValue("@RegCode", regCode);
                    cmd.Parameters.AddWithValue("@F8", BuildDate);
                    cmd.Parameters.AddWithValue("@F9", DbVersion);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Keeps one Settings row named RegType: F1 is "1" for RegDog and "0" for any other mode.
        /// </summary>
        public override void SaveRegType(LisenseMode lisenseMode)
        {
            using (var conn = new SqlConnection(ConnString))
            {
                conn.Open();
                try
                {
                    var cmd = new SqlCommand("DELETE FROM Settings WHERE F0='RegType'", conn);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "INSERT INTO Settings(F0,F1) VALUES (@F0,@F1)";
                    cmd.Parameters.AddWithValue("@F0", "RegType");
                    cmd.Parameters.AddWithValue("@F1", lisenseMode == LisenseMode.RegDog ? "1" : "0");
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
        }

        protected override decimal GetDbVersion()
        {
            return ReadRegInfo("SELECT TOP 1 F9 FROM RegInfo");
        }

        protected override decimal GetBuildDate()
        {
            return ReadRegInfo("SELECT TOP 1 F8 FROM RegInfo");
        }

        /// <summary>
        /// The stored value without its "V", or 0 when there is none.
        /// </summary>
        private decimal ReadRegInfo(string sql)
        {
            // A value of "V3.53" becomes "3.53" and then 3.53. An empty table makes ExecuteScalar
            // return null, and a NULL column gives an empty string; both throw inside the try and
            // return 0. A failed Open is outside the try and throws.
            using (var conn = new SqlConnection(ConnString))
            {
                conn.Open();
                try
                {
                    object result = new SqlCommand(sql, conn).ExecuteScalar();
                    return Convert.ToDecimal(result.ToString().Replace("V", ""));
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }
    }
}
