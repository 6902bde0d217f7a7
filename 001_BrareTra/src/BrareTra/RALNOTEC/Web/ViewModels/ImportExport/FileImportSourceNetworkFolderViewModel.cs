using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.WebResources.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Settings for reading import files from a network share. The UNC path is required. The
    /// credentials are optional and are not validated here.
    /// </summary>
    public class FileImportSourceNetworkFolderViewModel : BaseImportSourceViewModel
    {

        /// <summary>
        /// Gets or sets the UNC Path.
        /// </summary>
        /// <value>
        /// The UNC.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(Source), ErrorMessageResourceName = "NetworkFolderMissingError")]
        public string UNCPath { get; set; }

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
            get { return PAImportSourceType.NetworkFolder; }
        }

        #endregion
    }
}
