using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class PrintersBLL
    {
        public static PrintersEntity GetPrinterByPrinterIP(string printerIp)
        {
            return new CommonDal().GetEntities<PrintersEntity>("PrinterIP=?", printerIp).FirstOrDefault();
        }

        /// <summary>
        /// The admin password of the KM MFP at this address ("" when there is no such printer).
        /// </summary>
        public static string GetKMAdminPasswordByPrinterIP(string printerIp)
        {
            PrintersEntity printer = GetPrinterByPrinterIP(printerIp);
            return printer == null ? string.Empty : printer.KMPassword;
        }

        /// <summary>
        /// The printer whose card reader has this address.
        /// </summary>
        public static PrintersEntity GetPrinterByCardReaderIP(string cardReaderIp)
        {
            return new CommonDal().GetEntities<PrintersEntity>("CardReaderURI=?", cardReaderIp).FirstOrDefault();
        }

        public static List<PrintersEntity> GetPrinters()
        {
            return new CommonDal().GetEntities<PrintersEntity>("");
        }

        public static List<PrintersEntity> GetAllPrintersHaveCardReaderIP()
        {
            return new CommonDal().GetEntities<PrintersEntity>("CardReaderURI IS NOT NULL AND CardReaderURI <> ''");
        }

        public static int GetPrintersCount()
        {
            return Convert.ToInt32(DbHelper.ExecuteScalar("SELECT COUNT(*) FROM Printers"));
        }
    }
}
