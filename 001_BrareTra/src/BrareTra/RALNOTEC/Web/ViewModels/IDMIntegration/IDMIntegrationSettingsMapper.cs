using System.Web;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Common;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration
{
	/// <summary>
	/// Only the record-to-form direction is overridden: the stored settings and the next scheduled upload.
	/// </summary>
	public class IDMIntegrationSettingsMapper : BaseModelMapper<IntegrationSettingsViewModel, LocalDeviceUpload>
	{
		private IIDMIntegrationService IDMService;

		/// <summary>
		/// The service is kept for use by this mapper.
		/// </summary>
		public IDMIntegrationSettingsMapper(IIDMIntegrationService idmService)
		{
			IDMService = idmService;
		}

		public override void MapToModel(IntegrationSettingsViewModel existingModel, LocalDeviceUpload domainModel)
		{
			base.MapToModel(existingModel, domainModel);
			existingModel.NextUploadAttempt = IDMService.GetLocalDeviceSchedule().NextRun.GetValueOrDefault();
		}
	}
}
