namespace BrareTra.RALNOTEC.ImportExport
{
    using BrareTra.RALNOTEC.Models;

    using System.Collections.Generic;

    /// <summary>
    /// Delivers file via HTTP POST
    /// </summary>
    public class FileExportDestinationHttpUpload : FileExportDestinationWebClientUpload
    {
        /// <summary>
        /// Kept separately from the FTP subclass's field; the two destinations do not share a
        /// method setting.
        /// </summary>
        private PAHttpUploadMethod HttpMethodField;

        /// <summary>
        /// Destination name
        /// </summary>
        public override PAExportDestinationType DestinationType
        {
            get { return PAExportDestinationType.HttpUpload; }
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
                // Any value other than POST, including the unset default, gives "PUT".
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
                // Both plain and secure HTTP are accepted; the FTP destination accepts only "ftp".
                return new List<string> { "http", "https" };
            }
        }

        /// <summary>
        /// The error message format
        /// </summary>
        protected override string ExceptionMessageFormat
        {
            get
            {
                // The HTTP and FTP destinations use the same message format.
                return Loc.IntegrationsImport.FILE_EXPORT_DESTINATION_HTTP_EXCEPTION_MESSAGTE_FORMAT;
            }
        }
    }
}
