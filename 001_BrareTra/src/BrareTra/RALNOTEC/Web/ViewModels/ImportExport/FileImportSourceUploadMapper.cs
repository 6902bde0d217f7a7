/*
 * Pairs the upload view model with its domain type. Both overrides are empty and skip the base
 * method, so mapping in either direction changes nothing.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	public class FileImportSourceUploadMapper : BaseModelMapper<FileImportSourceUploadViewModel, FileImportSourceUpload>
	{
		public override void MapToDomain(FileImportSourceUpload existingDomain, FileImportSourceUploadViewModel model)
		{
		}

		public override void MapToModel(FileImportSourceUploadViewModel existingModel, FileImportSourceUpload domainModel)
		{
		}
	}
}
