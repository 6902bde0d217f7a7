using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	/// <summary>
	/// Copies HTTP download source settings between the form view model and the domain record in
	/// both directions, overwriting the properties of the object passed in. Neither override calls
	/// the base method, so the assignments here are the whole mapping. URL on the view model pairs
	/// with DownloadUrl on the domain object; all other property names match.
	/// </summary>
	public class FileImportSourceHttpDownloadMapper : BaseModelMapper<FileImportSourceHttpDownloadViewModel, FileImportSourceHttpDownload>
	{
		public override void MapToDomain(FileImportSourceHttpDownload existingDomain, FileImportSourceHttpDownloadViewModel model)
		{
			existingDomain.FileImportSourceId = model.FileImportSourceId;
			// The certificate, cookie and UnsafeBasicAuth flags are copied exactly as the form
			// sends them, with no check here.
			existingDomain.AllowUntrustedCert = model.AllowUntrustedCert;
			existingDomain.Username = model.Username;
			existingDomain.Password = model.Password;
			existingDomain.AllowCookies = model.AllowCookies;
			existingDomain.UnsafeBasicAuth = model.UnsafeBasicAuth;
			existingDomain.DownloadUrl = model.URL;
			existingDomain.Port = model.Port;
			existingDomain.FileTypeCSV = model.FileTypeCSV;
			existingDomain.FileTypeXML = model.FileTypeXML;
			existingDomain.FileTypeZIP = model.FileTypeZIP;
			// Unlike the FTP mapper, this source also carries a ScheduleFileFormat value.
			existingDomain.ScheduleFileFormat = model.ScheduleFileFormat;
			existingDomain.IsDeleted = model.IsDeleted;
			existingDomain.LastModified = model.LastModified;
		}

		public override void MapToModel(FileImportSourceHttpDownloadViewModel existingModel, FileImportSourceHttpDownload domainModel)
		{
			existingModel.FileImportSourceId = domainModel.FileImportSourceId;
			existingModel.AllowUntrustedCert = domainModel.AllowUntrustedCert;
			existingModel.Username = domainModel.Username;
			existingModel.Password = domainModel.Password;
			existingModel.AllowCookies = domainModel.AllowCookies;
			existingModel.UnsafeBasicAuth = domainModel.UnsafeBasicAuth;
			existingModel.URL = domainModel.DownloadUrl;
			existingModel.Port = domainModel.Port;
			existingModel.FileTypeCSV = domainModel.FileTypeCSV;
			existingModel.FileTypeXML = domainModel.FileTypeXML;
			existingModel.FileTypeZIP = domainModel.FileTypeZIP;
			existingModel.ScheduleFileFormat = domainModel.ScheduleFileFormat;
			// Each assignment is independent, so LastModified and IsDeleted may come in either
			// order.
			existingModel.LastModified = domainModel.LastModified;
			existingModel.IsDeleted = domainModel.IsDeleted;
		}
	}
}
