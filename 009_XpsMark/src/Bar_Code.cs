/*
 * Holds public settings for one bar code job, which callers fill in before calling
 * ThreadAddBarCode. That method runs AddCode and then sets isFinished. ConvertToBitmapSource turns
 * a GDI+ bitmap into a WPF BitmapSource and frees the GDI handle it creates along the way.
 * ConvertString expands a page list such as "1,3-5" into single page numbers.
 */
using System;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;


namespace XpsMark
{
    partial class Bar_Code : IDisposable
    {
        public string xpsPath;
        public string xpsOriginalFile;
        public string xpsNewFile;
        public string textString;
        public string BarCodeType;     //条码样式
        public string direction;      //旋转
        public string OutputPage;     //添加到第几页
        public int OutputPageFlag;  //OutputPage标志位

        /// <summary>
        /// Starts false in the constructor and becomes true only after AddCode returns; if AddCode
        /// throws, it stays false.
        /// </summary>
        public bool isFinished;
        public Bar_Code()
        {
            this.isFinished = false;
        }

        /// <summary>
        /// Takes no arguments and returns void, so it fits a ThreadStart delegate; its only result
        /// is the isFinished flag.
        /// </summary>
        public void ThreadAddBarCode()
        {

            AddCode();

            isFinished = true;
        }

        public System.Windows.Media.Imaging.BitmapSource ConvertToBitmapSource(System.Drawing.Bitmap gdiPlusBitmap)
        {
            // Int32Rect.Empty selects the whole source bitmap rather than a cropped area.
            System.Windows.Int32Rect int32Rect = System.Windows.Int32Rect.Empty;
            // GetHbitmap makes a new GDI handle on each call, which the garbage collector does not
            // track, so DeleteObject has to free it.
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
                // Runs whether the BitmapSource was built or creation threw, so the handle is
                // freed in both cases.
                DeleteObject(hBitmap);
            }
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The parameter hides the OutputPage field here. Example: "1,3-5" splits into "1" and
        /// "3-5", and the result is "1,3,4,5,", with a trailing comma.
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
                // Items without a hyphen are copied unparsed, so spaces or letters pass through;
                // empty input yields ",".
                if (tempStr.IndexOf('-') == -1)
                {
                    stringTemp = stringTemp + tempStr + ",";
                }
                else
                {
                    tempStrArray = tempStr.Split('-');
                    pageIndexTemp = int.Parse(tempStrArray[0]);
                    // A reversed range such as "5-3" adds nothing. For "3-", int.Parse throws
                    // FormatException, and for "1-2-3" only the first two numbers count, giving 1
                    // and 2.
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
