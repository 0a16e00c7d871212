using System;
using System.Collections.Generic;
using VelveTia.Common;

/// <summary>
/// Reads a spooled job into a JobTextInfo and tells whether two lines are the same banner.
/// </summary>
static class Common
{
    /// <summary>
    /// One PageInfo per fixed page, one LineInfo per Glyphs run. A file that is not an XPS
    /// package gives isXps false and no pages.
    /// </summary>
    public static JobTextInfo readTextInfo(String xpsPath)
    {
        JobTextInfo jobText = new JobTextInfo();
        List<List<XPSHelper.GlyphsInfo>> xpsPages;
        try
        {
            xpsPages = XPSHelper.ReadPages(xpsPath);
        }
        catch (Exception)
        {
            return jobText;
        }
        foreach (List<XPSHelper.GlyphsInfo> xpsPage in xpsPages)
        {
            PageInfo page = new PageInfo();
            foreach (XPSHelper.GlyphsInfo glyphs in xpsPage)
            {
                LineInfo line = new LineInfo();
                line.PositionX = glyphs.OriginX;
                line.PositionY = glyphs.OriginY;
                line.fontSize = glyphs.FontRenderingEmSize;
                line.lineContent = glyphs.UnicodeString;
                page.lines.Add(line);
            }
            jobText.pages.Add(page);
        }
        jobText.pageCount = jobText.pages.Count;
        jobText.isXps = true;
        return jobText;
    }

    /// <summary>
    /// A banner line repeats unchanged from page to page.
    /// </summary>
    public static bool IsBanner(String line, String other)
    {
        return line == other;
    }
}
