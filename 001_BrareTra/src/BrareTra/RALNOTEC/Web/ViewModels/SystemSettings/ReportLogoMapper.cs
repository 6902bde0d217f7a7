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
		/// A logo's picture is read-only on ReportLogo: it is written through ISettingsService.UpdateReportLogo,
		/// so nothing of the form is copied back.
		/// </summary>
		public override void MapToDomain(ReportLogo existingDomain, SystemSettingsViewModel model)
		{
		}

		/// <summary>
		/// Fills just the report logo's picture and whether it is the default one, leaving every other
		/// settings field of the shared view model untouched.
		/// </summary>
		public override void MapToModel(SystemSettingsViewModel existingModel, ReportLogo domainModel)
		{
			existingModel.ReportLogoData = domainModel.LogoData;
			existingModel.ReportLogoIsDeafult = domainModel.IsDefault;
		}

		#endregion

	}
}
