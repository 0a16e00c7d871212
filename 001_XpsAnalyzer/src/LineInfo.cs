/*
 * Describes one run of text on a page: its position, font size and content. PageInfo merges and
 * sorts these runs, and JobTextInfo reads lineContent.
 */
using System;


    class LineInfo : IComparable
    {
        public double PositionX;
        public double PositionY;
        public double fontSize;
        public String lineContent;

        public LineInfo()
        {
            PositionX = 0;
            PositionY = 0;
            fontSize = 0;
        }

        #region IComparable 成员

        /// <summary>
        /// Orders by PositionY alone, so List.Sort puts lines in ascending Y and ignores X; any
        /// other argument type throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj.GetType() == typeof(LineInfo))
            {
                LineInfo lineInfo = obj as LineInfo;
                return this.PositionY.CompareTo(lineInfo.PositionY);
            }
            else
            {
                throw new ArgumentException("Object is not a LineInfo");
            }
        }

        #endregion

        /// <summary>
        /// True for an empty string or one made only of ' ' characters; tabs and other whitespace
        /// count as content.
        /// </summary>
        public bool IsSpaceLine()
        {
            if (this.lineContent.Length > 0)
            {
                for (int i = 0; i < this.lineContent.Length; i++)
                {
                    if (this.lineContent[i] != ' ')
                    {
                        return false;
                    }
                }
            }
            return true;
        }

    }
