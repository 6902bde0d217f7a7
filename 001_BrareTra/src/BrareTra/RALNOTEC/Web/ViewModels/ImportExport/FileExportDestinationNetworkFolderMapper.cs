using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// This class helps us with model mapping
    /// </summary>
    public class FileExportDestinationNetworkFolderMapper : BaseModelMapper<FileExportDestinationNetworkFolderViewModel, FileExportDestinationNetworkFolder>
    {
        #region Methods

        /// <summary>
        /// Maps a web-view model to a domain model.
        /// </summary>
        /// <param name="existingDomain">An existing model with values that need to be updated.</param><param name="model" />
        public override void MapToDomain(FileExportDestinationNetworkFolder existingDomain,
            FileExportDestinationNetworkFolderViewModel model)
        {
            // The path is copied as posted; the view model's required check is the only guard
            // against an empty path.
            existingDomain.UNCPath = model.UNCPath;
            existingDomain.Username = model.Username;
            // If the form carries no password object, the stored password is set to null, so
            // omitting it clears the saved password.
            existingDomain.Password = model.Password != null ? model.Password.Value : null;
            existingDomain.ExportFileOptions = model.ExportFileOptions;
        }

        /// <summary>
        /// Maps a domain model to the web-view model.
        /// </summary>
        /// <param name="existingModel"></param><param name="domainModel"></param>
        public override void MapToModel(FileExportDestinationNetworkFolderViewModel existingModel,
            FileExportDestinationNetworkFolder domainModel)
        {
            existingModel.UNCPath = domainModel.UNCPath;
            existingModel.Username = domainModel.Username;
            // Each mapping wraps the stored password in a new view model object, discarding the
            // one already on the form model.
            existingModel.Password = new EncryptedPasswordViewModel(domainModel.Password);
            existingModel.ExportFileOptions = domainModel.ExportFileOptions;
        }

        #endregion Methods
    }
}
