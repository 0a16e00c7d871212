using System;
using System.Xml;

namespace VelveTia.KonicaMinolta
{
    /// <summary>
    /// Parser for KM logs to make content reports
    /// </summary>
    public class ContentLogParser
    {
        /// <summary>
        /// Fields that are never found in the log stay null, even when Success is true.
        /// </summary>
        private String jobID;
        private String userName;
        private String sendTime;
        private String fileName;
        private String printerSerialNumber;

        private Boolean success;
        private String error;

        /// <summary>
        /// Job ID in KM
        /// </summary>
        public String JobID
        {
            get { return jobID; }
        }
        /// <summary>
        /// The user name that submitted the job at the KM machine
        /// </summary>
        public String UserName
        {
            get { return userName; }
        }
        /// <summary>
        /// When the user submitted the job
        /// </summary>
        public String SendTime
        {
            get { return sendTime; }
        }
        /// <summary>
        /// The scanned filename of the scan job
        /// </summary>
        public String FileName
        {
            get { return fileName; }
        }
        /// <summary>
        /// Whether or not a job successfully parsed. 
        /// This should be checked before using any other values.
        /// </summary>
        public Boolean Success
        {
            get { return success; }
        }
        /// <summary>
        /// If the result is false, this will be a string representation of the error that occurred
        /// </summary>
        public String Error
        {
            get { return error; }
        }

        /// <summary>
        /// The serial number of the KM machine sending the scan job
        /// </summary>
        public String PrinterSerialNumber
        {
            get { return printerSerialNumber; }
        }
        /// <summary>
        /// Initializes the ContentLogParser and starts parsing the given file
        /// </summary>
        /// <param name="KMLogFileName">The filename of the log</param>
        public ContentLogParser(String KMLogFileName)
        {
            // The constructor always catches errors, so the caller must check Success.
            Parser(KMLogFileName);
        }

        /// <summary>
        /// Parses the log file as an XML fragment
        /// </summary>
        /// <param name="KMLogFileName">The path to the file</param>
        private void Parser(String KMLogFileName)
        {
            try
            {
                XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
                // Fragment conformance allows a log with several top-level elements and no single
                // root.
                xmlReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;

                //try to open the file for read
                using (XmlReader docTmp = XmlReader.Create(KMLogFileName, xmlReaderSettings))
                {
                    while (docTmp.Read())
                    {
                        if (docTmp.NodeType == XmlNodeType.Element)
                        {
                            // Tag names are matched without regard to case. When a name repeats,
                            // the last occurrence wins.
                            switch (docTmp.Name.ToUpperInvariant())
                            {
                                case "JOBID":
                                    // The value is taken from the node right after the start tag.
                                    // For an empty element, or one whose first child is not text,
                                    // this is an empty value or whitespace.
                                    docTmp.Read();
                                    // The first two Trim calls are covered by the final Trim,
                                    // which removes all whitespace.
                                    jobID = docTmp.Value.Trim(new char[] { '\n' }).Trim(new char[] { '\t' }).Trim();
                                    break;
                                case "USERNAME":
                                    docTmp.Read();
                                    userName = docTmp.Value.Trim(new char[] { '\n' }).Trim(new char[] { '\t' }).Trim();
                                    break;
                                case "SENDTIME":
                                    docTmp.Read();
                                    sendTime = docTmp.Value.Trim(new char[] { '\n' }).Trim(new char[] { '\t' }).Trim();
                                    break;
                                case "FILENAME":
                                    docTmp.Read();
                                    fileName = docTmp.Value.Trim(new char[] { '\n' }).Trim(new char[] { '\t' }).Trim();
                                    break;
                                case "PRINTERSERIALNUMBER":
                                    docTmp.Read();
                                    printerSerialNumber = docTmp.Value.Trim(new char[] { '\n' }).Trim(new char[] { '\t' }).Trim();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }


                    // This is reached only after the reader hits end of file without an XML error.
                    success = true;
                    error = string.Empty;
                }
            }
            catch (Exception ex)
            {
                success = false;
                error = ex.Message;
            }

        }
    }
}
