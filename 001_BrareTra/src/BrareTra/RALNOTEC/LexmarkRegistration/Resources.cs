namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// The names of the BrareTra embedded application package for Lexmark devices (the files of the
    /// package folder the registration installs from) and of its folder on the device.
    /// </summary>
    public static class Resources
    {
        public const string InstallerFileName = "braretra-embedded.fls";
        public const string InstallerName = "installer";
        public const string ESFSettingsFileName = "esfsettings.xml";
        public const string TCPServerURLPath = "apps/braretra";
    }

    /// <summary>
    /// The device's web glue services (paths under the device's address) and the names they answer
    /// with.
    /// </summary>
    public static class WebGlueResources
    {
        public const string SessionPath = "webglue/session";
        public const string SerialNumberPath = "webglue/serialnumber";
        public const string ClientServicesUrlPath = "webglue/clientservices";
        public const string ESFSettingsPath = "webglue/esfsettings";
        public const string ESFSettingsName = "esfsettings";
        public const string FirmwarePath = "webglue/apps";
        public const string FirmwareName = "braretra-embedded";
        public const string StatusDescriptionType = "ESF_REQUEST_INSTALL_APP";
        public const string IdentityPath = "webglue/fls/identity";
        public const string RegistrationsPath = "webglue/fls/registrations";
        public const string AccountsPath = "webglue/fls/accounts";
        public const string ConfigurationPath = "webglue/fls/configuration";
    }
}
