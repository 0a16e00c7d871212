/*
 * Looks up rows of the Printers table through CommonDal, passing "column=?" conditions with their
 * argument values. Single-printer lookups go through FirstPrinter and return the first match or
 * null, while the list methods return every match. GetPrinters(ServerInfo) first resolves the
 * server through ServersBLL, then maps that server's printers to PrinterObj. The virtual-printer
 * and name-to-IP methods load all printers and filter them in memory, not in the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using System.Collections;
using VelveTia.BO;

namespace VelveTia.Business
{
    public static class PrintersBLL
    {
        public static PrintersEntity GetPrinterByPrinterIP(string printerIp)
        {
            return FirstPrinter("PrinterIP=?", printerIp);
        }

        /// <summary>
        /// The admin password of the KM MFP at this address ("" when there is no such printer).
        /// </summary>
        public static string GetKMAdminPasswordByPrinterIP(string printerIp)
        {
            PrintersEntity printer = GetPrinterByPrinterIP(printerIp);
            // A missing printer gives an empty string, but a found printer with a null KMPassword
            // still returns null.
            return printer == null ? string.Empty : printer.KMPassword;
        }

        /// <summary>
        /// The printer whose card reader has this address.
        /// </summary>
        public static PrintersEntity GetPrinterByCardReaderIP(string cardReaderIp)
        {
            return FirstPrinter("CardReaderURI=?", cardReaderIp);
        }

        public static List<PrintersEntity> GetPrinters()
        {
            return new CommonDal().GetEntities<PrintersEntity>("");
        }

        public static List<PrintersEntity> GetAllPrintersHaveCardReaderIP()
        {
            // Both null and empty reader addresses are excluded.
            return new CommonDal().GetEntities<PrintersEntity>("CardReaderURI IS NOT NULL AND CardReaderURI <> ''");
        }

        public static int GetPrintersCount()
        {
            return Convert.ToInt32(DbHelper.ExecuteScalar("SELECT COUNT(*) FROM Printers"));
        }

        /// <summary>
        /// One instance is shared by every static lookup in this class.
        /// </summary>
        private static readonly CommonDal _printersDal = new CommonDal();

        private static PrintersEntity FirstPrinter(string where, params object[] args)
        {
            // FirstOrDefault yields null when no row matches; when several match, the first one
            // the DAL returns wins.
            return _printersDal.GetEntities<PrintersEntity>(where, args).FirstOrDefault();
        }

        public static PrintersEntity GetPrinterByPrinterName(string printerName)
        {
            return FirstPrinter("PrinterName=?", printerName);
        }

        public static PrintersEntity GetPrinterByPrinterID(int printerId)
        {
            return FirstPrinter("PrinterID=?", printerId);
        }

        public static PrintersEntity GetPrinterByMfpSerialNumber(string serialNumber)
        {
            // A null or empty serial returns null without querying, so printers with an empty
            // serial are never matched here.
            return string.IsNullOrEmpty(serialNumber) ? null : FirstPrinter("MfpSerialNumber=?", serialNumber);
        }

        /// <summary>
        /// The printers of a print server, as the server's agent takes them.
        /// </summary>
        public static List<PrinterObj> GetPrinters(ServerInfo serverInfo)
        {
            ServersEntity server = ServersBLL.GetServerByServerName(serverInfo.ServerName);
            // An unknown server name gives an empty list, not null.
            if (server == null)
            {
                return new List<PrinterObj>();
            }
            return _printersDal.GetEntities<PrintersEntity>("ServerID=?", server.ServerID)
                .Select(p => new PrinterObj { PrinterID = p.PrinterID, PrinterName = p.PrinterName, PrinterIP = p.PrinterIP, PrinterType = p.PrinterType })
                .ToList();
        }

        public static List<PrintersEntity> GetPrintersByPgroupID(int printerGroupId)
        {
            // The ID is passed as text, for example 5 becomes "5".
            return _printersDal.GetEntities<PrintersEntity>("PrinterGroupID=?", printerGroupId.ToString());
        }

        /// <summary>
        /// The virtual printers (IsVirtual "Y") of the given printer groups.
        /// </summary>
        public static IEnumerable<PrintersEntity> GetVirtualPrintersByPgroupIDlst(List<string> printerGroupIds)
        {
            // The table is loaded at once, but the Where runs only when the result is enumerated,
            // reading printerGroupIds at that time; IsVirtual must be exactly "Y".
            return GetPrinters().Where(p => p.IsVirtual == "Y" && printerGroupIds.Contains(p.PrinterGroupID));
        }

        /// <summary>
        /// Printer name to IP of every printer with an IP.
        /// </summary>
        public static Hashtable GetMFPPrinterNameAndIp()
        {
            var table = new Hashtable();
            foreach (PrintersEntity p in GetPrinters().Where(p => !string.IsNullOrEmpty(p.PrinterIP)))
            {
                // The indexer overwrites, so of two printers with the same name the later one's IP
                // is kept; a null name would make Hashtable throw.
                table[p.PrinterName] = p.PrinterIP;
            }
            return table;
        }
    }
}
