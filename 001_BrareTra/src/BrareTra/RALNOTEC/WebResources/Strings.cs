/*
 * Gathers the fixed English texts of the site's shared pages: the access-denied page, the custom
 * field values grid's column headings, the device screen's add and registration errors, and the
 * inline edit confirmation. Every member is a static getter that returns one literal, so a text
 * never varies by caller or culture.
 */
namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Texts of the site's shared pages (the access-denied page, ~/Views/Error/AuthorizedError).
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Because the constructor is internal, code outside this assembly reaches the class only
        /// through its static properties.
        /// </summary>
        internal Strings() { }

        public static string AccessDeniedHeader { get { return "Access denied"; } }
        public static string AccessDeniedDetails { get { return "You do not have permission to access that area of the site."; } }

        // the custom field values grid (~/Views/CustomField/ValuesList)
        public static string DisplayOrder { get { return "Order"; } }
        public static string DefaultValue { get { return "Default"; } }
        public static string Value { get { return "Value"; } }
        public static string Description { get { return "Description"; } }
        public static string DateModified { get { return "Modified"; } }
        public static string New { get { return "New"; } }
        public static string Edit { get { return "Edit"; } }
        public static string Delete { get { return "Delete"; } }

        // the Xerox device screen's answers (EmbeddedDeviceXerox)
        public static string Embedded_CreateInvalidIpAddressFormat { get { return "The IP address is not valid"; } }
        /// <summary>
        /// This text is identical to Embedded_PrinterCredentialsInvalid, so a refused login reads
        /// the same whether it fails while the device is added or while its credentials are
        /// validated.
        /// </summary>
        public static string Embedded_CreateFailedAuthError { get { return "Invalid administrator ID or password"; } }
        public static string Embedded_CreateGeneralError { get { return "The device could not be added, please check its address and try again"; } }
        public static string Embedded_PrinterCredentialsInvalid { get { return "Invalid administrator ID or password"; } }
        /// <summary>
        /// This error and the two below all end by asking for a printer reboot and a retry; only
        /// their first clause tells them apart.
        /// </summary>
        public static string Embedded_RegisterFailedAuthErrorRebootPrinter { get { return "The printer refused the registration, please try reboot the printer and try again"; } }
        public static string Embedded_InternalErrorRestartPrinter { get { return "Printer has internal error, please try reboot the printer and try again"; } }
        public static string Embedded_UnknownRegistrationFailureError { get { return "Unknown registration error, please try reboot the printer and try again"; } }
        public static string Embedded_GeneralPrinterValidationError { get { return "The printer could not be reached or validated, please check its address and try again"; } }
    }

    /// <summary>
    /// Answers of the site's inline edits.
    /// </summary>
    public static class Messages
    {
        public static string Inline_Saved { get { return "Saved."; } }
    }
}
