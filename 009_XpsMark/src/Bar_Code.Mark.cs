using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ZXing;

namespace XpsMark
{
    partial class Bar_Code
    {
        /// <summary>
        /// Draws textString as a barcode of BarCodeType (a ZXing format name, CODE_128 when empty)
        /// onto the chosen pages of xpsOriginalFile and saves the result as xpsNewFile.
        /// </summary>
        private void AddCode()
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = string.IsNullOrEmpty(BarCodeType) ? BarcodeFormat.CODE_128 : (BarcodeFormat)Enum.Parse(typeof(BarcodeFormat), BarCodeType, true);
            writer.Options.Width = 300;
            writer.Options.Height = 80;
            BitmapSource code;
            using (System.Drawing.Bitmap bitmap = writer.Write(textString))
            {
                code = ConvertToBitmapSource(bitmap);
            }
            XpsStamp.Save(Path.Combine(xpsPath, xpsOriginalFile), Path.Combine(xpsPath, xpsNewFile),
                OutputPageFlag == 0 ? null : ConvertString(OutputPage),
                () => new Image { Source = code, Width = code.PixelWidth, Height = code.PixelHeight },
                XpsStamp.Angle(direction), false);
        }
    }
}
