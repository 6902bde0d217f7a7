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
        public string Subject
        {
            get
            {
                // Each getter replaces a missing value with a fixed default and stores it, so
                // later reads return that default.
                if (string.IsNullOrWhiteSpace(_subject))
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
                if (string.IsNullOrWhiteSpace(_from))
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
                if (string.IsNullOrWhiteSpace(_to))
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
                if (string.IsNullOrWhiteSpace(_message))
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

        /// <summary>
        /// The mail server the files are sent through; with none, the system's e-mail settings.
        /// </summary>
        public string SmtpServer { get; set; }
        public int PortNumber { get; set; } = 25;
        public string Username { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }

        public override PAExportDestinationType DestinationType { get { return PAExportDestinationType.Email; } }

        /// <summary>
        /// Sends one email with the exported files attached (none when the export failed) to the
        /// recipients in To (separated by ; or ,).
        /// </summary>
        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {
            await Task.Yield();
            var files = new List<string>();
            // Files are attached only for an export that succeeded; a failed one still gets an
            // email, just without attachments.
            if (results.State == PATaskResultState.Success && results.Deliverables != null)
            {
                files.AddRange(results.Deliverables);
            }
            var request = new CustomEmailInfo()
            {
                From = From,
                To = To.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList(),
                Subject = Subject,
                Message = Message,
            };

            //only attach if there are results
            if (files.Any())
            {
                request.FileAttachments.AddRange(files);
            }

            var sent = string.IsNullOrWhiteSpace(SmtpServer)
                ? new NotificationService(new DataLayer.SettingsRetrieveService()).SendCustomEmail(request)
                : new SystemNetMailSender().SendCustomEmail(new EmailServerSettings { EmailServer = SmtpServer, EmailServerPort = (ushort)PortNumber, EmailServerLogin = Username, EmailServerPassword = Password, EmailServerRequiresSSL = EnableSsl, EmailAddressSystem = From }, null, request);
            return sent ? new ValidateResult() : new ValidateResult(false, "The e-mail with the exported files could not be sent.");
        }

        public override ValidateResult Validate()
        {
            return ValidateDestination(new CustomEmailInfo { To = (_to ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList() });
        }

        /// <summary>
        /// Returns the email info's own validation result when it fails, otherwise a passed result.
        /// </summary>
        ValidateResult ValidateDestination(CustomEmailInfo emailInfo)
        {

            ValidateResult result;

            result = emailInfo.OnValidate();
            if (!result.Success)
            {
                return result;
            }

            return new ValidateResult();

        }


    }

}
