/*
 * Holds public settings for one QR code job, including an integer size, that callers set before
 * calling ThreadAddQRCode. That method runs AddCode and then sets isFinished.
 * ConvertToBitmapSource copies a GDI+ bitmap into a WPF BitmapSource and frees the temporary GDI
 * handle. ConvertString turns a list of pages and ranges into one number per entry.
 */
using System;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using ZXing.QrCode;


namespace XpsMark
{
    partial class QR_Code : IDisposable
    {
        public string xpsPath;
        public string xpsOriginalFile;
        public string xpsNewFile;
        public string textString;
        public int QRCodeSize;
        public string direction;      //旋转
        public string OutputPage;     //添加到第几页
        public int OutputPageFlag;  //OutputPage标志位

        /// <summary>
        /// False after construction and set true only once AddCode returns normally; an exception
        /// from AddCode leaves it false.
        /// </summary>
        public bool isFinished;
        public QR_Code()
        {
            this.isFinished = false;
        }

        /// <summary>
        /// Its void, parameterless signature matches ThreadStart, and it reports back only through
        /// isFinished.
        /// </summary>
        public void ThreadAddQRCode()
        {

            AddCode();

            isFinished = true;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public System.Windows.Media.Imaging.BitmapSource ConvertToBitmapSource(System.Drawing.Bitmap gdiPlusBitmap)
        {
            // Empty means the full bitmap is used, not a sub-rectangle.
            System.Windows.Int32Rect int32Rect = System.Windows.Int32Rect.Empty;
            // Each call allocates a GDI bitmap handle outside the garbage collector's reach, so it
            // must be released with DeleteObject.
            IntPtr hBitmap = gdiPlusBitmap.GetHbitmap();
            try
            {
                var result = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                    hBitmap,
                                    IntPtr.Zero,
                                    int32Rect,
                                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                return result;
            }
            finally
            {
                // The finally block releases the handle after the BitmapSource is made, and also
                // if creation throws.
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// Uses its own OutputPage parameter, not the field of that name. Example: "2,6-8" gives
        /// "2," and then "6,7,8,", so the result is "2,6,7,8,".
        /// </summary>
        public string ConvertString(string OutputPage)
        {
            string stringTemp = "";

            string[] sArray = OutputPage.Split(',');
            int pageIndexTemp;
            string[] tempStrArray;
            for (int i = 0; i < sArray.Length; i++)
            {
                string tempStr = sArray[i];
                // Entries with no hyphen are appended without parsing, so " 4" keeps its space; an
                // empty string returns ",".
                if (tempStr.IndexOf('-') == -1)
                {
                    stringTemp = stringTemp + tempStr + ",";
                }
                else
                {
                    tempStrArray = tempStr.Split('-');
                    pageIndexTemp = int.Parse(tempStrArray[0]);
                    // When the start is greater than the end, as in "8-6", nothing is added. A
                    // blank bound, as in "6-", makes int.Parse throw, and in "6-7-9" only 6 and 7
                    // are used.
                    if (pageIndexTemp <= int.Parse(tempStrArray[1]))
                    {
                        do
                        {
                            stringTemp = stringTemp + pageIndexTemp + ",";
                            pageIndexTemp++;
                        }
                        while (pageIndexTemp <= int.Parse(tempStrArray[1]));
                    }
                }
            }
            return stringTemp;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        } 
    }
}
