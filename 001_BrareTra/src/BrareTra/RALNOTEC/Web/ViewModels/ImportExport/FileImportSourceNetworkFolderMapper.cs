/*
 * Pairs the network folder view model with its domain type. Both overrides have empty bodies and
 * do not call the base method, so either call leaves its target unchanged.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	public class FileImportSourceNetworkFolderMapper : BaseModelMapper<FileImportSourceNetworkFolderViewModel, FileImportSourceNetworkFolder>
	{
		public override void MapToDomain(FileImportSourceNetworkFolder existingDomain, FileImportSourceNetworkFolderViewModel model)
		{
		}

		public override void MapToModel(FileImportSourceNetworkFolderViewModel existingModel, FileImportSourceNetworkFolder domainModel)
		{
		}
	}
}
