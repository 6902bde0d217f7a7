using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.WebResources.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Settings for uploading exported files to an FTP server. The password is held as an
    /// encrypted-password view model rather than as plain text.
    /// </summary>
    public class FileExportDestinationFtpUploadViewModel : BaseExportCustomFileDestinationViewModel
    {
        /// <summary>
        /// Assigned only to true, and the getter below does not read it.
        /// </summary>
        private bool _appendFilename;

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>
        /// The url.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(Destination), ErrorMessageResourceName = "WebUploadUrlMissing")]

        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public EncryptedPasswordViewModel Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [append filename].
        /// </summary>
        /// <value>
        /// <c>true</c> if [append filename]; otherwise, <c>false</c>.
        /// </value>
       new public bool AppendFilename
        {
            // This always reports true, whatever was posted, so FTP uploads always append the file
            // name. Because it is declared with new, code that reads AppendFilename through the
            // base type sees the base member instead.
            get { return true; }
            // The incoming value is ignored. Model binding cannot turn the option off.
            set { _appendFilename = true; }
        }

        #region IExportDestinationViewModel Members

        /// <summary>
        /// Gets the type of the destination.
        /// </summary>
        /// <value>
        /// The type of the destination.
        /// </value>
        public override PAExportDestinationType DestinationType
        {
            // This value picks this class when the factory resolves a model by type.
            get { return PAExportDestinationType.FtpUpload; }
        }

        #endregion
    }
}
