using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// This class helps us with model mapping
    /// </summary>
    public class FileExportDestinationHttpUploadMapper : BaseModelMapper<FileExportDestinationHttpUploadViewModel,
        FileExportDestinationHttpUpload>
    {
        #region Methods
        /// <summary>
        /// Maps a web-view model to a domain model.
        /// </summary>
        /// <param name="existingDomain">An existing model with values that need to be updated.</param><param name="model" />
        public override void MapToDomain(FileExportDestinationHttpUpload existingDomain,
            FileExportDestinationHttpUploadViewModel model)
        {
            existingDomain.Url = model.Url;
            existingDomain.Method = model.Method;
            // The timeout is copied unchanged, so a zero or negative value reaches the domain
            // unless it is rejected earlier.
            existingDomain.TimeoutInSeconds = model.TimeoutInSeconds;
            existingDomain.Username = model.Username;
            // When the form sends no password object, the stored password becomes null instead of
            // being left unchanged.
            existingDomain.Password = model.Password != null ? model.Password.Value : null;
            existingDomain.UploadAsMultipart = model.UploadAsMultipart;
            existingDomain.ExportFileOptions = model.ExportFileOptions;
        }

        /// <summary>
        /// Maps a domain model to the web-view model.
        /// </summary>
        /// <param name="existingModel"></param><param name="domainModel"></param>
        public override void MapToModel(FileExportDestinationHttpUploadViewModel existingModel,
            FileExportDestinationHttpUpload domainModel)
        {
            existingModel.Url = domainModel.Url;
            existingModel.Method = domainModel.Method;
            existingModel.TimeoutInSeconds = domainModel.TimeoutInSeconds;
            existingModel.Username = domainModel.Username;
            // A fresh password wrapper is created from the stored password, replacing any wrapper
            // the view model already had.
            existingModel.Password = new EncryptedPasswordViewModel(domainModel.Password);
            existingModel.UploadAsMultipart = domainModel.UploadAsMultipart;
            existingModel.ExportFileOptions = domainModel.ExportFileOptions;
        }

        #endregion Methods
    }
}
