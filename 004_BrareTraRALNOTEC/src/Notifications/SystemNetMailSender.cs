/*
 * Composes System.Net.Mail messages and sends them over SMTP for three kinds of mail: custom mails
 * with file attachments and inline images, template mails with an embedded logo, and a general
 * send with to, cc, bcc, reply-to and attachments. Each entry point builds a MailMessage, takes an
 * SmtpClient configured from EmailServerSettings by GetSmtpClient, and passes both to
 * GenericSendMessage. That method sets sender, recipients and subject, sends, disposes both
 * objects and turns any exception into a logged false. Exceptions raised while the message is
 * being built, such as an attachment path that cannot be opened, happen before that point and are
 * not caught here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using NLog;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.Notifications
{
    partial class SystemNetMailSender : IEmailSender
    {
        private static ILogger _log = LogManager.GetCurrentClassLogger();

        public bool SendCustomEmail(EmailServerSettings settings, EmailLogo logo, CustomEmailInfo toSend)
        {
            var mailMessage = new MailMessage();
            var addressList = new List<string>();
            bool ret;

            var smtpClient = GetSmtpClient(settings);

            // Recipients come only from toSend.AddressList; an empty or null list leaves the
            // message without To addresses.
            if (null != toSend.AddressList && toSend.AddressList.Count > 0)
            {
                foreach (var to in toSend.AddressList)
                {
                    addressList.Add(to.Address);
                };
            }

            mailMessage.Body = toSend.Body;
            mailMessage.IsBodyHtml = toSend.HtmlFormatted;

            AlternateView alternateViewHtml = null;

            // Non-image files become ordinary attachments. Image files switch the message to HTML:
            // the plain body is cleared and each image is linked into one shared HTML view by its
            // ContentId, so the body can refer to it as cid:<id>.
            if (null != toSend.FileList && toSend.FileList.Count > 0)
            {
                foreach (var toFile in toSend.FileList)
                {
                    if (!toFile.IsImage)
                    {
                        // The file's creation, write and access times are copied into the
                        // attachment's content disposition, and it is marked as not inline.
                        var emailFile = new Attachment(toFile.FilePath);
                        var contentDisposition = emailFile.ContentDisposition;
                        contentDisposition.CreationDate = File.GetCreationTime(toFile.FilePath);
                        contentDisposition.ModificationDate = File.GetLastWriteTime(toFile.FilePath);
                        contentDisposition.ReadDate = File.GetLastAccessTime(toFile.FilePath);
                        emailFile.ContentDisposition.Inline = false;
                        emailFile.Name = toFile.FileName;
                        mailMessage.Attachments.Add(emailFile);
                    }
                    else
                    {
                        // All image files share one HTML view of the body, each linking
                        // its own image.
                        if (null == alternateViewHtml)
                        {
                            var sanitizedBody = StringExtensions.Sanitize(toSend.Body).ToString();
                            alternateViewHtml = AlternateView.CreateAlternateViewFromString(sanitizedBody,
                                                                                            new ContentType(MediaTypeNames.Text.Html));
                            mailMessage.AlternateViews.Add(alternateViewHtml);
                        }
                        // Every image is declared as image/jpeg and base64-encoded, whatever its
                        // actual format.
                        var alternateViewImg = new LinkedResource(toFile.FilePath)
                        {
                            ContentType = new ContentType(MediaTypeNames.Image.Jpeg),
                            TransferEncoding = System.Net.Mime.TransferEncoding.Base64,
                            ContentId = toFile.ImageContentId,
                            ContentLink = new Uri("cid:" + toFile.ImageContentId)
                        };
                        alternateViewHtml.LinkedResources.Add(alternateViewImg);

                        // Example: a body with one PDF and one PNG gives a PDF attachment, a PNG
                        // linked into the HTML view and an empty plain Body.
                        mailMessage.Body = string.Empty;
                        mailMessage.IsBodyHtml = true;

                    }
                }
            }

            // Custom mails never have cc, bcc or reply-to.
            ret = GenericSendMessage(smtpClient, mailMessage,
                settings.Sender,
                settings.Alias,
                addressList, 
                new List<string>(),
                new List<string>(), 
                toSend.Subject);

            return ret;
        }

        /// <summary>
        /// The template body is always sent as a sanitized HTML alternate view, and the plain Body
        /// is left empty.
        /// </summary>
        public bool SendEmailTemplate(EmailServerSettings settings, EmailLogo logo, List<string> addressList, EmailTemplate toSend)
        {
            var mailMessage = new MailMessage();

            var smtpClient = GetSmtpClient(settings);

            var sanitizedBody = StringExtensions.Sanitize(toSend.BodyText).ToString();
            var alternateViewHtml = AlternateView.CreateAlternateViewFromString(sanitizedBody, new ContentType(MediaTypeNames.Text.Html));
            // The logo is embedded and referenced from the template HTML by cid:<ContentId>.
            // Without logo data no logo is linked.
            var alternateViewImg = logo?.LogoData == null ? null : new LinkedResource(new MemoryStream(logo.LogoData))
                                       {
                                           ContentType = new ContentType(
                                                                         settings.SecurityType ==
                                                                         SecurityType.Default
                                                                             ? MediaTypeNames.Image.Jpeg 
                                                                             : "image/bmp"),
                                           TransferEncoding = System.Net.Mime.TransferEncoding.Base64,
                                           ContentId = logo.ContentId, 
                                           ContentLink = new Uri("cid:" + logo.ContentId)
                                       };
            // The logo is declared as JPEG only when SecurityType is Default and as image/bmp for
            // every other type, whatever the logo bytes are.
            if (alternateViewImg != null)
                alternateViewHtml.LinkedResources.Add(alternateViewImg);
            
            mailMessage.Body = string.Empty;
            mailMessage.AlternateViews.Add(alternateViewHtml);
            mailMessage.IsBodyHtml = true;

            // The subject is taken from SubjectWithVariables.
            var ret = GenericSendMessage(smtpClient, mailMessage,
                                            settings.Sender,
                                            settings.Alias,
                                            addressList, new List<string>(),
                                            new List<string>(), toSend.SubjectWithVariables);

            return ret;
        }

        /// <summary>
        /// Null recipient lists and a null attachment list count as empty, and a null sender falls
        /// back to settings.Sender. In HTML mode the body lives only in the view and the logo is
        /// linked as JPEG; plain-text mode uses body, or an empty string when body is null.
        /// </summary>
        public bool SendEmail(EmailServerSettings settings, string from, IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc,
            string replyTo, string subject, string body, bool isHtml, EmailLogo logo, IEnumerable<string> attachments)
        {
            var mailMessage = new MailMessage { Body = isHtml ? string.Empty : body ?? string.Empty, IsBodyHtml = isHtml };
            if (isHtml)
            {
                // the HTML body only as a view that the logo is linked into (cid:logo)
                var view = AlternateView.CreateAlternateViewFromString(StringExtensions.Sanitize(body), new ContentType(MediaTypeNames.Text.Html));
                if (logo?.LogoData != null)
                    view.LinkedResources.Add(new LinkedResource(new MemoryStream(logo.LogoData), MediaTypeNames.Image.Jpeg) { ContentId = logo.ContentId });
                mailMessage.AlternateViews.Add(view);
            }
            // Each path is opened as an attachment and named by its file name without the
            // directory.
            foreach (var file in attachments ?? new string[0])
                mailMessage.Attachments.Add(new Attachment(file) { Name = Path.GetFileName(file) });

            return GenericSendMessage(GetSmtpClient(settings), mailMessage, from ?? settings.Sender, settings.Alias,
                (to ?? new string[0]).ToList(), (cc ?? new string[0]).ToList(), (bcc ?? new string[0]).ToList(), subject, replyTo);
        }

        #region PRIVATE

        private SmtpClient GetSmtpClient(EmailServerSettings settings)
        {
            // A new client is made for each message; GenericSendMessage disposes it after sending.
            var client = new SmtpClient(settings.Server, settings.Port);
            // Default forces SSL and drops the process credentials. Anonymous clears credentials.
            // Any other type keeps SmtpClient's defaults. A login in the settings is applied after.
            switch (settings.SecurityType)
            {
                case (SecurityType.Default):
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.UseDefaultCredentials = false;
                    client.EnableSsl = true;
                    break;
                case (SecurityType.Anonymous):
                    // The mail server is local, it will take care of the auth.
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.Credentials = null;
                    break;
            }
            // A configured login replaces whatever credentials the switch left, for every security
            // type, Anonymous included.
            if (!string.IsNullOrEmpty(settings.EmailServerLogin))
            {
                client.UseDefaultCredentials = false;
                client.Credentials = new System.Net.NetworkCredential(settings.EmailServerLogin, settings.EmailServerPassword);
            }

            return client;
        }

        /// <summary>
        /// Addresses and sends the message; a failed send is logged and reported as false.
        /// </summary>
        private bool GenericSendMessage(SmtpClient smtpClient, MailMessage mailMessage, string sender, string alias,
            List<string> to, List<string> cc, List<string> bcc, string subject, string replyTo = null)
        {
            try
            {
                // Client and message are disposed even when Send throws, together with the
                // message's attachments and views, so callers must not reuse them.
                using (smtpClient)
                using (mailMessage)
                {
                    // An invalid sender address throws here and is reported as false below.
                    mailMessage.From = new MailAddress(sender, alias);
                    // Blank recipient entries are skipped, but a malformed one throws and fails
                    // the whole send.
                    foreach (var address in to.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.To.Add(address);
                    foreach (var address in cc.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.CC.Add(address);
                    foreach (var address in bcc.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.Bcc.Add(address);
                    if (!string.IsNullOrWhiteSpace(replyTo))
                        mailMessage.ReplyToList.Add(replyTo);
                    mailMessage.Subject = subject;
                    smtpClient.Send(mailMessage);
                }
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Sending e-mail failed");
                return false;
            }
        }

        #endregion

    }
}
