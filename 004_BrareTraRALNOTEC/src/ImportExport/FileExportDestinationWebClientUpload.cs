namespace BrareTra.RALNOTEC.ImportExport
{
    using System.Collections.Generic;

    /// <summary>
    /// Delivers file via WebClient upload
    /// </summary>
    public abstract class FileExportDestinationWebClientUpload : BaseFileExportDestination
    {
        /// <summary>
        /// Defaults to false, so the file name is not added to the address unless this is set.
        /// </summary>
        private bool AppendFilenameField;

        /// <summary>
        /// Password and Username are both null until set; Url is null as well, so a destination
        /// built without setting it has no target address.
        /// </summary>
        private string PasswordField;

        private string UrlField;

        private string UsernameField;

        /// <summary>
        /// The upload Method
        /// </summary>
        public abstract string Method { get; }

        /// <summary>
        /// The error message format
        /// </summary>
        protected abstract string ExceptionMessageFormat { get; }

        /// <summary>
        /// Protocols supported for destination UI
        /// </summary>
        public abstract List<string> ValidSchemes { get; }

        /// <summary>
        /// Append PA filename as query string for filename param
        /// </summary>
        public bool AppendFilename
        {
            get
            {
                return this.AppendFilenameField;
            }

            set
            {
                this.AppendFilenameField = value;
            }
        }

        /// <summary>
        /// Basic Auth password
        /// </summary>
        public string Password
        {
            get
            {
                return this.PasswordField;
            }

            set
            {
                this.PasswordField = value;
            }
        }

        /// <summary>
        /// Target URL
        /// </summary>
        public string Url
        {
            get
            {
                return this.UrlField;
            }

            set
            {
                this.UrlField = value;
            }
        }

        /// <summary>
        /// Basic Auth username
        /// </summary>
        public string Username
        {
            get
            {
                return this.UsernameField;
            }

            set
            {
                this.UsernameField = value;
            }
        }
    }
}
