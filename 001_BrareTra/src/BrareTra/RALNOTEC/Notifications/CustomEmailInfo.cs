using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Notifications
{
    /// <summary>
    /// Data for SendCustomEmail; the lists start empty so callers can add to To, CC and
    /// FileAttachments without creating them.
    /// </summary>
    public class CustomEmailInfo
    {
        #region Properties

        public string From { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<string> CC { get; set; } = new List<string>();

        public string Subject { get; set; }

        public string Message { get; set; }

        public List<string> FileAttachments { get; set; } = new List<string>();

        /// <summary>
        /// From under the name the export destination sets.
        /// </summary>
        public string FromEmailAddress
        {
            get { return From; }
            set { From = value; }
        }

        /// <summary>
        /// The recipients as one text, separated by ; or , (To holds them one by one).
        /// </summary>
        public string ToEmailAddress
        {
            get { return string.Join(";", To); }
            set { To = (value ?? "").Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList(); }
        }

        /// <summary>
        /// The message is sent as HTML when set.
        /// </summary>
        public bool HtmlFormatted { get; set; }

        /// <summary>
        /// Message under the name the mail sender reads.
        /// </summary>
        public string Body => Message;

        /// <summary>
        /// The recipients of To as mail addresses.
        /// </summary>
        public List<System.Net.Mail.MailAddress> AddressList => To?.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => new System.Net.Mail.MailAddress(a.Trim())).ToList();

        /// <summary>
        /// The files of FileAttachments as the mail sender takes them.
        /// </summary>
        public List<EmailFileInfo> FileList => FileAttachments?.Select(f => new EmailFileInfo(f)).ToList();

        /// <summary>
        /// A mail needs at least one recipient.
        /// </summary>
        public Models.ValidateResult OnValidate()
        {
            var result = new Models.ValidateResult();
            if (To == null || To.Count == 0)
                result.AddError("At least one recipient is required.", "To");
            return result;
        }

        #endregion
    }

    /// <summary>
    /// A file sent with a custom mail: an image is shown in the message (linked by its content id),
    /// any other file is attached.
    /// </summary>
    public class EmailFileInfo
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        public EmailFileInfo(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public string FileName => System.IO.Path.GetFileName(FilePath);

        public bool IsImage => ImageExtensions.Contains(System.IO.Path.GetExtension(FilePath).ToLowerInvariant());

        public string ImageContentId => FileName;
    }
}
