/*
 * Command-line host for one KM MFP found in the database by its IP. A verb either runs one
 * KMHelper setup call and prints its results, or starts the listeners and blocks until stopped.
 * Exit code 0 means success, 1 a missing printer or a failed step, and 2 bad usage or an unknown
 * verb.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VelveTia.Business;
using VelveTia.Entity;

namespace VelveTia.KonicaMinolta.Example
{
    /// <summary>
    /// The host's part for one KM MFP in the database: set its apps up, remove them, check it, or run the
    /// listeners it calls until Enter or Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Logging is configured from the program's config before any database or device call
            // can log.
            log4net.Config.XmlConfigurator.Configure();
            if (args.Length != 2)
            {
                Console.WriteLine("usage: VelveTia.KonicaMinolta.Example PreconditionCheck|SetApplications|DeleteApplications|StartService <printer IP>");
                return 2;
            }
            // The printer is looked up before the verb is checked, so an unknown verb given with
            // an unknown IP reports the missing printer and exits with 1.
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(args[1]);
            if (printer == null)
            {
                Console.WriteLine("No printer with IP {0} in the database.", args[1]);
                return 1;
            }
            // The device is reached with the IP and password stored for this printer in the
            // database.
            KMHelper km = new KMHelper(printer.PrinterIP, printer.KMPassword);
            List<SetupResultInfo> results;
            switch (args[0])
            {
                case "PreconditionCheck":
                    results = km.PreconditionCheck();
                    break;
                case "SetApplications":
                    results = km.SetApplications();
                    break;
                case "DeleteApplications":
                    results = km.DeleteApplications();
                    break;
                case "StartService":
                    ManualResetEvent stop = new ManualResetEvent(false);
                    // Cancelling the event keeps the process alive after Ctrl+C, so StopService
                    // below still runs.
                    Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                    // Enter stops too; without console input (null) only Ctrl+C or a kill does.
                    new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                    km.StartService();
                    Console.WriteLine("Listening for {0} ({1}); Enter or Ctrl+C stops.", printer.PrinterName, printer.PrinterIP);
                    // Blocks the main thread while the listeners run; either stop source releases
                    // it, and the method then returns 0 without printing results.
                    stop.WaitOne();
                    km.StopService();
                    return 0;
                default:
                    Console.WriteLine("Unknown verb {0}.", args[0]);
                    return 2;
            }
            foreach (SetupResultInfo result in results)
            {
                Console.WriteLine("{0}\t{1}\t{2}", result.FunctionName, result.Result, result.ErrorInfo);
            }
            // TrueForAll is true on an empty list, so a call that returns no results exits with 0.
            return results.TrueForAll(r => r.Result == SharpSDK.Setup.SetupResult.Success) ? 0 : 1;
        }
    }
}
