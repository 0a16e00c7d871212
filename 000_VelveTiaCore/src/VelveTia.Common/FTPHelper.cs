/*
 * Wraps FtpWebRequest calls against one host, port and folder that are fixed at construction. Each
 * public method builds a fresh request through Request, which composes the ftp URL, forces passive
 * mode and picks the credentials, then sends it and disposes the response at once. GetFileList
 * returns bare names, which DownloadFile and DeleteFile join to RemotePath, so a list, download,
 * delete sequence works on the same names. MakeDir takes a path relative to the server root, not
 * to RemotePath.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace VelveTia.Common
{
    /// <summary>
    /// Files in one folder of an FTP server (the MFP's scan drop folder).
    /// </summary>
    public class FTPHelper
    {
        private readonly string _user;
        private readonly string _password;
        private readonly int _port;

        public string RemoteHost { get; private set; }
        public string RemotePath { get; private set; }

        public FTPHelper(string host, string remotePath, string user, string password, int port)
        {
            RemoteHost = host;
            RemotePath = remotePath;
            _user = user;
            _password = password;
            _port = port;
        }

        private FtpWebRequest Request(string path, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(string.Format("ftp://{0}:{1}/{2}", RemoteHost, _port, path));
            request.Method = method;
            request.UsePassive = true;
            request.Credentials = string.IsNullOrEmpty(_user) ? new NetworkCredential("anonymous", "") : new NetworkCredential(_user, _password);
            return request;
        }

        /// <summary>Creates the folder; an existing one is left as it is.</summary>
        public void MakeDir(string dirName)
        {
            try
            {
                // The response is disposed at once, because the request is only sent to make the
                // server act.
                using (Request(dirName, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
                {
                }
            }
            catch (WebException ex)
            {
                // Only status 550 (ActionNotTakenFileUnavailable) is swallowed and taken as the
                // folder already existing. Any other status, or a failure that carries no FTP
                // reply, is rethrown.
                FtpWebResponse response = ex.Response as FtpWebResponse;
                if (response == null || response.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    throw;
                }
            }
        }

        /// <summary>The names of the files in RemotePath.</summary>
        public string[] GetFileList()
        {
            List<string> files = new List<string>();
            // The trailing slash asks for a listing of the folder itself. Path.GetFileName keeps
            // only the last segment of each line, so a server that returns full paths still gives
            // bare names. Blank lines are skipped, and an empty folder gives an empty array.
            using (WebResponse response = Request(RemotePath + "/", WebRequestMethods.Ftp.ListDirectory).GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        files.Add(Path.GetFileName(line.Trim()));
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>Downloads RemotePath/fileName into localDir.</summary>
        public void DownloadFile(string localDir, string fileName)
        {
            // CreateDirectory does nothing when the folder already exists. Binary mode keeps the
            // bytes unchanged, and File.Create overwrites a local file with the same name.
            Directory.CreateDirectory(localDir);
            FtpWebRequest request = Request(RemotePath + "/" + fileName, WebRequestMethods.Ftp.DownloadFile);
            request.UseBinary = true;
            using (WebResponse response = request.GetResponse())
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(Path.Combine(localDir, fileName)))
            {
                source.CopyTo(target);
            }
        }

        /// <summary>
        /// Removes RemotePath/fileName. A refused delete, such as a missing file, makes GetResponse
        /// throw a WebException.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            using (Request(RemotePath + "/" + fileName, WebRequestMethods.Ftp.DeleteFile).GetResponse())
            {
            }
        }
    }
}
