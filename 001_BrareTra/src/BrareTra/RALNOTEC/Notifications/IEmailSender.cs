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
    }
}
