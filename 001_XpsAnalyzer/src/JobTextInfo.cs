/*
 * Holds the text of a print job as pages of lines, together with copy and collate counts, and
 * derives those counts and a keyword result from the text. SingleCoppy2File is the main path. It
 * merges line fragments on each page, finds header and footer lines repeated between neighbouring
 * pages and strips them from every page, then searches the remaining text for ';'-separated keys.
 * MultiCopy2SingleCopy separately infers copy and collate from repeated pages, RemoveEmptyObject
 * drops blank lines and pages, and xmlInfo serializes the counts. pageCount is kept apart from
 * pages.Count, and several loops index pages up to pageCount, so it must not exceed the number of
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Xps;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Resources;


    /// <summary>
    /// 描述XPS文档的封包份数、页数、拷贝份数和逐份打印信息的类。
    /// </summary>
    class JobTextInfo
    {
        public int ticketCopies; //封包份数
        public int pageCount;   //XPS页数
        public List<PageInfo> pages;  //XPS帖
        public int copy;  //XPS文档的拷贝份数
        public int collate; //XPS文档是否逐份打印: 1逐份，0非逐份
        public List<String> headers;  //页头banner
        public List<String> footers;  //页尾banner
        public Boolean isXps;
        /// <summary>
        /// Set by SingleCoppy2File when any key from keyWord appears in the text; the next field
        /// does the same for FilterKeyWord.
        /// </summary>
        public Boolean isFindkeyWord;
        public Boolean isFindFilterKeyWord;

        public JobTextInfo()
        {
            pages = new List<PageInfo>();
            headers = new List<String>();
            footers = new List<String>();
            ticketCopies = 1;
            pageCount = 0;
            copy = 1;
            collate = 0;
            isFindkeyWord = false; ;
            isFindFilterKeyWord = false;
        }

        /// <summary>
        /// Only the first pageCount pages are merged; pages with no lines are skipped because
        /// PageInfo.AdjustLineTextInfo starts from lines[0].
        /// </summary>
        public void AdjustTextInfo()
        {
            for (int i = 0; i < pageCount; i++)
            {
                if (pages[i].lines.Count > 0)
                {
                    pages[i].AdjustLineTextInfo();
                }
            }
        }

        /// <summary>
        /// Infers copy and collate from repeated page content and keeps a single copy of the pages,
        /// using PageInfo.CompareTo, which gives 0 only for pages with identical lines. Example A A
        /// A B B B: the first page unlike page 0 is at index 3, so copy is 3, collate 0, pageCount
        /// 6/3 = 2, and pages become pages[0] and pages[3]. Example A B C A B C: page 1 differs and
        /// page 0 recurs at index 3, so collate is 1, pageCount 3, copy 6/3 = 2, and pages become
        /// the first three.
        /// </summary>
        public void MultiCopy2SingleCopy()
        {
            int tmpCount = this.pageCount;
            int i;
            int tmpCollate;
            int tmpCopy;
            int tmpPageCount;

            // With no pages all counts stay as they are.
            if (tmpCount == 0)
            {
                return;
            }
            // A single page is treated as one uncollated copy, and pages is left untouched.
            if (1 == tmpCount)
            {
                this.pageCount = 1;
                this.copy = 1;
                this.collate = 0;
                return;
            }

            int end = 0;
            // After this loop i is the index of the first page that differs from page 0, or
            // tmpCount when every page matches it.
            for (i = 1; i < tmpCount; i++)
            {
                if (this.pages[0].CompareTo(this.pages[i]) != 0)
                {
                    end = i;
                    break;
                }
            }
            tmpCount = this.pageCount;
            if (end == tmpCount)
            {
                tmpCollate = 1;
                tmpCopy = i;
                tmpPageCount = 1;
            }
            else if (i > 1)
            {
                // Page 0 repeats i times in a row, read as uncollated output where each page is
                // printed i times before the next. A A A A gives copy 4 and pageCount 1. The
                // division truncates, so 7 pages with i = 2 give pageCount 3.
                tmpCollate = 0;
                tmpCopy = i;
                tmpPageCount = (int)(tmpCount / i);
            }
            else
            {
                // Page 1 already differs, so search for the next page equal to page 0, which marks
                // the start of the second collated set.
                tmpCollate = 1;
                for (i = 1; i < this.pageCount; i++)
                {
                    if (this.pages[0].CompareTo(this.pages[i]) == 0)
                    {
                        break;
                    }
                }
                tmpCount = this.pageCount;
                // Page 0 never recurs, so the job is one copy of all pages.
                if (i == tmpCount)
                {
                    tmpCopy = 1;
                    tmpPageCount = i;
                }
                else
                {
                    // Copies are the total divided by the length of one set; 7 pages with a repeat
                    // at index 3 give copy 2 and pageCount 3.
                    tmpCopy = (int)(tmpCount / i);
                    tmpPageCount = i;
                }
            }

            this.collate = tmpCollate;
            this.copy = tmpCopy;
            this.pageCount = tmpPageCount;

            // Collated output keeps the first set; uncollated output keeps every copy-th page,
            // which is the first page of each run.
            List<PageInfo> newPages = new List<PageInfo>();
            if (this.collate == 1)
            {
                for (i = 0; i < this.pageCount; i++)
                {
                    newPages.Add(this.pages[i]);
                }
            }
            else
            {
                for (i = 0; i < this.pageCount; i++)
                {
                    newPages.Add(this.pages[this.copy * i]);
                }
            }
            this.pages = newPages;

        }

        /// <summary>
        /// Learns header and footer lines by comparing neighbouring pages from the last page
        /// backwards, then strips them from every page. The first pair of pages that yields any
        /// header or footer line ends the search.
        /// </summary>
        public void RemoveBanner()
        {
            int i, j, k;
            headers = new List<String>();
            int headLen;
            int footLen;
            int tmp1;
            int tmp2;
            int lastLine;
            footers = new List<String>();
            tmp1 = this.pageCount;
            // Limits the search to the last four page pairs. With 10 pages j runs from 9 to 6;
            // with 3 pages it runs from 2 to 1; with one page no pair is checked and nothing is
            // stripped.
            tmp2 = tmp1 - 5;
            if (tmp2 < 0)
            {
                tmp2 = 0;
            }
            for (j = tmp1-1; j > tmp2; j--)
            {
                k = j - 1;
                for (i = 0; i < pages[j].lines.Count; i++)//只需要比较5行
                {
                    // Stops at the first line pair that Common.IsBanner rejects, or where page k
                    // has run out of lines.
                    if (i >= pages[k].lines.Count || false == Common.IsBanner(pages[j].lines[i].lineContent, pages[k].lines[i].lineContent))
                    {
                        break;
                    }
                    headers.Add(pages[j].lines[i].lineContent);
                    if (i >= 4)
                    {
                        break;
                    }
                }
                headLen = pages[j].lines.Count-6;
                footLen = pages[k].lines.Count-1;
                lastLine = pages[j].lines.Count - 1;
                for (i = lastLine; i > headLen; i--)
                {
                    tmp1 = footLen-lastLine+i;

                    // Stops before the footer reaches lines already taken as headers, so no line
                    // counts as both. Footers are collected bottom-up, so footers[0] is the last
                    // line.
                    if (i < headers.Count|| tmp1 < headers.Count || false == Common.IsBanner(pages[j].lines[i].lineContent, pages[k].lines[tmp1].lineContent))
                    {
                        break;
                    }
                    footers.Add(pages[j].lines[i].lineContent);
                }
                // When the loop continues, both lists are still empty, so each pair starts fresh.
                if (headers.Count > 0 || footers.Count > 0)
                {
                    break;
                }
            }
            
            // Strips every page in pages, not just the pageCount pages searched above.
            for (i = 0; i < pages.Count; i++)
            {
                pages[i].RemoveBanner(headers, footers);
            }
        }

        public void RemoveEmptyObject()
        {
            // Blank lines (empty or all spaces) go first, then any page left with no lines is
            // removed; i-- revisits the slot the next page moved into.
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].RemoveEmptyLine();
                if (pages[i].lines.Count == 0)
                {
                    pages.RemoveAt(i);
                    i--;
                }
            }
        }



        /// <summary>
        /// 从当前页开始由用户指定搜索关键字
        /// </summary>
        public void SingleCoppy2File(String keyWord, String FilterKeyWord)
        {
            // Searches the header lines, then the footer lines, then the body lines of all pages,
            // ignoring case, and returns as soon as every given list has a hit. Text is read in
            // chunks of joined lines at least lineLen long, and each chunk is searched together
            // with the one before it. Every chunk but the last holds at least lineLen characters,
            // so any key that crosses a line break lies within two neighbouring chunks.
            int i;
            String testStr;
            int lineLen;

            String[] keys = null;
            String[] filterKeys = null;

            isFindkeyWord = false;
            isFindFilterKeyWord = false;
            // With nothing to search, both flags stay false and the text is left unprocessed.
            if (keyWord == null && FilterKeyWord == null)
            {
                return;
            }
            // Fragments must be merged into lines before RemoveBanner compares lines between
            // pages.
            AdjustTextInfo(); 
            RemoveBanner();

            // lineLen becomes the length of the longest key in either list and sets the minimum
            // chunk size below.
            lineLen = 0;
            char[] splitSpace = new char[] { ';' };
            if (keyWord != null)
            {
                // Empty entries are dropped, so "a;;b" gives keys a and b.
                keys = keyWord.Split(splitSpace, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < keys.Length; i++)
                {
                    String str = keys[i];
                    if (lineLen < str.Length)
                    {
                        lineLen = str.Length;
                    }
                }
            }
            if (FilterKeyWord != null)
            {
                filterKeys = FilterKeyWord.Split(splitSpace, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < filterKeys.Length; i++)
                {
                    String str1 = filterKeys[i];
                    if (lineLen < str1.Length)
                    {
                        lineLen = str1.Length;
                    }
                }
            }
            // With no pages, the copies are folded into pageCount as one collated copy; pageCount
            // 3 with copy 2 becomes pageCount 6, copy 1.
            if (pages.Count == 0)
            {
                this.pageCount = this.copy * this.pageCount;
                this.copy = 1;
                this.collate = 1;
                return;
            }
            testStr = "";
            int j;
            int textLen;
            String findStr;
            // The loop has no increment; the do-while below advances i past each chunk.
            for (i = 0; i < headers.Count; )
            {
                String oldStr = testStr;
                testStr = "";
                textLen = 0;
                // Joins headers until the chunk reaches lineLen characters or the list ends. With
                // lineLen 6 and lines "AB", "CDEF", "GH", the chunks are "ABCDEF" and "GH", and
                // the second search runs on "ABCDEFGH".
                do
                {
                    testStr += headers[i];
                    textLen += headers[i].Length;
                    i++;
                } while (i < headers.Count && textLen < lineLen);
                // The previous chunk plus this one is upper-cased like each key, so split keys and
                // case differences still match.
                findStr = oldStr + testStr;
                findStr = findStr.ToUpper();
                // Once a list has a hit it is not searched again; the method returns when the
                // other list also has a hit or was not given.
                if (keyWord != null && isFindkeyWord == false)
                {
                    for (j = 0; j < keys.Length; j++)
                    {
                        String str = keys[j];
                        str = str.ToUpper();
                        if (findStr.Contains(str))
                        {
                            isFindkeyWord = true;
                            if (isFindFilterKeyWord == true || FilterKeyWord == null)
                            {
                                return;
                            }
                        }
                    }
                }
                if (FilterKeyWord != null && isFindFilterKeyWord == false)
                {
                    for (j = 0; j < filterKeys.Length; j++)
                    {
                        String str1 = filterKeys[j];
                        str1 = str1.ToUpper();
                        if (findStr.Contains(str1))
                        {
                            isFindFilterKeyWord = true;
                            if (isFindkeyWord == true || keyWord == null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            // Reset so the first footer chunk is not joined to the last header chunk.
            testStr = "";
            for (i = 0; i < footers.Count; )
            {
                String oldStr = testStr;
                testStr = "";
                textLen = 0;
                do
                {
                    testStr += footers[i];
                    textLen += footers[i].Length;
                    i++;
                } while (i < footers.Count && textLen < lineLen);
                findStr = oldStr + testStr;
                findStr = findStr.ToUpper();
                if (keyWord != null && isFindkeyWord == false)
                {
                    for (j = 0; j < keys.Length; j++)
                    {
                        String str = keys[j];
                        str = str.ToUpper();
                        if (findStr.Contains(str))
                        {
                            isFindkeyWord = true;
                            if (isFindFilterKeyWord == true || FilterKeyWord == null)
                            {
                                return;
                            }
                        }
                    }
                }
                if (FilterKeyWord != null && isFindFilterKeyWord == false)
                {
                    for (j = 0; j < filterKeys.Length; j++)
                    {
                        String str1 = filterKeys[j];
                        str1 = str1.ToUpper();
                        if (findStr.Contains(str1))
                        {
                            isFindFilterKeyWord = true;
                            if (isFindkeyWord == true || keyWord == null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            // Reset so the body search does not join onto the last footer chunk.
            testStr = "";
            for (i = 0; i < pages.Count; )
            {
                // Skips leading empty pages; if every remaining page is empty, the search ends
                // with no further hits.
                if (pages[i].lines.Count == 0)
                {
                    do
                    {
                        i++;
                        if (i >= pages.Count)
                        {
                            return;
                        }
                    } while (pages[i].lines.Count == 0);
                }
                // Chunks run across page boundaries. When a page's lines are used up, i moves to
                // the next page with lines and j restarts at 0, so a key split between two pages
                // is still found.
                for (j = 0; j < pages[i].lines.Count; )
                {
                    String oldStr = testStr;                   
                    testStr = "";
                    textLen = 0;
                    do
                    {
                        testStr += pages[i].lines[j].lineContent;
                        textLen += pages[i].lines[j].lineContent.Length;
                        j++;
                        if (j >= pages[i].lines.Count)
                        {
                            i++;
                            j = 0;
                            if ((i < pages.Count))
                            {
                                // Skips empty pages; i may reach pages.Count, which ends the
                                // do-while and then the method.
                                while (pages[i].lines.Count == 0)
                                {
                                    i++;
                                    if (i >= pages.Count)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    } while (i < pages.Count && textLen < lineLen);
                    findStr = oldStr + testStr;
                    findStr = findStr.ToUpper();
                    if (keyWord != null && isFindkeyWord == false)
                    {
                        for (int k = 0; k < keys.Length; k++)
                        {
                            String str = keys[k];
                            str = str.ToUpper();
                            if (findStr.Contains(str))
                            {
                                isFindkeyWord = true;
                                if (isFindFilterKeyWord == true || FilterKeyWord == null)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    if (FilterKeyWord != null && isFindFilterKeyWord == false)
                    {
                        for (int k = 0; k < filterKeys.Length; k++)
                        {
                            String str1 = filterKeys[k];
                            str1 = str1.ToUpper();
                            if (findStr.Contains(str1))
                            {
                                isFindFilterKeyWord = true;
                                if (isFindkeyWord == true || keyWord == null)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    if (i >= pages.Count)
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the counts as an XML string; the constructor defaults give
        /// &lt;xml&gt;&lt;ticket_copies&gt;1&lt;/ticket_copies&gt;&lt;page&gt;0&lt;/page&gt;&lt;copies&gt;1&lt;/copies&gt;&lt;collate&gt;0&lt;/collate&gt;&lt;/xml&gt;.
        /// </summary>
        public string xmlInfo()
        {
            //获取xml信息进行传递
            String xmlStr = "<xml>"+"<ticket_copies>" + this.ticketCopies
                                  + "</ticket_copies>" + "<page>" + this.pageCount
                                  + "</page>" + "<copies>" + this.copy
                                  + "</copies>" + "<collate>" + this.collate
                                  + "</collate>" + "</xml>";
            return xmlStr;
        }
        }
