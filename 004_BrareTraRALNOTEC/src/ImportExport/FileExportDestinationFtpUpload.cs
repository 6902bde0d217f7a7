namespace BrareTra.RALNOTEC.ImportExport
{
    using BrareTra.RALNOTEC.Models;

    using System.Collections.Generic;

    /// <summary>
    /// Delivers file via FTP upload
    /// </summary>
    public class FileExportDestinationFtpUpload : FileExportDestinationWebClientUpload
    {
        /// <summary>
        /// Left unset, this holds the enum's default value, which Method reports as "PUT" unless
        /// that default is POST.
        /// </summary>
        private PAHttpUploadMethod HttpMethodField;

        /// <summary>
        /// Destination name
        /// </summary>
        public override PAExportDestinationType DestinationType
        {
            get { return PAExportDestinationType.FtpUpload; }
        }

        /// <summary>
        /// HTTP POST or PUT
        /// </summary>
        public PAHttpUploadMethod HttpMethod
        {
            get
            {
                return this.HttpMethodField;
            }

            set
            {
                this.HttpMethodField = value;
            }
        }

        /// <summary>
        /// The upload Method
        /// </summary>
        public override string Method
        {
            get
            {
                // Only POST maps to "POST"; every other PAHttpUploadMethod value, including the
                // field's default, falls through to "PUT".
                switch (this.HttpMethod)
                {
                    case PAHttpUploadMethod.POST:
                    { return "POST"; }

                    default:
                    { return "PUT"; }
                }
            }
        }

        /// <summary>
        /// Protocols supported for destination UI
        /// </summary>
        public override List<string> ValidSchemes
        {
            get
            {
                // A new list is built on each read, so a caller that edits the returned list does
                // not change the schemes other callers see.
                return new List<string> { "ftp" };
            }
        }

        /// <summary>
        /// The error message format
        /// </summary>
        protected override string ExceptionMessageFormat
        {
            get
            {
                // The FTP destination reuses the HTTP exception message format, so FTP upload
                // errors are reported with the same wording as HTTP errors.
                return Loc.IntegrationsImport.FILE_EXPORT_DESTINATION_HTTP_EXCEPTION_MESSAGTE_FORMAT;
            }
        }
    }
}
