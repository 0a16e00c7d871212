/*
 * Command-line front end that reads the mark kind, the source and target XPS files, the text and
 * any name=value settings. It builds the matching Bar_Code, QR_Code or Water_Mark object and runs
 * its thread method on an STA thread. It reports through the console and the exit code: 1 for too
 * few arguments or an unknown kind, 0 when the mark's isFinished is true, and 2 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace XpsMark
{
    /// <summary>
    /// XpsMark.exe barcode|qrcode|watermark original.xps new.xps text [name=value ...]
    /// settings: pages=1,3-5 direction=degrees type=CODE_128 size=200 font=Arial color=AARRGGBB
    /// fontsize=48 rowspace=0 textspace=0 bold italic underline
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: XpsMark.exe barcode|qrcode|watermark <original.xps> <new.xps> <text> [name=value ...]");
                return 1;
            }
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Names match case-insensitively and a later repeat overwrites an earlier one.
            // "size=300" stores size as "300", "font=a=b" keeps "a=b" after the first equals sign,
            // and a bare "bold" stores "true".
            for (int i = 4; i < args.Length; i++)
            {
                int equal = args[i].IndexOf('=');
                settings[equal < 0 ? args[i] : args[i].Substring(0, equal)] = equal < 0 ? "true" : args[i].Substring(equal + 1);
            }
            string xpsPath = Path.GetDirectoryName(Path.GetFullPath(args[1]));
            string xpsOriginalFile = Path.GetFileName(args[1]);
            // Made absolute, so when a mark combines it with xpsPath, Path.Combine returns this
            // rooted path unchanged.
            string xpsNewFile = Path.GetFullPath(args[2]);
            string pages = Get(settings, "pages", null);
            // Flag 0 means every page; with a pages setting the flag is 1 and the list is handed
            // on as text.
            int pageFlag = pages == null ? 0 : 1;
            string direction = Get(settings, "direction", "0");

            Func<bool> finished;
            ThreadStart work;
            switch (args[0].ToLowerInvariant())
            {
                case "barcode":
                    Bar_Code barCode = new Bar_Code { xpsPath = xpsPath, xpsOriginalFile = xpsOriginalFile, xpsNewFile = xpsNewFile, textString = args[3],
                        BarCodeType = Get(settings, "type", null), direction = direction, OutputPage = pages, OutputPageFlag = pageFlag };
                    work = barCode.ThreadAddBarCode;
                    finished = () => barCode.isFinished;
                    break;
                case "qrcode":
                    QR_Code qrCode = new QR_Code { xpsPath = xpsPath, xpsOriginalFile = xpsOriginalFile, xpsNewFile = xpsNewFile, textString = args[3],
                        QRCodeSize = int.Parse(Get(settings, "size", "200")), direction = direction, OutputPage = pages, OutputPageFlag = pageFlag };
                    work = qrCode.ThreadAddQRCode;
                    finished = () => qrCode.isFinished;
                    break;
                case "watermark":
                    // The hex default "80FF0000" gives alpha 0x80, red 0xFF, green 0 and blue 0;
                    // each byte cast keeps the low eight bits of its shift.
                    uint color = uint.Parse(Get(settings, "color", "80FF0000"), NumberStyles.HexNumber);
                    Water_Mark waterMark = new Water_Mark { xpsPath = xpsPath, xpsOriginalFile = xpsOriginalFile, xpsNewFile = xpsNewFile, textString = args[3],
                        fontType = Get(settings, "font", null), direction = direction, OutputPage = pages, OutputPageFlag = pageFlag,
                        fontAColor = (byte)(color >> 24), fontRColor = (byte)(color >> 16), fontGColor = (byte)(color >> 8), fontBColor = (byte)color,
                        fontSize = double.Parse(Get(settings, "fontsize", "48"), CultureInfo.InvariantCulture),
                        rowSpace = double.Parse(Get(settings, "rowspace", "0"), CultureInfo.InvariantCulture),
                        textSpace = double.Parse(Get(settings, "textspace", "0"), CultureInfo.InvariantCulture),
                        fontBold = settings.ContainsKey("bold"), fontItalic = settings.ContainsKey("italic"), fontUnderline = settings.ContainsKey("underline") };
                    work = waterMark.ThreadAddWaterMark;
                    finished = () => waterMark.isFinished;
                    break;
                default:
                    Console.WriteLine("unknown mark: " + args[0]);
                    return 1;
            }
            // WPF needs a single-threaded apartment.
            Thread thread = new Thread(work);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join waits for the mark work to end, so isFinished is read only after the thread has
            // finished writing it.
            thread.Join();
            Console.WriteLine(finished() ? "saved " + xpsNewFile : "failed");
            return finished() ? 0 : 2;
        }

        /// <summary>
        /// Returns the given default when the setting was not on the command line.
        /// </summary>
        private static string Get(Dictionary<string, string> settings, string name, string value)
        {
            return settings.TryGetValue(name, out string found) ? found : value;
        }
    }
}
