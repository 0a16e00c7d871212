/*
 * Sends e-mails to one user through SmtpClient. The address comes from the UsersBLL user record
 * and the SMTP settings from the OptionBLL row keyed by Constant.SettingMailServer. The two
 * constructors fill different fields: the one-argument form is enough for SendScanFiles, while
 * Send reads the print-job fields that only the long form sets. SendScanFiles throws when data is
 * missing, so its caller learns of the failure. Send returns quietly instead, and only logs
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using VelveTia.Business;
using VelveTia.Entity;

namespace VelveTia.Common
{
    /// <summary>
    /// Notifications to a user by e-mail, through the SMTP server of the settings row
    /// Constant.SettingMailServer (F1 host, F2 port, F3 sender address, F4 user, F5 password).
    /// </summary>
    public class NotifyHelper
    {
        /// <summary>
        /// Set by both constructors; it selects the user record that supplies the e-mail address.
        /// </summary>
        private readonly string _userName;

        public NotifyHelper(string userName)
        {
            _userName = userName;
        }

        /// <summary>Mails the scanned files to the user's e-mail address.</summary>
        public void SendScanFiles(List<string> attachments, string body, string title)
        {
            // Checks run before any mail object is created, in this order: a missing user or
            // address, then a missing mail server host. Each throws InvalidOperationException with
            // a message naming what is missing.
            UsersEntity user = UsersBLL.GetUserByName(_userName);
            if (user == null || string.IsNullOrEmpty(user.UserEmail))
            {
                throw new InvalidOperationException(string.Format("User {0} has no e-mail address.", _userName));
            }
            SettingsEntity smtp = OptionBLL.GetSettingByF0(Constant.SettingMailServer);
            if (smtp == null || string.IsNullOrEmpty(smtp.F1))
            {
                throw new InvalidOperationException("The mail server is not set.");
            }
            // The sender is F3. An empty F2 falls back to port 25, and a non-numeric F2 makes
            // Convert.ToInt32 throw FormatException.
            using (MailMessage mail = new MailMessage(smtp.F3, user.UserEmail, title, body ?? string.Empty))
            using (SmtpClient client = new SmtpClient(smtp.F1, string.IsNullOrEmpty(smtp.F2) ? 25 : Convert.ToInt32(smtp.F2)))
            {
                // Each path is opened from disk as an attachment, so a missing file throws before
                // anything is sent. Disposing the message releases the files.
                foreach (string file in attachments)
                {
                    mail.Attachments.Add(new Attachment(file));
                }
                // Credentials are set only when F4 holds a user name; otherwise the message is
                // sent without credentials.
                if (!string.IsNullOrEmpty(smtp.F4))
                {
                    client.Credentials = new NetworkCredential(smtp.F4, smtp.F5);
                }
                client.Send(mail);
            }
        }


        /// <summary>
        /// These print-job fields are set only by the second constructor and read only by Send.
        /// </summary>
        private readonly string _notifyType, _printerName, _hostName, _docName, _pageSize, _duplex, _ruleMsg;
        private readonly DateTime _time;
        private readonly int _monoPages, _colorPages, _copies;

        /// <summary>
        /// A print-job notification: type "1" submitted, "2" released, "3" deleted.
        /// </summary>
        public NotifyHelper(string notifyType, string printerName, string hostName, string userName, string docName, DateTime time,
            string pageSize, string duplex, int monoPages, int colorPages, int copies, string ruleMsg)
        {
            _notifyType = notifyType;
            _printerName = printerName;
            _hostName = hostName;
            _userName = userName;
            _docName = docName;
            _time = time;
            _pageSize = pageSize;
            _duplex = duplex;
            _monoPages = monoPages;
            _colorPages = colorPages;
            _copies = copies;
            _ruleMsg = ruleMsg;
        }

        /// <summary>
        /// Mails the print-job notification to a user who receives notifications (IsReceiveNotify "Y");
        /// runs on its own thread, so failures are only logged.
        /// </summary>
        public void Send()
        {
            try
            {
                UsersEntity user = UsersBLL.GetUserByName(_userName);
                if (user == null || user.IsReceiveNotify != "Y" || string.IsNullOrEmpty(user.UserEmail))
                {
                    return;
                }
                // Any type other than "1" or "2" is reported as deleted, so "3" and unknown values
                // read the same.
                string state = _notifyType == "1" ? "submitted" : _notifyType == "2" ? "released" : "deleted";
                // For example, doc "a.docx", printer P1, host PC1, type "2", duplex "D", 3 mono, 0
                // colour and 1 copy give "Your print job "a.docx" on P1 from PC1 was released at
                // …, duplex, 3 mono and 0 colour pages, 1 copies." followed by _ruleMsg. Any
                // duplex value other than "D" prints as simplex.
                string body = string.Format("Your print job \"{0}\" on {1} from {2} was {3} at {4:yyyy/MM/dd HH:mm:ss}.\r\nPaper {5}, {6}, {7} mono and {8} colour pages, {9} copies. {10}",
                    _docName, _printerName, _hostName, state, _time, _pageSize, _duplex == "D" ? "duplex" : "simplex", _monoPages, _colorPages, _copies, _ruleMsg);
                // A missing mail server row or host ends the call quietly, without writing any log
                // line.
                SettingsEntity smtp = OptionBLL.GetSettingByF0(Constant.SettingMailServer);
                if (smtp == null || string.IsNullOrEmpty(smtp.F1))
                {
                    return;
                }
                using (MailMessage mail = new MailMessage(smtp.F3, user.UserEmail, "Print job " + state, body))
                using (SmtpClient client = new SmtpClient(smtp.F1, string.IsNullOrEmpty(smtp.F2) ? 25 : Convert.ToInt32(smtp.F2)))
                {
                    if (!string.IsNullOrEmpty(smtp.F4))
                    {
                        client.Credentials = new NetworkCredential(smtp.F4, smtp.F5);
                    }
                    client.Send(mail);
                }
            }
            catch (Exception ex)
            {
                // Errors go to the "DataServerLog" logger instead of LogHelper's "VelveTiaLog".
                log4net.LogManager.GetLogger("DataServerLog").Error("Print job notification failed.", ex);
            }
        }
    }
}
