/*
 * Integration tests that start the built Cassini server under mono-service and check that it
 * serves static files and compiled ASPX pages from the Avalon folder on the port named in
 * bin/SysConfig.ini. Both tests rewrite the same ini line through SetPortLine. The fallback test
 * puts the 8091 key back in a finally block, so the ini holds the key again after it whatever its
 * outcome. Each MonoService is disposed inside its test, and the first test checks that the port
 * stops answering once that happens.
 */
using System.IO;
using System.Net;
using VelveTia.Tests;
using Xunit;

namespace VelveTia.CassiniServer.Tests
{
    public class CassiniServiceTests
    {
        private static string ServiceExe
        {
            // Path to the Debug build output under the repository root; the exe must be built
            // before these tests run.
            get { return Path.Combine(TestInstall.Current.RepoRoot, "002_VelveTiaCassiniServer", "bin", "Debug", "VelveTia.CassiniServer.exe"); }
        }

        private static string Get(int port, string path)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString("http://localhost:" + port + "/" + path);
            }
        }

        /// <summary>
        /// Replaces every line that is either the active key or a commented-out one, so writing
        /// ";CassiniPort removed" disables the key and a later call can still find that line and
        /// restore "CassiniPort=8091".
        /// </summary>
        private static void SetPortLine(string line)
        {
            string ini = TestInstall.Current.InFolder("bin", "SysConfig.ini");
            string[] lines = File.ReadAllLines(ini);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("CassiniPort=") || lines[i].StartsWith(";CassiniPort"))
                    lines[i] = line;
            }
            File.WriteAllLines(ini, lines);
        }

        [Fact]
        public void ServesTheSiteOnTheIniPortUntilStopped()
        {
            TestInstall install = TestInstall.Current;
            SetPortLine("CassiniPort=8091");
            File.WriteAllText(install.InFolder("Avalon", "hello.txt"), "hello from Avalon");
            // The page prints 6 * 7 server-side, so a reply of "42" shows the page was compiled
            // and run rather than returned as text.
            File.WriteAllText(install.InFolder("Avalon", "sum.aspx"), "<%@ Page Language=\"C#\" %><%= 6 * 7 %>");
            using (var service = new MonoService(ServiceExe))
            {
                Assert.True(service.Started);
                Assert.True(MonoService.WaitForPort(8091));
                Assert.Equal("hello from Avalon", Get(8091, "hello.txt"));
                Assert.Equal("42", Get(8091, "sum.aspx").Trim());
            }
            // Once the service is disposed nothing listens on 8091, so the request fails with a
            // WebException instead of returning content.
            Assert.Throws<WebException>(() => Get(8091, "hello.txt"));
        }

        [Fact]
        public void FallsBackToPort8090WithoutTheKey()
        {
            TestInstall install = TestInstall.Current;
            SetPortLine(";CassiniPort removed");
            File.WriteAllText(install.InFolder("Avalon", "hello.txt"), "hello from Avalon");
            try
            {
                using (new MonoService(ServiceExe))
                {
                    Assert.True(MonoService.WaitForPort(8090));
                    Assert.Equal("hello from Avalon", Get(8090, "hello.txt"));
                }
            }
            finally
            {
                // Restores the key even when an assertion above fails, so the ini does not stay
                // without it.
                SetPortLine("CassiniPort=8091");
            }
        }
    }
}
