/*
 * Carries the fields for registering a Lexmark device, or for undoing its registration when
 * Unregistering is set. The address is always required. The client services URL is checked through
 * RequiredIf against Unregistering. Login, serial number, log level and unlock behaviour go with
 * the address and have no validation.
 */
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using LexmarkResources = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Lexmark;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark
{
	public partial class RegisterViewModel
	{
		public int DeviceId
		{
			get;
			set;
		}

		public bool ShowManualRegistrationWarning
		{
			get;
			set;
		}

		[Required(ErrorMessageResourceName = "MFPIPOrHostRequired", ErrorMessageResourceType = typeof(Register))]
		public string MFPIPOrHost
		{
			get;
			set;
		}

		/// <summary>
		/// Conditional on the Unregistering flag, named here as a string.
		/// </summary>
		[RequiredIf("Unregistering", false, false, ErrorMessageResourceName = "ClientServicesUrlRequired", ErrorMessageResourceType = typeof(LexmarkResources.Register))]
		public string ClientServicesUrl
		{
			get;
			set;
		}

		public LexmarkLogLevel LogLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Named as a string in ClientServicesUrl's RequiredIf, so renaming it breaks that check.
		/// </summary>
		public bool Unregistering
		{
			get;
			set;
		}

		public string SerialNumber
		{
			get;
			set;
		}

		public string MFPPassword
		{
			get;
			set;
		}

		public string MFPUserID
		{
			get;
			set;
		}

		public bool UnlockOnNetworkDisconnect
		{
			get;
			set;
		}

		public RegisterViewModel()
		{
		}
	}
}
