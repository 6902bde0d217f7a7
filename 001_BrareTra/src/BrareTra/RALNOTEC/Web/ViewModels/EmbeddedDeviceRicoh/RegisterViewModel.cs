using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using RicohResources = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Ricoh;
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Web.Enums.EmbeddedDevice;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh
{
	/// <summary>
	/// Form model for registering or unregistering a Ricoh device; the host and admin login name
	/// are required in both cases.
	/// </summary>
	public class RegisterViewModel
	{
		public bool ShowManualRegistrationWarning
		{
			get;
			set;
		}

		/// <summary>
		/// Required only while Unregistering is false, so an unregister post can omit the URL;
		/// RequiredIf's third argument is not defined by this file.
		/// </summary>
		[RequiredIf("Unregistering", false, false, ErrorMessageResourceName = "ClientServicesUrlRequired", ErrorMessageResourceType = typeof(RicohResources.Register))]
		public string ClientServicesUrl
		{
			get;
			set;
		}

		public int DeviceId
		{
			get;
			set;
		}

		public bool Unregistering
		{
			get;
			set;
		}

		/// <summary>
		/// Register here resolves through the EmbeddedDevice resources namespace, not the Ricoh
		/// alias, so the message text is shared with the other device forms.
		/// </summary>
		[Required(ErrorMessageResourceName = "MFPIPOrHostRequired", ErrorMessageResourceType = typeof(Register))]
		public string MFPIPOrHost
		{
			get;
			set;
		}

		public string MFPAdminPassword
		{
			get;
			set;
		}

		public string MFPInstallationPassword
		{
			get;
			set;
		}

		[Required(ErrorMessageResourceName = "MFPAdminLoginNameRequired", ErrorMessageResourceType = typeof(Register))]
		public string MFPAdminLoginName
		{
			get;
			set;
		}

		public RicohEmbeddedLogLevel LogLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Inclusive bounds: 5 and 999 pass, 4 or 1000 fail with TimeoutInvalidError; an int field
		/// left empty fails binding rather than this check.
		/// </summary>
		[Range(5, 999, ErrorMessageResourceName = "TimeoutInvalidError", ErrorMessageResourceType = typeof(Register))]
		public int InactivityTimeout
		{
			get;
			set;
		}

		public RegisterViewModel()
		{
		}

		/// <summary>
		/// The registration of a stored copier: its device's address and settings, and the relay server its
		/// registration (when given) names.
		/// </summary>
		public RegisterViewModel(EmbeddedDeviceRecord device, RicohEmbeddedCopier copier)
		{
			copier = copier ?? new RicohEmbeddedCopier(device);
			DeviceId = copier.DeviceId;
			MFPIPOrHost = copier.RegInfo.MachineAddress;
			InactivityTimeout = copier.RegInfo.InactivityTimeout;
			LogLevel = copier.RegInfo.LogLevel;
			ClientServicesUrl = copier.Configuration.ClientServicesUrl;
			DelegationServer = copier.RegInfo.DelegationServer;
			Port0 = copier.RegInfo.Port0;
			Port1 = copier.RegInfo.Port1;
		}

		/// <summary>
		/// A new registration registers; else the device is registered again.
		/// </summary>
		public void MapFrom(RegistrationParameters parameters)
		{
			SmartNavigation = parameters.SmartNavigation;
			Action = parameters.NewRegistration ? RegistrationAction.Register : RegistrationAction.Reregister;
		}

		public RegistrationAction Action { get; set; }

		/// <summary>
		/// Whether the answer is JSON for the page's script (else the result goes to the next page).
		/// </summary>
		public bool SmartNavigation { get; set; }

		public int PublicId => DeviceId;

		public string DelegationServer { get; set; }

		public int Port0 { get; set; }

		public int Port1 { get; set; }
	}
}
