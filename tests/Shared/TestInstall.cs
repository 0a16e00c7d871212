/*
 * Builds a throwaway VelveTia install and MySQL database once per test process, and gives helpers
 * to run programs and SQL against it. The lazily created singleton walks up from the test
 * assembly's folder to the one holding VelveTia.sln. It derives a database name from the process
 * id and the assembly name, points this process's Mono registry at a temp folder, and runs
 * scripts/setup-install.sh. Sql and Query each open their own ODBC connection for every call and
 * bind their arguments in order.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;

namespace VelveTia.Tests
{
    /// <summary>
    /// A temporary VelveTia install and database for one test assembly, made by scripts/setup-install.sh, with
    /// this process's Mono registry pointed at it (MONO_REGISTRY_PATH).
    /// </summary>
    public sealed class TestInstall
    {
        /// <summary>
        /// A Lazy built from a factory runs it at most once, even under concurrent access. If the
        /// constructor throws, that exception is cached and rethrown on every later read of
        /// Current.
        /// </summary>
        private static readonly Lazy<TestInstall> _current = new Lazy<TestInstall>(() => new TestInstall());

        public static TestInstall Current { get { return _current.Value; } }

        public string RepoRoot { get; private set; }
        public string InstallPath { get; private set; }
        public string RegistryPath { get; private set; }
        public string DbName { get; private set; }
        public string ConnectionString { get; private set; }

        private TestInstall()
        {
            string dir = Path.GetDirectoryName(typeof(TestInstall).Assembly.Location);
            // At the filesystem root GetDirectoryName returns null, so when no VelveTia.sln is
            // found, Path.Combine throws instead of looping forever.
            while (!File.Exists(Path.Combine(dir, "VelveTia.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            RepoRoot = dir;
            // Example: process 4242 running VelveTia.Core.Tests.dll gives
            // "vt_test_4242_velvetiacoretests". Dots are dropped and the name is lower-cased, so
            // each process and assembly gets its own database.
            DbName = "vt_test_" + Process.GetCurrentProcess().Id + "_" + Path.GetFileNameWithoutExtension(typeof(TestInstall).Assembly.Location).Replace(".", "").ToLowerInvariant();
            InstallPath = Path.Combine(Path.GetTempPath(), DbName, "install");
            RegistryPath = Path.Combine(Path.GetTempPath(), DbName, "registry");
            // These are set before the setup script runs, so it and every later child process
            // inherit the same registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryPath);
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            Run("bash", "\"" + Path.Combine(RepoRoot, "scripts", "setup-install.sh") + "\" \"" + InstallPath + "\" " + DbName);
            // Run throws when the script fails, so a connection string only exists for an install
            // that was set up.
            ConnectionString = "Driver={MySQL ODBC 5.1 Driver};Server=localhost;Database=" + DbName + ";Uid=velvetia;Pwd=velvetia;Option=3;";
        }

        /// <summary>Runs a program to its end with this install's environment; throws when it fails.</summary>
        public static string Run(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                // Standard output and standard error are joined rather than interleaved, and the
                // result goes either to the caller or into the exception message.
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException(file + " " + args + " failed: " + output);
                }
                return output;
            }
        }

        public int Sql(string sql, params object[] args)
        {
            using (var conn = new OdbcConnection(ConnectionString))
            using (var cmd = new OdbcCommand(sql, conn))
            {
                conn.Open();
                foreach (object arg in args)
                {
                    // ODBC binds by position, so the name "?" is irrelevant and the arguments must
                    // follow the placeholders' order. A null argument is sent as SQL NULL.
                    cmd.Parameters.AddWithValue("?", arg ?? DBNull.Value);
                }
                return cmd.ExecuteNonQuery();
            }
        }

        public DataTable Query(string sql, params object[] args)
        {
            using (var conn = new OdbcConnection(ConnectionString))
            using (var cmd = new OdbcCommand(sql, conn))
            using (var adapter = new OdbcDataAdapter(cmd))
            {
                foreach (object arg in args)
                {
                    cmd.Parameters.AddWithValue("?", arg ?? DBNull.Value);
                }
                var table = new DataTable();
                // Fill opens the closed connection itself and closes it afterwards, which is why
                // Query never calls Open.
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>The path of a file in this install, e.g. InFolder("bin", "SysConfig.ini").</summary>
        public string InFolder(params string[] parts)
        {
            // An absolute part replaces everything before it, as Path.Combine does.
            return Path.Combine(InstallPath, Path.Combine(parts));
        }
    }
}
