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
		/// A logo's picture is read-only on EmailLogo: it is written through ISettingsService.UpdateEmailLogo,
		/// so nothing of the form is copied back.
		/// </summary>
		public override void MapToDomain(EmailLogo existingDomain, SystemSettingsViewModel model)
		{
		}

		/// <summary>
		/// Fills just the e-mail logo's picture and whether it is the default one, leaving every other
		/// settings field of the shared view model untouched.
		/// </summary>
		public override void MapToModel(SystemSettingsViewModel existingModel, EmailLogo domainModel)
		{
			existingModel.EmailLogoData = domainModel.LogoData;
			existingModel.EmailLogoIsDeafult = domainModel.IsDefault;
		}

		#endregion

	}
}
