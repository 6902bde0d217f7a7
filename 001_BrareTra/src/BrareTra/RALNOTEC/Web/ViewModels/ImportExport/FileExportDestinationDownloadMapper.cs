using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// This class helps us with model mapping
    /// </summary>
    public class FileExportDestinationDownloadMapper : BaseModelMapper<FileExportDestinationDownloadViewModel, FileExportDestinationDownload>
    {
        #region Methods

        /// <summary>
        /// Maps a web-view model to a domain model.
        /// </summary>
        /// <param name="existingDomain">An existing model with values that need to be updated.</param><param name="model" />
        public override void MapToDomain(FileExportDestinationDownload existingDomain, FileExportDestinationDownloadViewModel model)
        {
            // Only the file options are copied, because a browser download has no server, path or
            // credentials to store.
            existingDomain.FileOptions = model.FileOptions;
        }

        /// <summary>
        /// Maps a domain model to the web-view model.
        /// </summary>
        /// <param name="existingModel"></param><param name="domainModel"></param>
        public override void MapToModel(FileExportDestinationDownloadViewModel existingModel, FileExportDestinationDownload domainModel)
        {
            // The view model's file options refer to the same object the domain holds, so later
            // edits to one are seen by the other.
            existingModel.FileOptions = domainModel.FileOptions;
        }

        #endregion Methods

    }
}
