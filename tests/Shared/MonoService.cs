using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace VelveTia.Tests
{
    /// <summary>
    /// Runs a service exe under mono-service, as the README starts it, with the test install's environment;
    /// Dispose sends SIGTERM to it (mono-service then calls OnStop) and waits for it to end.
    /// </summary>
    public sealed class MonoService : IDisposable
    {
        private readonly string _lockFile;
        public int ExitCode { get; private set; }
        public bool Started { get; private set; }

        public MonoService(string exePath)
        {
            TestInstall install = TestInstall.Current;
            _lockFile = Path.Combine(Path.GetTempPath(), install.DbName, Path.GetFileName(exePath) + ".lock");
            File.Delete(_lockFile);
            var psi = new ProcessStartInfo("mono-service", "-l:\"" + _lockFile + "\" -d:\"" + Path.GetDirectoryName(exePath) + "\" \"" + exePath + "\"")
            {
                UseShellExecute = false
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = install.RegistryPath;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                // mono-service forks into the background; the lock file then holds the service's pid.
                p.WaitForExit();
                ExitCode = p.ExitCode;
            }
            for (int i = 0; i < 50 && !Started; i++)
            {
                Started = File.Exists(_lockFile) && File.ReadAllText(_lockFile).Trim().Length > 0 && IsRunning();
                if (!Started) Thread.Sleep(200);
            }
        }

        /// <summary>Waits until something accepts TCP connections on the local port (the service's OnStart has run).</summary>
        public static bool WaitForPort(int port, int seconds = 30)
        {
            for (int i = 0; i < seconds * 5; i++)
            {
                try
                {
                    using (var client = new System.Net.Sockets.TcpClient("localhost", port)) return true;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            return false;
        }

        private int Pid { get { return int.Parse(File.ReadAllText(_lockFile).Trim()); } }

        public bool IsRunning()
        {
            return File.Exists(_lockFile) && Directory.Exists("/proc/" + Pid);
        }

        public void Dispose()
        {
            if (!File.Exists(_lockFile)) return;
            int pid = Pid;
            Process.Start("kill", pid.ToString()).WaitForExit();
            for (int i = 0; i < 100 && Directory.Exists("/proc/" + pid); i++)
            {
                Thread.Sleep(100);
            }
        }
    }
}
