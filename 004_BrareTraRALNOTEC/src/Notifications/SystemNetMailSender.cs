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
        /// <summary>
        /// One logger shared by every instance.
        /// </summary>
        private static ILogger _log = LogManager.GetCurrentClassLogger();

        public bool SendCustomEmail(EmailServerSettings settings, EmailLogo logo, CustomEmailInfo toSend)
        {
            var mailMessage = new MailMessage();
            var addressList = new List<string>();
            bool ret;

            var smtpClient = GetSmtpClient(settings);

            // A null or empty address list leaves no recipients. NotificationService fills in the
            // admin address before calling.
            if (null != toSend.To && toSend.To.Count > 0)
            {
                addressList.AddRange(toSend.To);
            }

            if (null != toSend.FileAttachments && toSend.FileAttachments.Count > 0)
            {
                foreach (var toFile in toSend.FileAttachments)
                {
                    // Attachment opens the file now, so a missing path throws before anything
                    // is sent.
                    var emailFile = new Attachment(toFile);
                    var contentDisposition = emailFile.ContentDisposition;
                    contentDisposition.CreationDate = File.GetCreationTime(toFile);
                    contentDisposition.ModificationDate = File.GetLastWriteTime(toFile);
                    contentDisposition.ReadDate = File.GetLastAccessTime(toFile);
                    emailFile.ContentDisposition.Inline = false;
                    emailFile.Name = Path.GetFileName(toFile);
                    mailMessage.Attachments.Add(emailFile);
                }
            }
            mailMessage.Body = toSend.Message;

            ret = GenericSendMessage(smtpClient, mailMessage,
                toSend.From ?? settings.EmailAddressSystem,
                null,
                addressList, 
                toSend.CC ?? new List<string>(),
                new List<string>(), 
                toSend.Subject);

            return ret;
        }

        public bool SendEmailTemplate(EmailServerSettings settings, EmailLogo logo, List<string> addressList, EmailTemplate toSend)
        {
            var mailMessage = new MailMessage();

            var smtpClient = GetSmtpClient(settings);

            var alternateViewHtml = AlternateView.CreateAlternateViewFromString(toSend.BodyWithVariables, new ContentType(MediaTypeNames.Text.Html));
            // The logo is embedded and referenced from the template HTML by cid:logo.
            if (logo?.LogoData != null)
            {
                var alternateViewImg = new LinkedResource(new MemoryStream(logo.LogoData))
                                       {
                                           ContentType = new ContentType(MediaTypeNames.Image.Jpeg),
                                           TransferEncoding = System.Net.Mime.TransferEncoding.Base64,
                                           ContentId = "logo",
                                           ContentLink = new Uri("cid:logo")
                                       };
                alternateViewHtml.LinkedResources.Add(alternateViewImg);
            }
            
            mailMessage.Body = string.Empty;
            mailMessage.AlternateViews.Add(alternateViewHtml);
            mailMessage.IsBodyHtml = true;

            var ret = GenericSendMessage(smtpClient, mailMessage,
                                            settings.EmailAddressSystem,
                                            null,
                                            addressList, new List<string>(),
                                            new List<string>(), toSend.SubjectWithVariables);

            return ret;
        }

        #region PRIVATE

        private SmtpClient GetSmtpClient(EmailServerSettings settings)
        {
            var client = new SmtpClient(settings.EmailServer, settings.EmailServerPort);
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            // SSL with the login from the settings; without a login the mail server is local and
            // takes care of the auth.
            client.EnableSsl = settings.EmailServerRequiresSSL;
            if (!string.IsNullOrEmpty(settings.EmailServerLogin))
            {
                client.UseDefaultCredentials = false;
                client.Credentials = new System.Net.NetworkCredential(settings.EmailServerLogin, settings.EmailServerPassword);
            }
            else
            {
                client.Credentials = null;
            }

            return client;
        }

        /// <summary>
        /// Addresses and sends the message; a failed send is logged and reported as false.
        /// </summary>
        private bool GenericSendMessage(SmtpClient smtpClient, MailMessage mailMessage, string sender, string alias,
            List<string> to, List<string> cc, List<string> bcc, string subject)
        {
            try
            {
                using (smtpClient)
                using (mailMessage)
                {
                    mailMessage.From = new MailAddress(sender, alias);
                    foreach (var address in to.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.To.Add(address);
                    foreach (var address in cc.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.CC.Add(address);
                    foreach (var address in bcc.Where(a => !string.IsNullOrWhiteSpace(a)))
                        mailMessage.Bcc.Add(address);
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
