using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Enumerations;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh
{
    /// <summary>
    /// A Ricoh device's configuration as its configuration page shows it: the values of the same
    /// name mapped from the device's configuration, its copier (login, release) and card options.
    /// </summary>
    public class ChoicesViewModel
    {
        public DeviceLanguage Language { get; set; }
        public string MFPHostOrIP { get; set; }
        public string ClientServicesUrl { get; set; }
        public RicohEmbeddedLogLevel LogLevel { get; set; }
        public int InactivityTimeout { get; set; }
        public bool IsAutomaticallyRegistered { get; set; }
        public RicohEmbeddedProductType EmbeddedProductType { get; set; }
        public string ProductVersion { get; set; }

        public CopierAuthOption AuthOption { get; set; }
        public bool ReleaseAuto { get; set; }
        public bool RequirePassword { get; set; }
        public bool AllowNetworkLoginFallback { get; set; }
        public bool AllowCardRegistration { get; set; }

        public void CopierOptionsFromRicohConfiguration(RicohEmbeddedConfiguration config)
        {
            AuthOption = config.AuthOption;
            ReleaseAuto = config.ReleaseAuto;
            RequirePassword = config.RequirePassword;
        }

        public void CardOptionsFromRicohConfiguration(RicohEmbeddedConfiguration config)
        {
            AllowCardRegistration = config.AllowCardRegistration;
            AllowNetworkLoginFallback = config.AllowNetworkLoginFallback;
        }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh
{
    /// <summary>
    /// What an unregistration of a Ricoh device takes (the registration form's values of the same name).
    /// </summary>
    public class RegisterUnregisterViewModel
    {
        public int DeviceId { get; set; }
        public string MFPIPOrHost { get; set; }
        public string MFPAdminLoginName { get; set; }
        public string MFPAdminPassword { get; set; }
        public string MFPInstallationPassword { get; set; }
        public int InactivityTimeout { get; set; }
        public RicohEmbeddedLogLevel LogLevel { get; set; }

        /// <summary>
        /// The device's registration info the Ricoh client reaches it with.
        /// </summary>
        public EmbeddedCommunication.Models.RicohRegInfo ToEntity()
        {
            return new EmbeddedCommunication.Models.RicohRegInfo { Id = DeviceId, MachineAddress = MFPIPOrHost, AdminUsername = MFPAdminLoginName, AdminPassword = MFPAdminPassword, InstallationPassword = MFPInstallationPassword, InactivityTimeout = InactivityTimeout, LogLevel = LogLevel };
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Enums.EmbeddedDevice
{
    public enum RegistrationAction
    {
        Register,
        Unregister,
        Reregister
    }
}

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Consts
{
    public static class EmbeddedConsts
    {
        public enum RegistrationResult
        {
            Success,
            Failed
        }
    }

    public static class EmbeddedStrings
    {
        public const string Postregistration_Failure = "The registration failed ({0}).";
    }
}
