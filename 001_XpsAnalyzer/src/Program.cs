/*
 * Runs one command-line analysis of a spooled job: the arguments fill an AnalyzerThread and its
 * three result flags are printed. For an XPS job the pages are then read again from the same path,
 * copies are folded into one, and the job text is printed as XML.
 */
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("XpsAnalyzer.Tests")]

/// <summary>
/// Starts one analysis: XpsAnalyzer.exe xpsPath [keyWords [filterKeyWords]], each list separated by ';'.
/// </summary>
static class Program
{
    static int Main(String[] args)
    {
        // Only the path is required, and keyword lists that are left out stay null; the exit code
        // is 1 here and 0 on every other path.
        if (args.Length < 1)
        {
            Console.WriteLine("usage: XpsAnalyzer.exe <xpsPath> [keyWord;...] [filterKeyWord;...]");
            return 1;
        }
        AnalyzerThread analyzer = new AnalyzerThread();
        analyzer.xpsPath = args[0];
        analyzer.keyWord = args.Length > 1 ? args[1] : null;
        analyzer.FilterKeyWord = args.Length > 2 ? args[2] : null;
        analyzer.BeginAnalyzer();
        Console.WriteLine("isXps: " + analyzer.isXps);
        Console.WriteLine("isFindkeyWord: " + analyzer.isFindkeyWord);
        Console.WriteLine("isFindFilterKeyWord: " + analyzer.isFindFilterKeyWord);
        if (analyzer.isXps)
        {
            // Copies and collation of the same job.
            JobTextInfo jobText = Common.readTextInfo(analyzer.xpsPath);
            jobText.MultiCopy2SingleCopy();
            Console.WriteLine(jobText.xmlInfo());
        }
        return 0;
    }
}
