using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
	/// <summary>
	/// <para>ReportLogoMapper</para>
	/// </summary>
	public class ReportLogoMapper : BaseModelMapper<SystemSettingsViewModel, ReportLogo>
	{
		#region Properties

		#endregion

		#region Methods

		/// <summary>
		/// Only the selected logo id is copied; the logo's other stored fields stay as they were on
		/// the existing domain object.
		/// </summary>
		public override void MapToDomain(ReportLogo existingDomain, SystemSettingsViewModel model)
		{
			existingDomain.Id = model.ReportLogoId;
		}

		/// <summary>
		/// Fills just ReportLogoId, leaving every other settings field of the shared view model
		/// untouched.
		/// </summary>
		public override void MapToModel(SystemSettingsViewModel existingModel, ReportLogo domainModel)
		{
			existingModel.ReportLogoId = domainModel.Id;
		}

		#endregion

	}
}
