using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
	/// <summary>
	/// <para>EmailLogoMapper</para>
	/// </summary>
	public class EmailLogoMapper : BaseModelMapper<SystemSettingsViewModel, EmailLogo>
	{
		#region Properties

		#endregion

		#region Methods

		/// <summary>
		/// Only the selected logo id is copied; the logo's other stored fields stay as they were on
		/// the existing domain object.
		/// </summary>
		public override void MapToDomain(EmailLogo existingDomain, SystemSettingsViewModel model)
		{
			existingDomain.Id = model.EmailLogoId;
		}

		/// <summary>
		/// Fills just EmailLogoId, leaving every other settings field of the shared view model
		/// untouched.
		/// </summary>
		public override void MapToModel(SystemSettingsViewModel existingModel, EmailLogo domainModel)
		{
			existingModel.EmailLogoId = domainModel.Id;
		}

		#endregion

	}
}
