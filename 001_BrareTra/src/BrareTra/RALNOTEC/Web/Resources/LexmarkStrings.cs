/*
 * Provides fixed English texts for the Lexmark device screens and the copier records, as static
 * properties grouped into two classes. Each getter returns the same literal on every read. Texts
 * with numbered placeholders have to be formatted by the caller, with arguments in placeholder
 * order.
 */
namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Messages of the Lexmark device screen's cloud (PIN) and automatic registration.
    /// </summary>
    public static class LexmarkStrings
    {
        /// <summary>
        /// Confirmation shown after a device is added, paired with Updated for a save.
        /// </summary>
        public static string Created { get { return "The Lexmark device was added."; } }
        public static string Updated { get { return "The Lexmark device was saved."; } }
        public static string DescriptionLexmarkManagementFilesRemoved { get { return "The Lexmark management application files were removed."; } }
        /// <summary>
        /// Paired with ManagementApplicationFilesRemoved for the opposite step.
        /// </summary>
        public static string ManagementApplicationFilesRegistered { get { return "The device was registered with the Lexmark cloud."; } }
        public static string ManagementApplicationFilesRemoved { get { return "The device's registration with the Lexmark cloud was removed."; } }
        /// <summary>
        /// The EmbeddedFeature texts are short feature labels rather than sentences.
        /// </summary>
        public static string EmbeddedFeatureEnhancedAuditLogsDescription { get { return "Enhanced audit logs"; } }
        public static string EmbeddedFeatureHardwareManagementDescription { get { return "Hardware management"; } }
        public static string EmbeddedFeatureServerlessJobUploadDescription { get { return "Serverless job upload"; } }
        public static string EmbeddedFeatureConfigureOnDeviceEnhancedEmbeddedModeDescription { get { return "Enhanced embedded mode (configured on the device)"; } }
        public static string EmbeddedFeatureExtendedRelayAgentModeDescription { get { return "Extended relay agent mode"; } }
        public static string EmbeddedFeatureAllowLoginWithBarcodesDescription { get { return "Sign in with barcodes"; } }
        public static string ErrorCalendarViewNeedDelegatedPermissionsRequiresAdmin { get { return "Features that need delegated permissions must be allowed by an administrator."; } }
        public static string ErrorCouldNotCompleteUnregistration { get { return "The registration with the Lexmark cloud could not be removed."; } }
        /// <summary>
        /// Covers the case where the account was made but its user did not come back.
        /// </summary>
        public static string ErrorCreatedServiceAccount { get { return "A service account was created on the device, but its user was not returned."; } }
        public static string RegInfoHelp { get { return "Enter the PIN the Lexmark cloud shows for this device."; } }
        /// <summary>
        /// The error for a registration read that fails with the user and password entered.
        /// </summary>
        public static string ValidationErrorAutomaticRegistration { get { return "The device's registration could not be read with this user and password."; } }
        public static string ValidationErrorCouldNotCreateServiceAccount { get { return "No service account could be created on the device."; } }
        public static string ValidationErrorCouldNotRegisterCopier { get { return "The Lexmark device could not be registered."; } }
        /// <summary>
        /// {0} is the device and {1} is the PIN, in that order.
        /// </summary>
        public static string ValidationErrorCouldNotRegisterWithPin { get { return "The device {0} could not be registered with the PIN {1}."; } }
    }

    /// <summary>
    /// Messages of the copier records.
    /// </summary>
    public static class DomainStrings
    {
        public static string ValidationErrorCopierNameInUse { get { return "The device already has a name."; } }
        /// <summary>
        /// States a limit of 16 characters; the check that enforces it is not here.
        /// </summary>
        public static string ValidationErrorDeviceName16 { get { return "The device name may be 16 characters at most."; } }
        /// <summary>
        /// {0} is the record the device is already registered as.
        /// </summary>
        public static string ValidationErrorRecordConflict { get { return "The device is already registered as {0}."; } }
    }
}
