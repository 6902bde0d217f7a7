using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// This class helps us with model mapping
    /// </summary>
    public class FileExportDestinationFtpUploadMapper : BaseModelMapper<FileExportDestinationFtpUploadViewModel,
        FileExportDestinationFtpUpload>
    {
        #region Methods

        /// <summary>
        /// Maps a domain model to the web-view model.
        /// </summary>
        /// <param name="existingModel"></param>
        /// <param name="domainModel"></param>
        public override void MapToModel(FileExportDestinationFtpUploadViewModel existingModel,
            FileExportDestinationFtpUpload domainModel)
        {
            existingModel.Url = domainModel.Url;
            existingModel.Hostname = domainModel.Hostname;
            // The domain names this Port while the view model names it PortNumber, so renaming
            // either side means updating both mapping directions.
            existingModel.PortNumber = domainModel.Port;
            existingModel.Username = domainModel.Username;
            // A new password wrapper is built on every mapping, so any password object the view
            // model held before is replaced.
            existingModel.Password = new EncryptedPasswordViewModel(domainModel.Password);
            existingModel.Directory = domainModel.Directory;
            existingModel.UsePassiveMode = domainModel.UsePassiveMode;
            existingModel.ExportFileOptions = domainModel.ExportFileOptions;
        }

        /// <summary>
        /// Maps a web-view model to a domain model.
        /// </summary>
        /// <param name="existingDomain">An existing model with values that need to be updated.</param><param name="model" />
        public override void MapToDomain(FileExportDestinationFtpUpload existingDomain, FileExportDestinationFtpUploadViewModel model)
        {
            existingDomain.Url = model.Url;
            existingDomain.Hostname = model.Hostname;
            existingDomain.Port = model.PortNumber;
            existingDomain.Username = model.Username;
            // A missing password object on the form gives a null password on the destination,
            // overwriting whatever password was stored before.
            existingDomain.Password = model.Password != null ? model.Password.Value : null;
            existingDomain.Directory = model.Directory;
            existingDomain.UsePassiveMode = model.UsePassiveMode;
            existingDomain.ExportFileOptions = model.ExportFileOptions;
        }

        #endregion Methods
    }
}
