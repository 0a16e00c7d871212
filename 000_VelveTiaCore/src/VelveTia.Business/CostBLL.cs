using System;
using VelveTia.BO;
using VelveTia.Entity;

namespace VelveTia.Business
{
    /// <summary>
    /// Prices jobs with the fee config of their printer (the default config when it has none): per
    /// page BlackPrice (mono) and ColorPrice, per sheet NormalPurchase.
    /// </summary>
    public static class CostBLL
    {
        public static decimal GetTotalMonoColorPaperCost(string printerIP, PrintInfo printInfo, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost, string jobType)
        {
            return GetTotalMonoColorPaperCost(PrintersBLL.GetPrinterByPrinterIP(printerIP), printInfo, ref monoCost, ref colorCost, ref paperCost);
        }

        public static decimal GetTotalScanMonoColorPaperCost(string printerIP, string paperSize, int copies, string duplex, int colorPages, int monoPages, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost, string jobType)
        {
            var info = new PrintInfo { PaperSize = paperSize, Copies = copies, Duplex = duplex, ColorPages = colorPages, MonoPages = monoPages };
            return GetTotalMonoColorPaperCost(printerIP, info, ref monoCost, ref colorCost, ref paperCost, jobType);
        }

        /// <summary>
        /// Pages times copies times the page prices, plus the sheets (half the pages, rounded up,
        /// when duplex "D") times the paper price. An unknown printer costs nothing.
        /// </summary>
        public static decimal GetTotalMonoColorPaperCost(PrintersEntity printer, PrintInfo info, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost)
        {
            if (printer == null)
            {
                monoCost = colorCost = paperCost = 0;
                return 0;
            }
            int defaultConfigId;
            ConfigsBLL.GetConfigID("U", 0, out defaultConfigId);
            ConfigFeeEntity fee = ConfigsBLL.GetConfigFeeByConfigID(printer.ConfigID) ?? ConfigsBLL.GetConfigFeeByConfigID(defaultConfigId);
            decimal paper, normalColor, color, doubleColor, gray, ocr, a4Ocr, ocrPurchase, black, fullColor, a3, a4, a3Ocr;
            bool isHD;
            ConfigsBLL.GetUnitCost(fee, info.PaperSize, out paper, out normalColor, out color, out doubleColor, out gray, out ocr, out a4Ocr,
                out ocrPurchase, out black, out fullColor, out a3, out a4, out a3Ocr, out isHD);
            int copies = Math.Max(info.Copies, 1);
            int pages = info.MonoPages + info.ColorPages;
            int sheets = info.Duplex == "D" ? (pages + 1) / 2 : pages;
            monoCost = info.MonoPages * copies * black;
            colorCost = info.ColorPages * copies * color;
            paperCost = sheets * copies * paper;
            return monoCost + colorCost + paperCost;
        }
    }
}
