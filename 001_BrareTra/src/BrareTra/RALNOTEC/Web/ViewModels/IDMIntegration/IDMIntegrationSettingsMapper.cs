using System.Web;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Common;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration
{
	/// <summary>
	/// Only the record-to-form direction is overridden, and it copies nothing into the form.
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
		}
	}
}
