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
        private readonly string _userName;

        public NotifyHelper(string userName)
        {
            _userName = userName;
        }

        /// <summary>Mails the scanned files to the user's e-mail address.</summary>
        public void SendScanFiles(List<string> attachments, string body, string title)
        {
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
            using (MailMessage mail = new MailMessage(smtp.F3, user.UserEmail, title, body ?? string.Empty))
            using (SmtpClient client = new SmtpClient(smtp.F1, string.IsNullOrEmpty(smtp.F2) ? 25 : Convert.ToInt32(smtp.F2)))
            {
                foreach (string file in attachments)
                {
                    mail.Attachments.Add(new Attachment(file));
                }
                if (!string.IsNullOrEmpty(smtp.F4))
                {
                    client.Credentials = new NetworkCredential(smtp.F4, smtp.F5);
                }
                client.Send(mail);
            }
        }
    }
}
