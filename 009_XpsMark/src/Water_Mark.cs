/*
 * Holds public settings for one text watermark job: text, font, colour, size, spacing, style
 * flags, rotation and target pages. Callers set these before calling ThreadAddWaterMark, which
 * runs Addmark and then sets isFinished. ConvertToBitmapSource converts a GDI+ bitmap into a WPF
 * BitmapSource and deletes the GDI handle it creates. ConvertString expands a page list with
 * ranges into single page entries.
 */
using System;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;


namespace XpsMark
{
    partial class Water_Mark : IDisposable
    {
        public string xpsPath;
        public string xpsOriginalFile;
        public string xpsNewFile;
        public string textString;
        public string fontType;
        public string direction;      //旋转
        public string OutputPage;     //添加到第几页
        public int OutputPageFlag;  //OutputPage标志位
        /// <summary>
        /// With the three fields below, these are the alpha, red, green and blue channels of the
        /// text colour, each a byte from 0 to 255.
        /// </summary>
        public byte fontAColor;      //颜色
        public byte fontRColor;      //颜色
        public byte fontGColor;      //颜色
        public byte fontBColor;      //颜色
        public double fontSize;     //大小
        public double rowSpace;     //行距
        public double textSpace;    //间距
        public bool fontBold;    //粗体
        public bool fontItalic;  //斜体
        public bool fontUnderline;  //下划线

        /// <summary>
        /// False when constructed and true only after Addmark returns; if Addmark throws, it
        /// remains false.
        /// </summary>
        public bool isFinished;
        /// <summary>
        /// Starts at 0 in the constructor.
        /// </summary>
        public int AddWaterMarkFlag;
        public Water_Mark()
        {
            this.isFinished = false;
            this.AddWaterMarkFlag = 0;
        }

        /// <summary>
        /// Has the void, no-argument shape of ThreadStart, and signals completion only by setting
        /// isFinished.
        /// </summary>
        public void ThreadAddWaterMark()
        {
            Addmark();

            isFinished = true;
        }

        #region 图片资源转换为BitmapSource对象
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 图片资源转换为BitmapSource对象
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ConvertToBitmapSource(System.Drawing.Bitmap gdiPlusBitmap)
        {
            // Using Int32Rect.Empty takes the entire bitmap as the source area.
            System.Windows.Int32Rect int32Rect = System.Windows.Int32Rect.Empty;
            // GetHbitmap returns a fresh GDI handle that the garbage collector does not manage, so
            // it has to be passed to DeleteObject.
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
                // Because this sits in finally, the handle is deleted once the BitmapSource
                // exists, or when creation throws.
                DeleteObject(hBitmap);
            }
        }
        #endregion

        /// <summary>
        /// The parameter shadows the OutputPage field. Example: "1,3-5" yields "1," then "3,4,5,",
        /// so the result is "1,3,4,5,", ending in a comma.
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
                // A plain item is copied as text without parsing, so non-digits survive; an empty
                // input produces ",".
                if (tempStr.IndexOf('-') == -1)
                {
                    stringTemp = stringTemp + tempStr + ",";
                }
                else
                {
                    tempStrArray = tempStr.Split('-');
                    pageIndexTemp = int.Parse(tempStrArray[0]);
                    // In a reversed range like "5-3" the loop never runs. In "3-", int.Parse
                    // throws FormatException, and in "1-2-3" the third number is ignored, giving 1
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
