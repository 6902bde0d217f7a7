/*
 * Wraps the integration settings form model so an edit view binds to one object.
 */
using BrareTra.RALNOTEC.IDMIntegration;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration
{
	public class EditViewModel
	{
		public IntegrationSettingsViewModel IntegrationSettings { get; set; }
	}
}
