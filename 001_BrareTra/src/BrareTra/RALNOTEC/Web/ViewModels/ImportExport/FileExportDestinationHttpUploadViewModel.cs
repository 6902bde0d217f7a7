using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.WebResources.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Settings for uploading exported files over HTTP. It carries the same URL and credential
    /// fields as the FTP model and adds an upload method.
    /// </summary>
    public class FileExportDestinationHttpUploadViewModel : BaseExportCustomFileDestinationViewModel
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
        /// Gets or sets upload method
        /// </summary>
        public PAHttpUploadMethod Method { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [append filename].
        /// </summary>
        /// <value>
        /// <c>true</c> if [append filename]; otherwise, <c>false</c>.
        /// </value>
        new public bool AppendFilename
        {
            // This always reports true, so HTTP uploads always append the file name. It is
            // declared with new, so reads made through the base type reach the base member
            // instead.
            get { return true; }
            // The posted value is discarded. The option cannot be switched off from the form.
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
            get { return PAExportDestinationType.HttpUpload; }
        }

        #endregion
    }
}
