/*
 * Reads a KMCF scan-job XML document into private fields that read-only properties expose. Each
 * constructor turns its input (a stream, a file path or a ready XmlDocument) into an XmlDocument
 * and passes it to Parser. Parser walks the root element's direct children once and picks values
 * by element name and by child position. Parser records its outcome in success and error, and the
 * constructors record failures while loading the XML the same way, so callers must check Success
 * before trusting other properties. Some elements fall back to defaults when a piece is missing.
 * Others throw and stop the walk, so later elements are never read.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// Instances are filled once, during construction. The list and inner-class objects returned by
    /// the properties are the live instances, so a caller's changes to them show up in later reads.
    /// </summary>
    public class CFParser
    {
        #region private vars
        /// <summary>
        /// Set from the JobInformation status text and true only when that text equals "1". It
        /// stays false if that element is absent or parsing stops before reaching it.
        /// </summary>
        private bool scanWasSuccessful;
        /// <summary>
        /// False until Parser reaches its end without an exception. Every catch in the constructors
        /// and in Parser sets it to false.
        /// </summary>
        private bool success;
        /// <summary>
        /// Created empty at the start of Parser, so it is null only when loading the XML failed
        /// before Parser ran.
        /// </summary>
        private CFParser.CV customValues;
        /// <summary>
        /// Built from digits inside jcfJobID. It keeps default(DateTime), which is
        /// DateTime.MinValue, when no JobInformation element is processed.
        /// </summary>
        private DateTime jobTime;
        private CFParser.FV functionVersion;
        /// <summary>
        /// Integer fields like this one stay 0 when their element is absent, so a 0 cannot be told
        /// apart from an explicit zero in the document.
        /// </summary>
        private int appNo;
        private int jobID;
        private int fileType;
        private int resolution;
        private int colorSetting;
        /// <summary>
        /// Receives one entry per Address child, in document order, from either list element
        /// spelling. It is an empty list, not null, once Parser has started.
        /// </summary>
        private List<CFParser.Address> addresses;
        /// <summary>
        /// String fields stay null when their element never appears. Only some sections write
        /// string.Empty or a default text when the element exists but lacks a value.
        /// </summary>
        private string sessionID;
        private string appNode;
        private string fileName;
        /// <summary>
        /// Empty after a completed parse. Otherwise it holds the message of the exception that
        /// stopped loading or parsing.
        /// </summary>
        private string error;
        private string userID;
        private string userName;
        private string deviceName;
        private string deviceMACAddress;
        private string deviceProductID;
        /// <summary>
        /// Raw textual job ID. Its characters 12 to 23 are also read as two-digit date and time
        /// parts to build jobTime.
        /// </summary>
        private string jcfJobID;
        private string categoryNode;
        private string jobTicket;
        private CFParser.VI openAPIVersionInfo;
        /// <summary>
        /// Duplex and paperSize are set only when ScanSetting has more than three children;
        /// otherwise they stay 0.
        /// </summary>
        private int duplex;
        private int paperSize;
        #endregion

        #region inner classes
        /// <summary>
        /// Filled from the first four children of FunctionVersion by position. Each numeric part
        /// falls back to 0 on its own failure.
        /// </summary>
        public class FV
        {
            public int ApplicationType;
            public int Major;
            public int Minor;
            public string Special = string.Empty;
        }

        /// <summary>
        /// Filled from the first two children of VersionInfo, with no fallback: a bad value aborts
        /// the rest of the parse.
        /// </summary>
        public class VI
        {
            public int Major;
            public int Minor;
        }

        /// <summary>
        /// Values maps a ValueList item's element name to its text, and repeated names are joined
        /// with commas in order of appearance.
        /// </summary>
        public class CV
        {
            public string ID = string.Empty;
            public Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        /// <summary>
        /// A Type of -1 marks an instance not filled from the document. Entries that Parser builds
        /// set both fields.
        /// </summary>
        public class Address
        {
            public string Destination = string.Empty;
            public int Type = -1;
        }
        #endregion

        #region public methods & constructor
        /// <summary>
        /// Initializer for a KMCF Parser
        /// </summary>
        /// <param name="KMCFStream">The stream object representation of the KMCF file to parse</param>
        public CFParser(Stream KMCFStream)
        {
            // Failures while reading the stream or loading the XML are recorded in success and
            // error instead of being thrown to the caller.
            try
            {
                // Sizing the buffer from Length requires a stream that reports its length. Reading
                // starts at the stream's current position, so the stream should be at its start.
                Byte[] buff = new Byte[KMCFStream.Length];
                KMCFStream.Read(buff, 0, buff.Length);

                // The bytes are decoded as UTF-8 whatever encoding the XML declaration names,
                // because LoadXml receives an already decoded string.
                string buffString = Encoding.UTF8.GetString(buff);

                XmlDocument docTmp = new XmlDocument();
                // With no resolver, external resources that the document references, such as a
                // DTD, are not fetched while loading.
                docTmp.XmlResolver = null;
                docTmp.LoadXml(buffString);
                Parser(docTmp);
            }
            catch (Exception e)
            {
                success = false;
                error = e.Message;
            }
        }

        /// <summary>
        /// The initializer for a KMCF Parser
        /// </summary>
        /// <param name="KMCFFileName">The File the XmlDocument is loaded from</param>
        public CFParser(String KMCFFileName)
        {
            try
            {
                // File.ReadAllText honours a byte order mark and otherwise decodes the file as
                // UTF-8 before it is handed to LoadXml.
                String buffString = File.ReadAllText(KMCFFileName);

                XmlDocument docTmp = new XmlDocument();
                docTmp.XmlResolver = null;
                docTmp.LoadXml(buffString);

                Parser(docTmp);
            }
            catch (Exception e)
            {
                success = false;
                error = e.Message;
            }
        }

        /// <summary>
        /// The initializer for a KMCF Parser
        /// </summary>
        /// <param name="KMCFDocument">And XmlDocument of the KMCF</param>
        public CFParser(XmlDocument KMCFDocument)
        {
            // The document is already loaded by the caller, so only Parser runs here; Parser
            // records its own failures in success and error.
            try
            {
                Parser(KMCFDocument);
            }
            catch (Exception e)
            {
                success = false;
                error = e.Message;
            }
        }

        /// <summary>
        /// Children are addressed by index, so each section must hold its elements in the expected
        /// order with no extra nodes such as comments between them. XmlDocument drops insignificant
        /// whitespace by default, so indentation does not shift these positions.
        /// </summary>
        private void Parser(XmlDocument xmlDocument)
        {
            try
            {
                functionVersion = new CFParser.FV();
                openAPIVersionInfo = new CFParser.VI();
                customValues = new CFParser.CV();

                customValues.Values = new Dictionary<string, string>();
                addresses = new List<Address>();

                // The root element is scanned; an XML declaration or a leading comment before it
                // is skipped.
                foreach (XmlNode node in xmlDocument.DocumentElement.ChildNodes)
                {
                    // Matching is case-sensitive and names not listed are ignored. A name that
                    // appears twice is processed twice: later occurrences overwrite scalar fields,
                    // while addresses and custom values accumulate.
                    switch (node.Name)
                    {
                        // Each numeric part has its own catch, so a missing or non-numeric value
                        // yields 0 without affecting the others. The fourth child must exist,
                        // though: reading it sits outside any inner catch, so its absence ends the
                        // whole parse.
                        case "FunctionVersion":
                            try
                            {
                                functionVersion.ApplicationType = int.Parse(node.ChildNodes[0].ChildNodes[0].Value);
                            }
                            catch
                            {
                                functionVersion.ApplicationType = 0;
                            }
                            try
                            {
                                functionVersion.Major = int.Parse(node.ChildNodes[1].ChildNodes[0].Value);
                            }
                            catch
                            {
                                functionVersion.Major = 0;
                            }
                            try
                            {
                                functionVersion.Minor = int.Parse(node.ChildNodes[2].ChildNodes[0].Value);
                            }
                            catch
                            {
                                functionVersion.Minor = 0;
                            }
                            if (node.ChildNodes[3].HasChildNodes)
                            {
                                functionVersion.Special = node.ChildNodes[3].ChildNodes[0].Value;
                            }
                            else
                            {
                                functionVersion.Special = string.Empty;
                            }
                            break;
                        case "Session":
                            try
                            {
                                // The session ID is the text of the first child element. A missing
                                // child or empty element yields string.Empty.
                                sessionID = node.ChildNodes[0].ChildNodes[0].Value;
                            }
                            catch
                            {
                                sessionID = string.Empty;
                            }
                            break;
                        case "ApplicationRegistration":
                            // These reads have no catch. An empty first child leaves appNode null,
                            // and a missing second child or a non-numeric application number stops
                            // the walk.
                            if (node.HasChildNodes)
                            {
                                if (node.ChildNodes[0].HasChildNodes)
                                {
                                    appNode = node.ChildNodes[0].ChildNodes[0].Value;
                                }
                                if (node.ChildNodes[1].HasChildNodes)
                                {
                                    appNo = int.Parse(node.ChildNodes[1].ChildNodes[0].Value);
                                }
                            }
                            break;
                        case "User":
                            try
                            {
                                // On failure, userID keeps its previous value, which is null for a
                                // new parser, while userName below falls back to string.Empty.
                                userID = node.ChildNodes[0].ChildNodes[0].Value;
                            }
                            catch
                            {
                            }

                            try
                            {
                                userName = node.ChildNodes[1].ChildNodes[0].Value;
                            }
                            catch
                            {
                                userName = string.Empty;
                            }
                            break;
                        case "DeviceInformation":
                            // Only the device name gets a default text when missing. The product
                            // ID and MAC address stay null.
                            try
                            {
                                deviceName = node.ChildNodes[0].ChildNodes[0].Value;
                            }
                            catch
                            {
                                deviceName = "Unknown";
                            }
                            try
                            {
                                deviceProductID = node.ChildNodes[1].ChildNodes[0].Value;
                            }
                            catch
                            {
                            }
                            try
                            {
                                deviceMACAddress = node.ChildNodes[2].ChildNodes[0].Value;
                            }
                            catch
                            {
                            }
                            break;
                        case "VersionInfo":
                            // Both parts are parsed without a fallback, so a missing or
                            // non-numeric value aborts the parse.
                            openAPIVersionInfo.Major = int.Parse(node.ChildNodes[0].ChildNodes[0].Value);
                            openAPIVersionInfo.Minor = int.Parse(node.ChildNodes[1].ChildNodes[0].Value);
                            break;
                        case "JobInformation":
                            // The numeric ID sits two levels below the first child, and the text
                            // ID sits under that first child's second child. Both must be present.
                            jobID = int.Parse(node.ChildNodes[0].ChildNodes[0].ChildNodes[0].Value);
                            jcfJobID = node.ChildNodes[0].ChildNodes[1].ChildNodes[0].Value;

                            // Characters 12 to 23 are read as yymmddhhmmss, so jcfJobID must hold
                            // at least 24 characters or Substring throws. For example, year digits
                            // "07" become 2007, which limits the years to the 2000s.
                            int year = 2000 + int.Parse(jcfJobID.Substring(12, 2));
                            int month = int.Parse(jcfJobID.Substring(14, 2));
                            int day = int.Parse(jcfJobID.Substring(16, 2));
                            int hour = int.Parse(jcfJobID.Substring(18, 2));
                            int minute = int.Parse(jcfJobID.Substring(20, 2));
                            int second = int.Parse(jcfJobID.Substring(22, 2));

                            // Out-of-range parts, such as a month of 13, make the DateTime
                            // constructor throw, which ends the parse.
                            jobTime = new DateTime(year, month, day, hour, minute, second);

                            // The status text is the first grandchild under the second child. Only
                            // the exact string "1" counts as a successful scan.
                            string status = node.ChildNodes[1].ChildNodes[0].ChildNodes[0].Value;
                            scanWasSuccessful = status == "1" ? true : false;

                            break;
                        case "CategoryNode":
                            if (node.HasChildNodes)
                            {
                                // Here the element's own first child is read, so the text must sit
                                // directly inside CategoryNode rather than in a nested element.
                                categoryNode = node.ChildNodes[0].Value;
                            }
                            else
                            {
                                categoryNode = string.Empty;
                            }
                            break;
                        case "JobTicket":
                            if (node.HasChildNodes)
                            {
                                // The ticket text sits one level deeper, inside the first child
                                // element. An empty first child throws and stops the parse.
                                jobTicket = node.ChildNodes[0].ChildNodes[0].Value;
                            }
                            else
                            {
                                jobTicket = string.Empty;
                            }
                            break;
                        case "FileName":
                            try
                            {
                                // An empty FileName element has no first child, so the Value
                                // access throws and is caught, which yields string.Empty.
                                fileName = node.ChildNodes[0].Value;
                            }
                            catch
                            {
                                fileName = string.Empty;
                            }
                            break;
                        case "ScanSetting":
                            // Each setting sits three levels down, under the matching child's
                            // first child, and none of them has a fallback.
                            fileType = int.Parse(node.ChildNodes[0].ChildNodes[0].ChildNodes[0].Value);
                            resolution = int.Parse(node.ChildNodes[1].ChildNodes[0].ChildNodes[0].Value);
                            colorSetting = int.Parse(node.ChildNodes[2].ChildNodes[0].ChildNodes[0].Value);
                            // Paper size and duplex are read only when a fourth child exists.
                            // Duplex comes from index 5, so such a section needs at least six
                            // children or the parse stops.
                            if (node.ChildNodes.Count > 3)
                            {
                                paperSize = int.Parse(node.ChildNodes[3].ChildNodes[0].ChildNodes[0].Value);
                                duplex = int.Parse(node.ChildNodes[5].ChildNodes[0].ChildNodes[0].Value);
                            }
                            break;
                        case "CustomValue":
                            // An empty ID child clears the ID and skips the values. Otherwise,
                            // items from every ValueList under the second child are merged into
                            // Values.
                            if (node.ChildNodes[0].HasChildNodes)
                            {
                                customValues.ID = node.ChildNodes[0].ChildNodes[0].Value;
                                foreach (XmlNode value in node.ChildNodes[1].ChildNodes)
                                {
                                    if (value.Name == "ValueList")
                                    {
                                        foreach (XmlNode item in value.ChildNodes)
                                        {
                                            // ArraySize entries are skipped so that only real
                                            // items are stored.
                                            if (item.Name != "ArraySize")
                                            {
                                                if (item.HasChildNodes)
                                                {
                                                    // Repeated names are joined in order. For example,
                                                    // items A="x", A="" and A="y" give "x,,y", and an
                                                    // empty first item followed by "y" gives ",y".
                                                    if (customValues.Values.ContainsKey(item.Name))
                                                    {
                                                        customValues.Values[item.Name] += "," + item.ChildNodes[0].Value;
                                                    }
                                                    else
                                                    {
                                                        customValues.Values.Add(item.Name, item.ChildNodes[0].Value);
                                                    }
                                                }
                                                else
                                                {
                                                    if (customValues.Values.ContainsKey(item.Name))
                                                    {
                                                        customValues.Values[item.Name] += ",";
                                                    }
                                                    else
                                                    {
                                                        customValues.Values.Add(item.Name, string.Empty);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                customValues.ID = string.Empty;
                            }
                            break;
                        // Both spellings are handled identically and feed the same addresses list.
                        case "AdressList":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode value in node.ChildNodes)
                                {
                                    if (value.Name == "Address")
                                    {
                                        // Type comes from the first child's text and the
                                        // destination from two levels under the second child. A
                                        // missing level or a non-numeric type stops the parse, but
                                        // addresses added before that remain in the list.
                                        Address addy = new Address() { Type = int.Parse(value.ChildNodes[0].ChildNodes[0].Value), Destination = value.ChildNodes[1].ChildNodes[0].ChildNodes[0].Value };
                                        addresses.Add(addy);
                                    }
                                }
                            }
                            break;
                        case "AddressList":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode value in node.ChildNodes)
                                {
                                    if (value.Name == "Address")
                                    {
                                        Address addy = new Address() { Type = int.Parse(value.ChildNodes[0].ChildNodes[0].Value), Destination = value.ChildNodes[1].ChildNodes[0].ChildNodes[0].Value };
                                        addresses.Add(addy);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Reached only when every child of the root was processed without an uncaught
                // exception.
                success = true;
                error = string.Empty;
            }
            catch (Exception ex)
            {
                // Fields filled before the failing element keep their values, so a failed parse
                // can still expose partial data next to defaults.
                success = false;
                error = ex.Message;
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// A collection representing the scanned SMB or email addresses
        /// </summary>
        public List<CFParser.Address> Addresses
        {
            get
            {
                // Returns the live list, so changes by a caller affect later reads. It is null if
                // loading failed before Parser ran.
                return this.addresses;
            }
        }

        /// <summary>
        /// The AppNo of the KM machine from the registration.
        /// </summary>
        public int AppNo
        {
            get
            {
                return this.appNo;
            }
        }
        /// <summary>
        /// A string representation of the AppNode of the KM machine from the registration. 
        /// </summary>
        public string AppNode
        {
            get
            {
                return this.appNode;
            }
        }

        /// <summary>
        /// The CategoryNode value
        /// </summary>
        public string CategoryNode
        {
            get
            {
                return this.categoryNode;
            }
        }

        /// <summary>
        /// The color setting of the job.
        /// </summary>
        public int ColorSetting
        {
            get
            {
                return this.colorSetting;
            }
        }

        /// <summary>
        /// A collection of custom values assigned to the scan job
        /// </summary>
        public CFParser.CV CustomValues
        {
            get
            {
                // Returns the live object; the same null-on-load-failure rule applies as for
                // Addresses.
                return this.customValues;
            }
        }

        /// <summary>
        /// The MAC address of the KM machine.
        /// </summary>
        public string DeviceMACAddress
        {
            get
            {
                return this.deviceMACAddress;
            }
        }

        /// <summary>
        /// The device name of the KM machine.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return this.deviceName;
            }
        }

        /// <summary>
        /// The ProductID of the KM machine
        /// </summary>
        public string DeviceProductID
        {
            get
            {
                return this.deviceProductID;
            }
        }

        /// <summary>
        /// The error message if parsing the KMCF failed
        /// </summary>
        public string Error
        {
            get
            {
                // Empty after success; it holds the exception message whenever Success is false.
                return this.error;
            }
        }

        /// <summary>
        /// The filename of the scanned file
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        /// <summary>
        /// The file type of the scan.
        /// </summary>
        public int FileType
        {
            get
            {
                return this.fileType;
            }
        }

        /// <summary>
        /// The FunctionVersion information from the KMCF
        /// </summary>
        public CFParser.FV FunctionVersion
        {
            get
            {
                return this.functionVersion;
            }
        }

        /// <summary>
        /// A string representation of the KMCF parsed job ID
        /// </summary>
        public string JcfJobID
        {
            get
            {
                return this.jcfJobID;
            }
        }

        /// <summary>
        /// The integer representation of the job ID
        /// </summary>
        public int JobID
        {
            get
            {
                return this.jobID;
            }
        }

        /// <summary>
        /// The job ticket value of the scan job
        /// </summary>
        public string JobTicket
        {
            get
            {
                return this.jobTicket;
            }
        }

        /// <summary>
        /// Job submitted time from the KM machine
        /// </summary>
        public DateTime JobTime
        {
            get
            {
                // Equals DateTime.MinValue when no JobInformation element was processed.
                return this.jobTime;
            }
        }

        /// <summary>
        /// Major and minor version of the OpenAPI version
        /// </summary>
        public CFParser.VI OpenAPIVersionInfo
        {
            get
            {
                return this.openAPIVersionInfo;
            }
        }

        /// <summary>
        /// Resolution setting of the scan.
        /// </summary>
        public int Resolution
        {
            get
            {
                return this.resolution;
            }
        }

        /// <summary>
        /// Whether or not the scan job succeeded
        /// </summary>
        public bool ScanWasSuccessful
        {
            get
            {
                // Reflects only the status read from the document and says nothing about whether
                // parsing itself succeeded; see Success for that.
                return this.scanWasSuccessful;
            }
        }

        /// <summary>
        /// The session ID of the scan job
        /// </summary>
        public string SessionID
        {
            get
            {
                return this.sessionID;
            }
        }


        /// <summary>
        /// Whether or not any error occurred
        /// </summary>
        public bool Success
        {
            get
            {
                // Check this first. False means the other properties may be partly filled or still
                // hold their defaults.
                return this.success;
            }
        }


        /// <summary>
        /// The user ID of the user at the KM machine
        /// </summary>
        public string UserID
        {
            get
            {
                return this.userID;
            }
        }

        /// <summary>
        /// The username of the user at the KM machine
        /// </summary>
        public string UserName
        {
            get
            {
                return this.userName;
            }
        }

        /// <summary>
        /// Printer Duplex Setting
        /// </summary>
        public int Duplex
        {
            get
            {
                return duplex;
            }
        }

        /// <summary>
        /// Printer Paper Size Setting
        /// </summary>
        public int PaperSize
        {
            get
            {
                return paperSize;
            }
        }
        #endregion
    }
}
