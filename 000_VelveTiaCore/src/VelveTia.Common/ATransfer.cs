using System;
using System.IO;
using System.Net;

namespace VelveTia.Common
{
    /// <summary>
    /// Fetches a print job's spool file from the print server's HTTP service
    /// (GET http://server:port/folder?file=..&amp;type=..&amp;dpi=..&amp;drive=..) into a local file.
    /// </summary>
    public abstract class ATransfer
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ScheduleLog");

        /// <summary>
        /// The kind of spool file asked for ("XPS", "PCLPS").
        /// </summary>
        protected abstract string FileType { get; }

        public bool TransferFile(string fileName, string serverName, string port, string localFile, string folder, int dpi, string drive)
        {
            string url = string.Format("http://{0}:{1}/{2}?file={3}&type={4}&dpi={5}&drive={6}", serverName,
                string.IsNullOrEmpty(port) ? "8100" : port, folder, Uri.EscapeDataString(fileName), FileType, dpi, drive);
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadFile(url, localFile);
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Transfer file {0} from {1} error.", fileName, url), ex);
                if (File.Exists(localFile))
                {
                    File.Delete(localFile);
                }
                return false;
            }
        }
    }
}
