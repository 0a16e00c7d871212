/*
 * Builds small XPS packages in temp files and feeds them to AnalyzerThread and Common.readTextInfo
 * to check keyword search and the inference of copies and collation. MakeXps writes each page
 * part, then the document part listing those pages, then the sequence part and the package
 * relationship pointing at it. Analyze runs one analysis and returns its three flags in a fixed
 * order: isXps, isFindkeyWord, isFindFilterKeyWord.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Text;
using Xunit;

public class AnalyzerTests
{
    private const string XpsNamespace = "http://schemas.microsoft.com/xps/2005/06";

    // An XPS package with one Glyphs run per line, lines 40 units apart.
    private static string MakeXps(params string[][] pages)
    {
        // A GUID file name keeps every package this test class makes apart from the others.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xps");
        using (Package package = Package.Open(path, FileMode.Create))
        {
            StringBuilder document = new StringBuilder("<FixedDocument xmlns=\"" + XpsNamespace + "\">");
            for (int p = 0; p < pages.Length; p++)
            {
                StringBuilder page = new StringBuilder("<FixedPage xmlns=\"" + XpsNamespace + "\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\">");
                for (int l = 0; l < pages[p].Length; l++)
                {
                    // Each line sits in its own Canvas at OriginY 40*(l+1), so on one page the
                    // lines stand at 40, 80, 120 and so on.
                    page.AppendFormat("<Canvas><Glyphs OriginX=\"50\" OriginY=\"{0}\" FontRenderingEmSize=\"12\" FontUri=\"/f.ttf\" Fill=\"#FF000000\" UnicodeString=\"{1}\" /></Canvas>", 40 * (l + 1), pages[p][l]);
                }
                AddPart(package, "/Documents/1/Pages/" + (p + 1) + ".fpage", "fixedpage", page + "</FixedPage>");
                document.AppendFormat("<PageContent Source=\"Pages/{0}.fpage\" />", p + 1);
            }
            // The document part is written after the loop because it needs one PageContent entry
            // for every page.
            AddPart(package, "/Documents/1/FixedDocument.fdoc", "fixeddocument", document + "</FixedDocument>");
            // The root relationship of type fixedrepresentation marks this sequence as the
            // package's entry point, from which readers reach the document and its pages.
            AddPart(package, "/FixedDocumentSequence.fdseq", "fixeddocumentsequence",
                "<FixedDocumentSequence xmlns=\"" + XpsNamespace + "\"><DocumentReference Source=\"Documents/1/FixedDocument.fdoc\" /></FixedDocumentSequence>");
            package.CreateRelationship(new Uri("/FixedDocumentSequence.fdseq", UriKind.Relative), TargetMode.Internal, XpsNamespace + "/fixedrepresentation");
        }
        return path;
    }

    private static void AddPart(Package package, string name, string kind, string xml)
    {
        // The content type comes from kind; for example, "fixedpage" gives
        // application/vnd.ms-package.xps-fixedpage+xml.
        PackagePart part = package.CreatePart(new Uri(name, UriKind.Relative), "application/vnd.ms-package.xps-" + kind + "+xml");
        // Disposing the writer flushes the XML into the part's stream before the package is
        // closed.
        using (StreamWriter writer = new StreamWriter(part.GetStream()))
        {
            writer.Write(xml);
        }
    }

    private static bool[] Analyze(string xpsPath, string keyWord, string filterKeyWord)
    {
        AnalyzerThread analyzer = new AnalyzerThread();
        analyzer.xpsPath = xpsPath;
        analyzer.keyWord = keyWord;
        analyzer.FilterKeyWord = filterKeyWord;
        analyzer.BeginAnalyzer();
        // The test expects BeginAnalyzer to have finished its work by the time it returns.
        Assert.True(analyzer.isFinished);
        return new[] { analyzer.isXps, analyzer.isFindkeyWord, analyzer.isFindFilterKeyWord };
    }

    [Fact]
    public void FindsKeywordsInBodyAndBanners()
    {
        string xps = MakeXps(new[] { "Confidential Report", "Department 7", "Total SECRET amount", "Printed by clerk", "End of page" },
                             new[] { "Confidential Report", "Department 7", "Draft figures", "Printed by clerk", "End of page" });
        // The keyword list is split on ';' and matched regardless of case: "nothing" finds no
        // match, but "secret" matches "SECRET" on page 1.
        Assert.Equal(new[] { true, true, false }, Analyze(xps, "nothing;secret", "absent"));
        Assert.Equal(new[] { true, false, true }, Analyze(xps, "absent", "draft"));
        // Header and footer lines are stripped from the pages as banners and searched as such.
        Assert.Equal(new[] { true, true, false }, Analyze(xps, "confidential", null));
        Assert.Equal(new[] { true, false, true }, Analyze(xps, null, "department"));
        Assert.Equal(new[] { true, true, false }, Analyze(xps, "printed", null));

        string text = Path.GetTempFileName();
        File.WriteAllText(text, "Total SECRET amount");
        // A plain text file is not XPS, so all three flags stay false even though its text holds
        // both words.
        Assert.Equal(new[] { false, false, false }, Analyze(text, "secret", "total"));
    }

    [Fact]
    public void InfersCopiesAndCollationFromRepeatedPages()
    {
        string[] a = { "Invoice 1", "Total 10" };
        string[] b = { "Invoice 2", "Total 20" };
        // With the pages in the order a,b,a,b, the whole two-page set repeats, which is expected
        // to give two collated copies.
        JobTextInfo collated = Common.readTextInfo(MakeXps(a, b, a, b));
        collated.MultiCopy2SingleCopy();
        Assert.Equal("<xml><ticket_copies>1</ticket_copies><page>2</page><copies>2</copies><collate>1</collate></xml>", collated.xmlInfo());

        JobTextInfo uncollated = Common.readTextInfo(MakeXps(a, a, b, b));
        uncollated.MultiCopy2SingleCopy();
        Assert.Equal("<xml><ticket_copies>1</ticket_copies><page>2</page><copies>2</copies><collate>0</collate></xml>", uncollated.xmlInfo());
        // After the reduction, page 1 is the b page, which holds "Invoice 2".
        Assert.Equal("Invoice 2", uncollated.pages[1].lines[0].lineContent);
    }
}
