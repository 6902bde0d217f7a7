/*
 * Copies FTP download source settings field by field between the form view model and the domain
 * record, in both directions, writing into the object passed in rather than creating a new one.
 * Neither override calls the base method, so only the fields listed here move. Hostname on the
 * view model pairs with HostName on the domain object; every other property keeps the same name on
 * both sides.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	public class FileImportSourceFtpDownloadMapper : BaseModelMapper<FileImportSourceFtpDownloadViewModel, FileImportSourceFtpDownload>
	{
		public override void MapToDomain(FileImportSourceFtpDownload existingDomain, FileImportSourceFtpDownloadViewModel model)
		{
			existingDomain.FileImportSourceId = model.FileImportSourceId;
			existingDomain.HostName = model.Hostname;
			existingDomain.Port = model.Port;
			existingDomain.Username = model.Username;
			// The password travels both ways, so the form model also receives the stored value.
			existingDomain.Password = model.Password;
			existingDomain.FolderPath = model.FolderPath;
			existingDomain.FileTypeCSV = model.FileTypeCSV;
			existingDomain.FileTypeXML = model.FileTypeXML;
			existingDomain.FileTypeZIP = model.FileTypeZIP;
			existingDomain.Passive = model.Passive;
			existingDomain.UseSSL = model.UseSSL;
			existingDomain.IsDeleted = model.IsDeleted;
			// LastModified is taken from the form, so the domain record keeps whatever timestamp
			// the view model held.
			existingDomain.LastModified = model.LastModified;
		}

		public override void MapToModel(FileImportSourceFtpDownloadViewModel existingModel, FileImportSourceFtpDownload domainModel)
		{
			existingModel.FileImportSourceId = domainModel.FileImportSourceId;
			existingModel.Hostname = domainModel.HostName;
			existingModel.Port = domainModel.Port;
			existingModel.Username = domainModel.Username;
			existingModel.Password = domainModel.Password;
			existingModel.FolderPath = domainModel.FolderPath;
			existingModel.FileTypeCSV = domainModel.FileTypeCSV;
			existingModel.FileTypeXML = domainModel.FileTypeXML;
			existingModel.FileTypeZIP = domainModel.FileTypeZIP;
			existingModel.Passive = domainModel.Passive;
			existingModel.UseSSL = domainModel.UseSSL;
			existingModel.IsDeleted = domainModel.IsDeleted;
			existingModel.LastModified = domainModel.LastModified;
		}
	}
}
