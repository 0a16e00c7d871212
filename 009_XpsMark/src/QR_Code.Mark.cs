using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ZXing;

namespace XpsMark
{
    partial class QR_Code
    {
        /// <summary>
        /// Draws textString as a QR code QRCodeSize pixels wide onto the chosen pages of
        /// xpsOriginalFile and saves the result as xpsNewFile.
        /// </summary>
        private void AddCode()
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options.Width = QRCodeSize;
            writer.Options.Height = QRCodeSize;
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
