using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;

namespace XpsMark
{
    /// <summary>
    /// Saves a copy of an XPS document with a mark added onto chosen fixed pages; used by the
    /// barcode, QR code and watermark.
    /// </summary>
    static class XpsStamp
    {
        private const double Margin = 20;

        /// <summary>
        /// pageList is ConvertString's result ("1,3,4,"), or null for every page. Each chosen page
        /// gets a new mark from makeMark, turned by angle degrees, centred or at the top right.
        /// </summary>
        public static void Save(string originalFile, string newFile, string pageList, Func<UIElement> makeMark, double angle, bool centre)
        {
            string[] pages = pageList == null ? null : pageList.Split(',');
            using (XpsDocument source = new XpsDocument(originalFile, FileAccess.Read))
            {
                FixedDocumentSequence sequence = source.GetFixedDocumentSequence();
                // PageContent holds loaded pages weakly: the marked ones are kept until written.
                List<FixedPage> marked = new List<FixedPage>();
                int number = 0;
                foreach (DocumentReference reference in sequence.References)
                {
                    foreach (PageContent content in reference.GetDocument(false).Pages)
                    {
                        number++;
                        if (pages != null && Array.IndexOf(pages, number.ToString()) < 0)
                        {
                            continue;
                        }
                        FixedPage page = content.GetPageRoot(false);
                        Size size = new Size(page.Width, page.Height);
                        UIElement mark = makeMark();
                        mark.RenderTransformOrigin = new Point(0.5, 0.5);
                        mark.RenderTransform = new RotateTransform(angle);
                        mark.Measure(size);
                        FixedPage.SetLeft(mark, centre ? (size.Width - mark.DesiredSize.Width) / 2 : size.Width - mark.DesiredSize.Width - Margin);
                        FixedPage.SetTop(mark, centre ? (size.Height - mark.DesiredSize.Height) / 2 : Margin);
                        page.Children.Add(mark);
                        page.Measure(size);
                        page.Arrange(new Rect(size));
                        page.UpdateLayout();
                        marked.Add(page);
                    }
                }
                if (File.Exists(newFile))
                {
                    File.Delete(newFile);
                }
                using (XpsDocument target = new XpsDocument(newFile, FileAccess.ReadWrite))
                {
                    XpsDocument.CreateXpsDocumentWriter(target).Write(sequence);
                }
                GC.KeepAlive(marked);
            }
        }

        /// <summary>The direction field in degrees; 0 when empty or not a number.</summary>
        public static double Angle(string direction)
        {
            double angle;
            return double.TryParse(direction, NumberStyles.Float, CultureInfo.InvariantCulture, out angle) ? angle : 0;
        }
    }
}
