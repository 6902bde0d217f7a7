/*
 * Extends the general device creation form with Lexmark-specific fields: the new device's id,
 * address, client services URL, log level, unlock behaviour and a choice of automatic
 * registration. The address and client services URL are not plainly required; their RequiredIf
 * attributes make the check depend on the UseAutomaticRegistration flag.
 */
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice;
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using LexmarkResources = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Lexmark;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark
{
	public partial class CreateViewModel : BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel
	{
		public int NewDeviceId
		{
			get;
			set;
		}

		[RequiredIf("UseAutomaticRegistration", true, false, ErrorMessageResourceName = "MFPIPOrHostRequired", ErrorMessageResourceType = typeof(Register))]
		public string MFPIPOrHost
		{
			get;
			set;
		}

		[RequiredIf("UseAutomaticRegistration", true, false, ErrorMessageResourceName = "ClientServicesUrlRequired", ErrorMessageResourceType = typeof(LexmarkResources.Register))]
		public string ClientServicesUrl
		{
			get;
			set;
		}

		/// <summary>
		/// RequiredIf on MFPIPOrHost and ClientServicesUrl refers to this property by its name as a
		/// string, so renaming it silently breaks that condition.
		/// </summary>
		public bool UseAutomaticRegistration
		{
			get;
			set;
		}

		public LexmarkLogLevel LogLevel
		{
			get;
			set;
		}

		public bool UnlockOnNetworkDisconnect
		{
			get;
			set;
		}

		public CreateViewModel() : base()
		{
		}
	}
}
