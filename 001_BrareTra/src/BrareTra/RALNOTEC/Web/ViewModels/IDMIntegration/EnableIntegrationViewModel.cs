/*
 * Holds the credentials and site activation key a user submits to enable the integration;
 * validation rejects a missing value in any of the three, with messages taken from the
 * IntegrationEnable resources.
 */
using BrareTra.RALNOTEC.WebResources.IDMIntegration;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration
{
	public class EnableIntegrationViewModel
	{
		[Required(ErrorMessageResourceType = typeof(IntegrationEnable), ErrorMessageResourceName = "ValidIDMUserName")]
		public string IDMUserName { get; set; }

		[Required(ErrorMessageResourceType = typeof(IntegrationEnable), ErrorMessageResourceName = "ValidIDMPassword")]
		public string IDMPassword { get; set; }

		[Required(ErrorMessageResourceType = typeof(IntegrationEnable), ErrorMessageResourceName = "ValidIDMActivationKey")]
		public string IDMSiteActivationKey { get; set; }

		/// <summary>
		/// Carries no Required attribute, so a form without it still passes validation.
		/// </summary>
		public string ClientLocation { get; set; }
	}
}
