/*
 * Implements the email sender interface using CDO and ADODB types, but both send methods return
 * false without reading their arguments and every helper has an empty body, so callers get a
 * failure result for custom and template emails alike.
 */
using System;
using ADODB;
using CDO;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Notifications
{
    internal class CDOSYSSender : IEmailSender
    {
        private string m_filePath;

        public CDOSYSSender()
        {
        }

        private void ConfigureSMTPWithSettings(IConfiguration configuration, EmailServerSettings settings)
        {
        }

        private void SetAttachmentToCollection(Fields fields, string uri, Object varBody)
        {
        }

        private void AssignLogoValues(EmailLogo logo, Message msg)
        {
        }

        /// <summary>
        /// Returns false for any settings, logo or message, including null ones, since nothing is
        /// dereferenced.
        /// </summary>
        public bool SendCustomEmail(EmailServerSettings settings, EmailLogo logo, CustomEmailInfo toSend)
        {
            return false;
        }

        public bool SendEmailTemplate(EmailServerSettings settings, EmailLogo logo, System.Collections.Generic.List<string> addressList, EmailTemplate toSend)
        {
            return false;
        }

        private void CleanupTempDirectory()
        {
        }
    }
}
