using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using VelveTia.Tests;

namespace VelveTia.Schedule.Tests
{
    /// <summary>
    /// The schedule service as the README starts it (mono-service), from a copy of its build folder whose
    /// .config is the shipped App.config with some settings changed; every job timer not named starts only
    /// after an hour.
    /// </summary>
    public sealed class ScheduleService : IDisposable
    {
        private static readonly string[] DueTimes = { "SetQuota_DueTime", "DeleteOverTimePrintQueue_DueTime", "CleanContent_DueTime", "DueTime_TransferXPS", "AutoSyncInfo_DueTime", "TransferAndDeleteSPL_FirtTime" };
        private readonly MonoService _service;

        public ScheduleService(params string[] settings)
        {
            TestInstall install = TestInstall.Current;
            Folder = Path.Combine(Path.GetTempPath(), install.DbName, "schedule");
            string build = Path.Combine(install.RepoRoot, "006_VelveTiaSchedule", "bin", "Debug");
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(build))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)), true);
            }
            if (Directory.Exists(Path.Combine(Folder, "Logs")))
            {
                Directory.Delete(Path.Combine(Folder, "Logs"), true);
            }
            WriteConfig(ConfigPath, settings);
            _service = new MonoService(Path.Combine(Folder, "VelveTia.Schedule.exe"));
        }

        /// <summary>
        /// Writes the shipped App.config with the settings changed (every job timer not named: due in an hour).
        /// </summary>
        public static void WriteConfig(string path, params string[] settings)
        {
            string build = Path.Combine(TestInstall.Current.RepoRoot, "006_VelveTiaSchedule", "bin", "Debug");
            var values = new Dictionary<string, string>();
            foreach (string key in DueTimes)
            {
                values[key] = "3600000";
            }
            for (int i = 0; i < settings.Length; i += 2)
            {
                values[settings[i]] = settings[i + 1];
            }
            var config = new XmlDocument();
            config.Load(Path.Combine(build, "VelveTia.Schedule.exe.config"));
            foreach (var pair in values)
            {
                ((XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='" + pair.Key + "']")).SetAttribute("value", pair.Value);
            }
            config.Save(path);
        }

        public string Folder { get; private set; }

        public string ConfigPath
        {
            get { return Path.Combine(Folder, "VelveTia.Schedule.exe.config"); }
        }

        public bool Started
        {
            get { return _service.Started; }
        }

        public bool Running
        {
            get { return _service.IsRunning(); }
        }

        /// <summary>
        /// The service's log ("ScheduleLog") so far.
        /// </summary>
        public string Log
        {
            get
            {
                string path = Path.Combine(Folder, "Logs", "ScheduleLog.log");
                if (!File.Exists(path))
                {
                    return string.Empty;
                }
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Waits up to 30 seconds (or the given seconds) for the condition; true when it came.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(200);
            }
            return condition();
        }

        public void Dispose()
        {
            _service.Dispose();
        }
    }
}
