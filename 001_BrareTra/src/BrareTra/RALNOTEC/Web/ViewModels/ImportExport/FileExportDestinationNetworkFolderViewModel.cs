using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Represents a network folder export destination for the web-view.
    /// </summary>
    public class FileExportDestinationNetworkFolderViewModel : BaseExportCustomFileDestinationViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the destination type.
        /// </summary>
        public override PAExportDestinationType DestinationType
        {
            // Fixed per class so the screen can tell the destination kind from the view model type
            // alone, with no stored field to keep in sync.
            get { return PAExportDestinationType.NetworkFolder; }
        }

        /// <summary>
        /// Path to the network folder
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.ImportExport.Destination), ErrorMessageResourceName = "NetworkFolderMissingError")]
        public string UNCPath { get; set; }

        /// <summary>
        /// Username to access the network folder.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Password to access the network folder.
        /// </summary>
        public EncryptedPasswordViewModel Password { get; set; }

        #endregion Properties
    
        public override IExportDestination CreateExportDestination()
        {
            return new FileExportDestinationNetworkFolderMapper().MapToDomain(this);
        }
    }
}
