using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Notifications
{
    /// <summary>
    /// Sends template or custom e-mails using explicit server settings and logo; returns success as
    /// a bool.
    /// </summary>
    internal interface IEmailSender
    {
        bool SendEmailTemplate(EmailServerSettings settings, EmailLogo logo, List<string> addressList, EmailTemplate toSend);

        bool SendCustomEmail(EmailServerSettings settings, EmailLogo logo, CustomEmailInfo toSend);

        /// <summary>
        /// One mail from the given address; cc, bcc, a blank reply-to and the attachments may be left out.
        /// </summary>
        bool SendEmail(EmailServerSettings settings, string from, IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc,
            string replyTo, string subject, string body, bool isHtml, EmailLogo logo, IEnumerable<string> attachments);
    }
}
