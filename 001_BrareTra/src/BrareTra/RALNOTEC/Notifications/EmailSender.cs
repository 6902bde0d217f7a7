using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using NLog;

namespace BrareTra.RALNOTEC.Notifications
{
    /// <summary>
    /// The sender the notification service sends through: the SmtpClient sender.
    /// </summary>
    internal class EmailSender : SystemNetMailSender
    {
    }

    /// <summary>
    /// The sender a DebugMode setting of "yes" picks: a mail is written to the log, not sent.
    /// </summary>
    internal class EmailDebugSender : IEmailSender
    {
        private static readonly ILogger _log = LogManager.GetCurrentClassLogger();

        public bool SendEmail(EmailServerSettings settings, string from, IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc,
            string replyTo, string subject, string body, bool isHtml, EmailLogo logo, IEnumerable<string> attachments)
        {
            _log.Info("E-mail from {0} to {1}: {2}\n{3}", from ?? settings.Sender, string.Join(", ", to ?? new string[0]), subject, body);
            return true;
        }

        public bool SendEmailTemplate(EmailServerSettings settings, EmailLogo logo, List<string> addressList, EmailTemplate toSend)
        {
            return SendEmail(settings, settings.Sender, addressList, null, null, null, toSend.SubjectWithVariables, toSend.BodyWithVariables, true, logo, null);
        }

        public bool SendCustomEmail(EmailServerSettings settings, EmailLogo logo, CustomEmailInfo toSend)
        {
            return SendEmail(settings, toSend.From, toSend.To, toSend.CC, null, null, toSend.Subject, toSend.Message, toSend.HtmlFormatted, logo, toSend.FileAttachments);
        }
    }
}
