using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using VelveTia.Tests;
using VelveTia.Wizard;
using VelveTia.Wizard.DbUtility;
using Xunit;

namespace VelveTia.Wizard.Tests
{
    /// <summary>
    /// The wizard's database part, as SysConfig.Save drives it: create or upgrade, the RegInfo and RegType rows, then the
    /// INI's connection string, which the shared layer opens. (Save's restart thread ends a Mono process, so the
    /// test takes Save's steps through SysConfig's own members.)
    /// </summary>
    public class MySqlUtilityTests
    {
        /// <summary>
        /// The wizard's database name is the INI ProductName and its scripts name that database: here both
        /// name this test's database. Must run before Utility is first touched (it reads the INI once).
        /// </summary>
        private static void PointInstallAtTestDatabase(TestInstall install)
        {
            string ini = install.InFolder("bin", "SysConfig.ini");
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("ProductName=PrintUsage", "ProductName=" + install.DbName + "\nBuildDate=20120101"));
            foreach (string script in Directory.GetFiles(install.InFolder("Data", "Script"), "MySql_*.sql"))
            {
                File.WriteAllText(script, File.ReadAllText(script).Replace("PrintUsage", install.DbName));
            }
        }

        private static int TableCount(TestInstall install)
        {
            return install.Query("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA=?", install.DbName).Rows[0][0] is long n ? (int)n : 0;
        }

        private static string RegType(TestInstall install)
        {
            DataTable rows = install.Query("SELECT F1 FROM Settings WHERE F0='RegType'");
            Assert.Equal(1, rows.Rows.Count);
            return (string)rows.Rows[0][0];
        }

        [Fact]
        public void CreatesUpgradesAndWritesTheLicenceRows()
        {
            TestInstall install = TestInstall.Current;
            PointInstallAtTestDatabase(install);
            // The database page set for MySQL (its Driver setter adds the braces): the connection test passes on
            // the server alone and gives Finish its MySqlUtility.
            var config = new SysConfig { DataBaseType = DataBaseType.MySql, DataBaseDriver = "{MySQL ODBC 5.1 Driver}", DataBaseServerName = "127.0.0.1", DataBasePort = 3306, DataBaseUserName = "velvetia", DataBasePassword = "velvetia" };
            Assert.Equal(install.DbName, new Utility().DbName);

            // Create: a missing database is found missing, then built from the scripts; an existing one is
            // dropped and built anew.
            install.Sql("DROP DATABASE " + install.DbName);
            Assert.True(config.CheckDbConnect());
            Assert.False(config.IsDbExist());
            var db = Assert.IsType<MySqlUtility>(typeof(SysConfig).GetField("_dbUtilityBase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(config));
            db.CreateDataBase();
            Assert.True(db.DbExist());
            string createTable = File.ReadAllText(install.InFolder("Data", "Script", "MySql_CreateTable.sql"));
            Assert.Equal(Regex.Matches(createTable, "CREATE TABLE").Count, TableCount(install));
            Assert.Equal("0", RegType(install));
            install.Sql("INSERT INTO Settings(F0,F1) VALUES ('Leftover','1')");
            db.CreateDataBase();
            Assert.Equal(0, install.Query("SELECT * FROM Settings WHERE F0='Leftover'").Rows.Count);

            // RegInfo keeps one row: company, code, the INI build date and the database version.
            db.InitRegCode("CODE-123", "ACME Ltd");
            db.InitRegCode(config.RegCode, config.CompanyName);
            DataTable reg = install.Query("SELECT CompanyName, RegCode, F8, F9 FROM RegInfo");
            Assert.Equal(1, reg.Rows.Count);
            Assert.Equal(new object[] { "Trial Version", "", "20120101", "V5.0" }, reg.Rows[0].ItemArray);

            // Finish's INI names this database in the ODBC form the shared layer opens.
            typeof(SysConfig).GetMethod("SaveIniConfig", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(config, null);
            Assert.Contains("ConnectString=" + config.DataBaseConnStr + "\n", File.ReadAllText(install.InFolder("bin", "SysConfig.ini")));
            Assert.Equal("Trial Version", (string)VelveTia.Dal.DbHelper.ExecuteScalar("SELECT CompanyName FROM RegInfo"));

            // RegType is 1 for the dongle only, one row at any time.
            db.SaveRegType(LisenseMode.RegDog);
            Assert.Equal("1", RegType(install));
            db.SaveRegType(LisenseMode.RegCode);
            Assert.Equal("0", RegType(install));
            db.SaveRegType(LisenseMode.RegDog);
            db.SaveRegType(LisenseMode.Trial);
            Assert.Equal("0", RegType(install));

            // Upgrade: the 5.0 section is not newer than V5.0 with its build date, so a lost table stays lost.
            install.Sql("DROP TABLE Settings");
            db.UpdateDataBase();
            Assert.Equal(0, install.Query("SELECT * FROM information_schema.TABLES WHERE TABLE_SCHEMA=? AND TABLE_NAME='Settings'", install.DbName).Rows.Count);
            // A V4.0 database without a build date runs it, and the licence rows can then be written again.
            install.Sql("UPDATE RegInfo SET F9='V4.0', F8=''");
            db.UpdateDataBase();
            db.SaveRegType(LisenseMode.RegDog);
            Assert.Equal("1", RegType(install));
        }
    }
}
