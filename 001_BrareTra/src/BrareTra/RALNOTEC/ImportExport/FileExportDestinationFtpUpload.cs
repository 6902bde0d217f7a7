using System.Collections.Generic;
using System.Net;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport {
    /// <summary>
    /// An FTP export destination; uploads files to a remote location.
    /// </summary>
    public class FileExportDestinationFtpUpload
        : FileExportDestinationWebClientUpload, IFtpDestination
    {
        private PAHttpUploadMethod _method = PAHttpUploadMethod.Post;

        #region Properties

        /// <summary>
        /// FileExportDestinationWebClientUpload handles the upload; this class only supplies its
        /// settings.
        /// </summary>
        public override PAExportDestinationType DestinationType => PAExportDestinationType.FtpUpload;

        public override PAFileExporterType AdapterType => PAFileExporterType.FTP;

        public PAHttpUploadMethod HttpMethod
        {
            get => _method;
            set => _method = value;
        }

        /// <summary>
        /// An FTP server takes a file by STOR whatever HttpMethod holds (WebClient refuses an HTTP
        /// verb on an ftp address).
        /// </summary>
        public override string Method => WebRequestMethods.Ftp.UploadFile;

        /// <summary>
        /// Only ftp addresses pass the scheme check.
        /// </summary>
        public override List<string> ValidSchemes => new List<string> { { "ftp" } };

        protected override string ExceptionMessageFormat => "There was a problem exporting one or more reports.";

        #endregion
    }
}
