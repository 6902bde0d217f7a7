using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport {
    /// <summary>
    /// An FTP export destination; uploads files to a remote location.
    /// </summary>
    public class FileExportDestinationFtpUpload
        : FileExportDestinationWebClientUpload
    {
        private PAHttpUploadMethod _method = PAHttpUploadMethod.POST;

        #region Properties

        /// <summary>
        /// FileExportDestinationWebClientUpload handles the upload; this class only supplies its
        /// settings.
        /// </summary>
        public override PAExportDestinationType DestinationType => PAExportDestinationType.DestinationFtpUpload;

        public PAHttpUploadMethod HttpMethod
        {
            get => _method;
            set => _method = value;
        }

        /// <summary>
        /// The method name is passed on as text, with POST used unless HttpMethod is set.
        /// </summary>
        public override string Method => _method.ToString();

        /// <summary>
        /// Only ftp addresses pass the scheme check.
        /// </summary>
        public override List<string> ValidSchemes => new List<string> { { "ftp" } };

        protected override string ExceptionMessageFormat => "There was a problem exporting one or more reports.";

        #endregion
    }
}
