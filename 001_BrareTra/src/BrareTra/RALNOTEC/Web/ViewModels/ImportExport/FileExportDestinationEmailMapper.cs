using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// This class helps us with model mapping
    /// </summary>
    public class FileExportDestinationEmailMapper : BaseModelMapper<FileExportDestinationEmailViewModel, FileExportDestinationEmail>
    {
        #region Methods
        /// <summary>
        /// Maps a web-view model to a domain model.
        /// </summary>
        /// <param name="existingDomain">An existing model with values that need to be updated.</param><param name="model" />
        public override void MapToDomain(FileExportDestinationEmail existingDomain,
            FileExportDestinationEmailViewModel model)
        {
            existingDomain.From = model.From;
            existingDomain.Recipients = model.Recipients;
            existingDomain.Subject = model.Subject;
            existingDomain.Body = model.Body;
            existingDomain.SmtpServer = model.SmtpServer;
            // The port is copied as entered, so any range check has to happen before mapping.
            existingDomain.PortNumber = model.PortNumber;
            existingDomain.Username = model.Username;
            // A form posted without a password object stores null, and the stored password is
            // cleared rather than kept.
            existingDomain.Password = model.Password != null ? model.Password.Value : null;
            existingDomain.EnableSsl = model.EnableSsl;
            existingDomain.ExportFileOptions = model.ExportFileOptions;
        }

        /// <summary>
        /// Maps a domain model to the web-view model.
        /// </summary>
        /// <param name="existingModel"></param><param name="domainModel"></param>
        public override void MapToModel(FileExportDestinationEmailViewModel existingModel,
            FileExportDestinationEmail domainModel)
        {
            existingModel.From = domainModel.From;
            existingModel.Recipients = domainModel.Recipients;
            existingModel.Subject = domainModel.Subject;
            existingModel.Body = domainModel.Body;
            existingModel.SmtpServer = domainModel.SmtpServer;
            existingModel.PortNumber = domainModel.PortNumber;
            existingModel.Username = domainModel.Username;
            // Sets the value on the password object already held by the view model instead of
            // creating a new one as the other destination mappers do.
            existingModel.Password.Value = domainModel.Password;
            existingModel.EnableSsl = domainModel.EnableSsl;
            existingModel.ExportFileOptions = domainModel.ExportFileOptions;
        }

        #endregion Methods
    }
}
