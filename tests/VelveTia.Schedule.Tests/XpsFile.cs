using System.IO;
using System.IO.Compression;
using System.Text;

namespace VelveTia.Schedule.Tests
{
    /// <summary>
    /// Builds a one-page XPS document whose page shows the given text (as a print server would spool it).
    /// </summary>
    public static class XpsFile
    {
        public static byte[] WithText(string text)
        {
            var parts = new[]
            {
                new[] { "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"fdseq\" ContentType=\"application/vnd.ms-package.xps-fixeddocumentsequence+xml\"/><Default Extension=\"fdoc\" ContentType=\"application/vnd.ms-package.xps-fixeddocument+xml\"/><Default Extension=\"fpage\" ContentType=\"application/vnd.ms-package.xps-fixedpage+xml\"/></Types>" },
                new[] { "_rels/.rels", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Type=\"http://schemas.microsoft.com/xps/2005/06/fixedrepresentation\" Target=\"/FixedDocumentSequence.fdseq\" Id=\"R0\"/></Relationships>" },
                new[] { "FixedDocumentSequence.fdseq", "<FixedDocumentSequence xmlns=\"http://schemas.microsoft.com/xps/2005/06\"><DocumentReference Source=\"/Documents/1/FixedDocument.fdoc\"/></FixedDocumentSequence>" },
                new[] { "Documents/1/FixedDocument.fdoc", "<FixedDocument xmlns=\"http://schemas.microsoft.com/xps/2005/06\"><PageContent Source=\"/Documents/1/Pages/1.fpage\"/></FixedDocument>" },
                new[] { "Documents/1/Pages/1.fpage", "<FixedPage xmlns=\"http://schemas.microsoft.com/xps/2005/06\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\"><Glyphs OriginX=\"96\" OriginY=\"96\" FontRenderingEmSize=\"12\" FontUri=\"/Resources/font.ttf\" UnicodeString=\"" + text + "\" Fill=\"#ff000000\"/></FixedPage>" },
            };
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var part in parts)
                    {
                        using (var writer = new StreamWriter(zip.CreateEntry(part[0]).Open(), new UTF8Encoding(false)))
                        {
                            writer.Write(part[1]);
                        }
                    }
                }
                return stream.ToArray();
            }
        }
    }
}
