using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// Sends mail over SMTP.
    /// </summary>
    public class EmailUtil
    {
        /// <summary>
        /// Sends the mail; false and the reason when it fails.
        /// </summary>
        public (bool, string) SendEmail(EmailInfo email)
        {
            try
            {
                using (var message = new MailMessage())
                {
                    message.From = new MailAddress(string.IsNullOrEmpty(email.SendingEmail) ? email.Account : email.SendingEmail, email.SenderName ?? "");
                    Split(email.Addressee).ForEach(x => message.To.Add(x));
                    Split(email.CarbonCopy).ForEach(x => message.CC.Add(x));
                    Split(email.Bcc).ForEach(x => message.Bcc.Add(x));
                    message.Subject = email.EmailTopic ?? "";
                    message.Body = email.EmailBody ?? "";
                    message.IsBodyHtml = email.IsContentIsHTML;
                    message.SubjectEncoding = Encoding.UTF8;
                    message.BodyEncoding = Encoding.UTF8;
                    Split(email.Annex).ForEach(x => message.Attachments.Add(new Attachment(x)));
                    using (var client = new SmtpClient(email.EmailServer, email.Port > 0 ? email.Port : 25))
                    {
                        client.EnableSsl = email.IsUseEncryptConnection;
                        if (!string.IsNullOrEmpty(email.Account))
                        {
                            client.Credentials = new NetworkCredential(email.Account, email.Password);
                        }
                        client.Send(message);
                    }
                }
                return (true, "");
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(e.Message, e);
                return (false, e.Message);
            }
        }

        private static List<string> Split(string text)
        {
            return (text ?? "").Split(new[] { ';', ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        }
    }
}
