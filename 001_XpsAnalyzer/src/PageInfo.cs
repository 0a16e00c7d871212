/*
 * Holds one page as a list of LineInfo runs and provides the per-page steps JobTextInfo drives:
 * merging runs into lines, comparing pages for equal text, and stripping banner and blank lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;


    class PageInfo:IComparable
    {
        public List<LineInfo> lines;

        public PageInfo()
        {
            lines = new List<LineInfo>();
        }

        #region IComparable 成员

        /// <summary>
        /// Needs at least one line, since it starts from lines[0]. Each run is compared with the
        /// run before it and joins the current line if its Y is within twice its font size and its
        /// X equals that line's X, or if its Y is within half its font size. With font size 10 and
        /// previous Y 100, Y 115 at the same X merges and Y 103 merges at any X. Lines are then
        /// sorted by Y.
        /// </summary>
        public void AdjustLineTextInfo()
        {
            List<LineInfo> newLines = new List<LineInfo>();
            int newLineCount = 0;
            LineInfo yIndexInfo = lines[0];
            newLines.Add(yIndexInfo);
            for (int i = 1; i < lines.Count; i++)
            {
                LineInfo lineInfo = lines[i];
                if ((Math.Abs(lineInfo.PositionY - yIndexInfo.PositionY) < lineInfo.fontSize * 2) && lineInfo.PositionX == newLines[newLineCount].PositionX)
                {
                    newLines[newLineCount].lineContent += lines[i].lineContent;
                }
                else if (Math.Abs(lineInfo.PositionY - yIndexInfo.PositionY) < lineInfo.fontSize * 0.5)
                {
                    newLines[newLineCount].lineContent += lines[i].lineContent;
                }
                else
                {
                    newLineCount += 1;
                    newLines.Add(lines[i]);
                }
                yIndexInfo = lineInfo;
            }

            newLines.Sort();
            lines = newLines;
        }


        /// <summary>
        /// Works as an equality test: it returns 0 when both pages have the same number of lines
        /// with equal text, otherwise 1, never a negative value.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj.GetType() != typeof(PageInfo))
            {
                throw new ArgumentException("Object is not a PageInfo");
            }
            PageInfo pageInfo = (PageInfo)obj;
            if (this.lines.Count != pageInfo.lines.Count)
            {
                return 1;
            }
            for (int i = 0; i < this.lines.Count; i++)
            {
                if (this.lines[i].lineContent != pageInfo.lines[i].lineContent)
                {
                    return 1;
                }
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Removes leading lines matching headers in order, and trailing lines matching footers
        /// from the last line upward. Each side stops at the first mismatch or when its list is
        /// used up.
        /// </summary>
        public void RemoveBanner(List<String> headers, List<String> footers)
        {
            int i;
            int n = 0;
            if (headers.Count > 0)
            {
                while (lines.Count > 0 && Common.IsBanner(lines[0].lineContent, headers[n]))
                {
                    lines.RemoveAt(0);
                    n++;
                    if (n >= headers.Count)
                    {
                        break;
                    }
                }
            }
            n = 0;
            i = lines.Count - 1;
            if (footers.Count > 0)
            {
                while (i >= 0 && Common.IsBanner(lines[i].lineContent, footers[n]))
                {
                    lines.RemoveAt(i);
                    n++;
                    i--;
                    if (n >= footers.Count)
                    {
                        break;
                    }
                }
            }
        }

        public void RemoveEmptyLine()
        {
            // i-- revisits the slot the next line moved into after a removal.
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].IsSpaceLine())
                {
                    lines.RemoveAt(i);
                    i--;
                }
            }
        }
    }
