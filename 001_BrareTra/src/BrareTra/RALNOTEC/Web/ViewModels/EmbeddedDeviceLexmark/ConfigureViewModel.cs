/*
 * Carries the form fields for changing an existing Lexmark device's settings: its network address,
 * login, client services URL, serial number, log level, unlock behaviour and shared secret.
 * Validation requires only the address and the client services URL, each reporting a message from
 * a resource class; every other field may be left empty.
 */
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using LexmarkResources = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Lexmark;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark
{
	public partial class ConfigureViewModel
	{
		/// <summary>
		/// Identifies the device to update; it has no validation attribute, so a form without it
		/// leaves zero here.
		/// </summary>
		public int DeviceId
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

		public string MFPUserID
		{
			get;
			set;
		}

		public string MFPPassword
		{
			get;
			set;
		}

		[Required(ErrorMessageResourceName = "ClientServicesUrlRequired", ErrorMessageResourceType = typeof(LexmarkResources.Configure), ErrorMessage = "")]
		public string ClientServicesUrl
		{
			get;
			set;
		}

		public string SerialNumber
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

		/// <summary>
		/// The secret the device's application is configured to share with this server.
		/// </summary>
		public string Secret
		{
			get;
			set;
		}

		public ConfigureViewModel()
		{
		}
	}
}
