using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.WebResources.Validation;

using BrareTra.RALNOTEC.WebResources.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Settings for downloading import files over HTTP. It shares the required-URL message with the
    /// FTP download source.
    /// </summary>
    public class FileImportSourceHttpDownloadViewModel : BaseImportSourceViewModel
    {

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>
        /// The url.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(Source), ErrorMessageResourceName = "WebDowloadUrlMissingError")]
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

        #region IImportSourceViewModel Members

        /// <summary>
        /// Gets the type of the source.
        /// </summary>
        /// <value>
        /// The type of the source.
        /// </value>
        public override PAImportSourceType SourceType
        {
            // The mapper factory resolves this model and its view from this value, so the two must
            // match.
            get { return PAImportSourceType.HttpDownload; }
        }

        #endregion
    }
}
