using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Xml;

namespace VelveTia.Common
{
    /// <summary>
    /// Reads the text of an XPS package with System.IO.Packaging: the fixed pages in document
    /// order and the Glyphs runs on each of them.
    /// </summary>
    public class XPSHelper
    {
        private const string FixedRepresentation = "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation";

        /// <summary>One Glyphs element of a fixed page.</summary>
        public class GlyphsInfo
        {
            public double OriginX { get; set; }
            public double OriginY { get; set; }
            public double FontRenderingEmSize { get; set; }
            public string UnicodeString { get; set; }
        }

        /// <summary>
        /// The Glyphs of every fixed page, pages in the order of the document sequence. Throws when
        /// the file is not an XPS package.
        /// </summary>
        public static List<List<GlyphsInfo>> ReadPages(string xpsPath)
        {
            List<List<GlyphsInfo>> pages = new List<List<GlyphsInfo>>();
            using (Package package = Package.Open(xpsPath, FileMode.Open, FileAccess.Read))
            {
                Uri sequence = null;
                foreach (PackageRelationship relationship in package.GetRelationshipsByType(FixedRepresentation))
                {
                    sequence = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri);
                    break;
                }
                if (sequence == null)
                {
                    throw new FileFormatException("No fixed document sequence in " + xpsPath);
                }
                foreach (Uri document in GetSources(package, sequence, "DocumentReference"))
                {
                    foreach (Uri page in GetSources(package, document, "PageContent"))
                    {
                        List<GlyphsInfo> glyphs = new List<GlyphsInfo>();
                        foreach (XmlElement element in LoadPart(package, page).GetElementsByTagName("Glyphs", "*"))
                        {
                            GlyphsInfo info = new GlyphsInfo();
                            info.OriginX = GetDouble(element, "OriginX");
                            info.OriginY = GetDouble(element, "OriginY");
                            info.FontRenderingEmSize = GetDouble(element, "FontRenderingEmSize");
                            info.UnicodeString = element.GetAttribute("UnicodeString");
                            // "{}" only escapes a text that starts with '{'.
                            if (info.UnicodeString.StartsWith("{}"))
                            {
                                info.UnicodeString = info.UnicodeString.Substring(2);
                            }
                            glyphs.Add(info);
                        }
                        pages.Add(glyphs);
                    }
                }
            }
            return pages;
        }

        /// <summary>
        /// The text of an XPS file: runs on one baseline form a line, each page ends with a line break.
        /// </summary>
        public string GetXPSContent(string xpsPath)
        {
            StringBuilder text = new StringBuilder();
            foreach (List<GlyphsInfo> page in ReadPages(xpsPath))
            {
                for (int i = 0; i < page.Count; i++)
                {
                    if (i > 0 && page[i].OriginY != page[i - 1].OriginY)
                    {
                        text.AppendLine();
                    }
                    text.Append(page[i].UnicodeString);
                }
                text.AppendLine();
            }
            return text.ToString();
        }

        // The parts named by the Source attributes of the given elements of a part.
        private static List<Uri> GetSources(Package package, Uri part, string elementName)
        {
            List<Uri> sources = new List<Uri>();
            foreach (XmlElement element in LoadPart(package, part).GetElementsByTagName(elementName, "*"))
            {
                sources.Add(PackUriHelper.ResolvePartUri(part, new Uri(element.GetAttribute("Source"), UriKind.Relative)));
            }
            return sources;
        }

        private static XmlDocument LoadPart(Package package, Uri part)
        {
            XmlDocument document = new XmlDocument();
            using (Stream stream = package.GetPart(part).GetStream(FileMode.Open, FileAccess.Read))
            {
                document.Load(stream);
            }
            return document;
        }

        private static double GetDouble(XmlElement element, string name)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
