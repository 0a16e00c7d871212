/*
 * Checks the KM control-file parser (CFParser) and the content-log parser against XML written to
 * temp files or held in memory. Kmcf is one complete control file, and the first test expects its
 * values back field by field. The second test edits Kmcf to show which changes fail a parse and
 * which earlier fields survive, and how the file, stream and XmlDocument constructors differ. The
 * content-log test checks which value wins when a field repeats and what a malformed fragment
 * leaves behind.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace VelveTia.KonicaMinolta.Tests
{
    /// <summary>
    /// The KM control-file and content-log parsers, on files made here.
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// Values to trace: in Jcf, the twelve characters after the first twelve, 130615093000, are
        /// expected as 2013-06-15 09:30:00 (yyMMddHHmmss). ValueList holds three A entries, the
        /// middle one empty, expected joined as "x,,y". Addresses under both AddressList and
        /// AdressList count, two in all.
        /// </summary>
        private const string Kmcf =
            "<KMCF>" +
            "<FunctionVersion><A>2</A><B>3</B><C>1</C><D>sp</D></FunctionVersion>" +
            "<Session><Id>S-123</Id></Session>" +
            "<ApplicationRegistration><Node>ISD03G</Node><No>5</No></ApplicationRegistration>" +
            "<User><Id>42</Id><Name>alice</Name></User>" +
            "<DeviceInformation><Name>bizhub</Name><Product>C364</Product><Mac>00:11:22</Mac></DeviceInformation>" +
            "<VersionInfo><Major>3</Major><Minor>7</Minor></VersionInfo>" +
            "<JobInformation><Job><Id>17</Id><Jcf>ABCDEFGHIJKL130615093000XYZ</Jcf></Job><Result><Status>1</Status></Result></JobInformation>" +
            "<CategoryNode>CAT1-Sales</CategoryNode>" +
            "<JobTicket><Name>JOBTICKET2</Name></JobTicket>" +
            "<FileName>scan0001</FileName>" +
            "<ScanSetting><F><V>2</V></F><R><V>4</V></R><C><V>1</V></C><P><V>3</V></P><X><V>0</V></X><D><V>2</V></D></ScanSetting>" +
            "<CustomValue><Id>CV1</Id><Values><ValueList><ArraySize>3</ArraySize><A>x</A><A/><A>y</A><B>z</B></ValueList></Values></CustomValue>" +
            "<AddressList><Address><T>1</T><Dest><V>a@example.org</V></Dest></Address></AddressList>" +
            "<AdressList><Address><T>2</T><Dest><V>b@example.org</V></Dest></Address></AdressList>" +
            "</KMCF>";

        /// <summary>
        /// Each call makes a fresh file, so the edited variants of Kmcf never overwrite one
        /// another.
        /// </summary>
        private static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ControlFileFieldsAreReadByPosition()
        {
            CFParser cf = new CFParser(TempFile(Kmcf));

            // Passing cf.Error as the message shows why a parse failed.
            Assert.True(cf.Success, cf.Error);
            Assert.Equal(new[] { 2, 3, 1 }, new[] { cf.FunctionVersion.ApplicationType, cf.FunctionVersion.Major, cf.FunctionVersion.Minor });
            Assert.Equal("sp", cf.FunctionVersion.Special);
            Assert.Equal("S-123", cf.SessionID);
            Assert.Equal("ISD03G", cf.AppNode);
            Assert.Equal(5, cf.AppNo);
            Assert.Equal("42", cf.UserID);
            Assert.Equal("alice", cf.UserName);
            Assert.Equal("bizhub", cf.DeviceName);
            Assert.Equal("C364", cf.DeviceProductID);
            Assert.Equal("00:11:22", cf.DeviceMACAddress);
            Assert.Equal(3, cf.OpenAPIVersionInfo.Major);
            Assert.Equal(7, cf.OpenAPIVersionInfo.Minor);
            Assert.Equal(17, cf.JobID);
            Assert.Equal(new DateTime(2013, 6, 15, 9, 30, 0), cf.JobTime);
            Assert.True(cf.ScanWasSuccessful);
            Assert.Equal("CAT1-Sales", cf.CategoryNode);
            Assert.Equal("JOBTICKET2", cf.JobTicket);
            Assert.Equal("scan0001", cf.FileName);
            // ScanSetting entries F, R, C, P, X, D are expected as file type, resolution, color,
            // paper size and duplex, with the fifth entry X not checked.
            Assert.Equal(new[] { 2, 4, 1, 3, 2 }, new[] { cf.FileType, cf.Resolution, cf.ColorSetting, cf.PaperSize, cf.Duplex });
            Assert.Equal("CV1", cf.CustomValues.ID);
            Assert.Equal("x,,y", cf.CustomValues.Values["A"]);
            Assert.Equal("z", cf.CustomValues.Values["B"]);
            Assert.Equal(2, cf.Addresses.Count);
            Assert.Equal("a@example.org", cf.Addresses[0].Destination);
            Assert.Equal(2, cf.Addresses[1].Type);
        }

        [Fact]
        public void ControlFileFailuresAndWhatTheyLeave()
        {
            // The root element is read, also behind an XML declaration.
            CFParser declared = new CFParser(TempFile("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Kmcf));
            Assert.True(declared.Success);
            Assert.Equal("CAT1-Sales", declared.CategoryNode);

            // An impossible job date fails the parse; what came before it is kept.
            CFParser badDate = new CFParser(TempFile(Kmcf.Replace("130615093000", "131045093000")));
            Assert.False(badDate.Success);
            Assert.Contains("un-representable DateTime", badDate.Error);
            Assert.Equal("S-123", badDate.SessionID);

            // FunctionVersion needs its fourth element.
            Assert.False(new CFParser(TempFile(Kmcf.Replace("<D>sp</D>", ""))).Success);

            // A scan setting with more than three entries needs six.
            CFParser shortScan = new CFParser(TempFile(Kmcf.Replace("<X><V>0</V></X><D><V>2</V></D>", "")));
            Assert.False(shortScan.Success);
            // Dropping X and D leaves four entries; the fourth, paper size 3, is still set before
            // the parse fails.
            Assert.Equal(3, shortScan.PaperSize);

            // The stream is decoded as UTF-8 with its byte order mark, which XML then refuses; the file reader skips it.
            byte[] withBom = Encoding.UTF8.GetPreamble();
            byte[] text = Encoding.UTF8.GetBytes(Kmcf);
            MemoryStream stream = new MemoryStream();
            stream.Write(withBom, 0, withBom.Length);
            stream.Write(text, 0, text.Length);
            stream.Position = 0;
            Assert.False(new CFParser(stream).Success);
            string bomFile = Path.GetTempFileName();
            File.WriteAllText(bomFile, Kmcf, new UTF8Encoding(true));
            Assert.True(new CFParser(bomFile).Success);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Kmcf);
            // A preloaded XmlDocument is parsed directly, with no file or stream involved.
            Assert.Equal(17, new CFParser(doc).JobID);
        }

        [Fact]
        public void ContentLogTakesTheLastValueOfEachFieldAnywhereInTheFragment()
        {
            // JobID has line breaks and spaces around 77 that the parser is expected to trim.
            // UserName followed by username is expected to give the later, differently cased tag,
            // so field matching ignores case.
            string log = TempFile("<Job><JobID>\n 77\n</JobID><UserName>bob</UserName><username>carol</username><SendTime>2013-06-15 09:30</SendTime></Job>"
                + "<Other><FileName>f.tif</FileName><PrinterSerialNumber>SN1</PrinterSerialNumber></Other>");
            ContentLogParser parsed = new ContentLogParser(log);
            Assert.True(parsed.Success, parsed.Error);
            Assert.Equal("77", parsed.JobID);
            Assert.Equal("carol", parsed.UserName);
            Assert.Equal("2013-06-15 09:30", parsed.SendTime);
            Assert.Equal("f.tif", parsed.FileName);
            Assert.Equal("SN1", parsed.PrinterSerialNumber);

            // UserName is never closed, so the XML is malformed; JobID, read before the break,
            // stays "1" and Error is set.
            ContentLogParser broken = new ContentLogParser(TempFile("<Job><JobID>1</JobID><UserName>bob</Job>"));
            Assert.False(broken.Success);
            Assert.Equal("1", broken.JobID);
            Assert.False(string.IsNullOrEmpty(broken.Error));
        }
    }
}
