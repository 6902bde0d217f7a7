/*
 * Sends exported files by e-mail, one message per task result, taking the addresses, subject and
 * body from properties that fall back to fixed defaults when left missing. Successful results
 * attach their export files, and results in other states still send a message with no attachments.
 * A message goes through the destination's own SMTP settings when a server is named, otherwise
 * through the task's notification service. The first failed send ends delivery.
 */
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportDestinationEmail : BaseFileExportDestination
    {

        string _subject;
        /// <summary>
        /// Reading the property stores the default in the field, so after the first read the field
        /// is no longer missing; From, To and Message behave the same way.
        /// </summary>
        public string Subject
        {
            get
            {
                if (_subject.IsMissing())
                {
                    _subject = "Exported Files from";
                }
                return _subject;
            }
            set
            {
                _subject = value;
            }
        }

        string _from;
        public string From
        {
            get
            {
                if (_from.IsMissing())
                {
                    _from = "admin@mailhost.example";
                }
                return _from;
            }
            set
            {
                _from = value;
            }
        }

        string _to;
        public string To
        {
            get
            {
                if (_to.IsMissing())
                {
                    _to = "admin@mailhost.example";
                }
                return _to;
            }
            set
            {
                _to = value;
            }
        }

        string _message;
        public string Message
        {
            get
            {
                if (_message.IsMissing())
                {
                    _message = "Please view attached files.";
                }
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        INotificationService _notificationService;

        /// <summary>
        /// The mail server the files are sent through; with none, the system's e-mail settings.
        /// </summary>
        public string SmtpServer { get; set; }
        /// <summary>
        /// This is cast to ushort when sending, so values above 65535 wrap; for example, 70000
        /// becomes 4464.
        /// </summary>
        public int PortNumber { get; set; } = 25;
        public string Username { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }

        public override PAExportDestinationType DestinationType { get { return PAExportDestinationType.Email; } }

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {

            var allResults = results.Results.ToList();
            foreach (var result in allResults)
            {
                var files = new List<string>();
                // Only successful results contribute attachments.
                if (result.State == PATaskResultState.Success)
                {
                    files.AddRange(result.GetExportFiles());
                }
                var request = new CustomEmailInfo()
                {
                    FromEmailAddress = From,
                    ToEmailAddress = To,
                    Subject = Subject,
                    Message = Message,
                    HtmlFormatted = false,
                };

                //only attach if there are results
                if (files.Any())
                {
                    request.FileAttachments.AddRange(files);
                }

                // the destination's own mail server, when it names one
                if (!SmtpServer.IsMissing())
                {
                    // From supplies both the message sender and the server's system address. A
                    // false return aborts delivery with a fixed error, and any later results are
                    // not sent.
                    if (!new SystemNetMailSender().SendCustomEmail(new EmailServerSettings { EmailServer = SmtpServer, EmailServerPort = (ushort)PortNumber, EmailServerLogin = Username, EmailServerPassword = Password, EmailServerRequiresSSL = EnableSsl, EmailAddressSystem = From }, null, request))
                    {
                        return new ValidateResult(false, "The e-mail with the exported files could not be sent.");
                    }
                    // A direct send that succeeded must not also go through the notification
                    // service.
                    continue;
                }

                // The notification service's own result is returned unchanged on failure, which
                // stops the loop just as the direct path does.
                var validateResult = await concierge.NotificationService.SendCustomMessageAsync(request).ConfigureAwait(false);
                if (!validateResult.Success)
                {
                    return validateResult;
                }
            }

            return ValidateResult.Passed();

        }

        public override ValidateResult Validate()
        {
            // This reads the backing field rather than To, so an unset recipient is validated as
            // missing instead of as the default address.
            return ValidateDestination(new CustomEmailInfo { ToEmailAddress = _to });
        }

        /// <summary>
        /// The message info's own OnValidate alone decides the outcome, and its failure is passed
        /// through unchanged.
        /// </summary>
        ValidateResult ValidateDestination(CustomEmailInfo emailInfo)
        {

            ValidateResult result;

            result = emailInfo.OnValidate();
            if (!result.Success)
            {
                return result;
            }

            return ValidateResult.Passed();

        }

    }

}
