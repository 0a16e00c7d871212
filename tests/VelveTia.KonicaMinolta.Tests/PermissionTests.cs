using VelveTia.Entity;
using Xunit;

namespace VelveTia.KonicaMinolta.Tests
{
    /// <summary>
    /// The rights a user has at a printer (KMHelper.GetUserAndPrinterPermissions), on which login and scan rest.
    /// </summary>
    public class PermissionTests
    {
        private static string Rights(ConfigFunctionEntity f)
        {
            return f.MonoPrint + f.ColorPrint + f.MonoCopy + f.ColorCopy + f.Scan + f.Fax;
        }

        [Fact]
        public void ThePrintersConfigCanOnlyTakeRightsAway()
        {
            int printerConfig = KMTestBed.AddConfig("perm-printer", "NYNYNY");
            KMTestBed.AddPrinter("127.0.3.1", printerConfig);
            int all = KMTestBed.AddUser("perm-all", "pw", configId: KMTestBed.AddConfig("perm-all", "YYYYYY"));
            int none = KMTestBed.AddUser("perm-none", "pw", configId: KMTestBed.AddConfig("perm-none", "NNNNNN"));
            int noFunctions = KMTestBed.AddUser("perm-default", "pw", configId: KMTestBed.AddConfig("perm-nofunctions", null));

            Assert.Equal("NYNYNY", Rights(KMHelper.GetUserAndPrinterPermissions(all, "127.0.3.1")));
            Assert.Equal("NNNNNN", Rights(KMHelper.GetUserAndPrinterPermissions(none, "127.0.3.1")));
            // A config without functions falls back to the default user config (everything allowed).
            Assert.Equal("NYNYNY", Rights(KMHelper.GetUserAndPrinterPermissions(noFunctions, "127.0.3.1")));
            // Without a printer the user's own rights stand.
            Assert.Equal("YYYYYY", Rights(KMHelper.GetUserAndPrinterPermissions(all, "")));

            // A printer without a config of its own takes its print server's.
            int serverConfig = KMTestBed.AddConfig("perm-server", "YYYYYN");
            KMTestBed.Install.Sql("INSERT INTO Servers(ServerName,HostIP,ConfigID) VALUES ('PS-PERM','127.0.0.1',?)", serverConfig);
            KMTestBed.AddPrinter("127.0.3.2", serverName: "PS-PERM");
            Assert.Equal("YYYYYN", Rights(KMHelper.GetUserAndPrinterPermissions(all, "127.0.3.2")));
        }
    }
}
