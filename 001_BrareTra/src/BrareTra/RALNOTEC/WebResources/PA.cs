/*
 * Supplies the embedded device pages' fixed English labels as static read-only properties, plus a
 * string lookup that hands back whatever text it is given. Each getter returns the same literal on
 * every call, so a page can bind to these labels without any culture or resource-file lookup. The
 * two classes share no state and need no call order.
 */
namespace BrareTra.Resources
{
    /// <summary>
    /// Texts of the embedded device pages (PA.SerialNumber, …).
    /// </summary>
    public static class PA
    {
        public static string Brand { get { return "Brand"; } }
        public static string ClickTheButtonToTheRightToScanForSerialNumber { get { return "Click the button to the right to scan for the serial number"; } }
        public static string ConnectionType { get { return "Connection type"; } }
        public static string CopierType { get { return "Copier type"; } }
        public static string CreateANewEmbeddedDevice { get { return "Create a new embedded device"; } }
        /// <summary>
        /// This member's name is lower-case while its text is capitalised, so a page must use the
        /// lower-case name, because C# names are case-sensitive.
        /// </summary>
        public static string description { get { return "Description"; } }
        public static string DragAndDropFileHere { get { return "Drag and drop a file here"; } }
        public static string EDIT { get { return "Edit"; } }
        public static string Firmware { get { return "Firmware"; } }
        public static string FixTheErrorsInTheForm { get { return "Fix the errors in the form"; } }
        public static string Hardware { get { return "Hardware"; } }
        public static string IPAddress { get { return "IP address"; } }
        public static string MacAddress { get { return "MAC address"; } }
        public static string Model { get { return "Model"; } }
        public static string NoRecordsFound { get { return "No records found"; } }
        public static string PACode { get { return "Code"; } }
        public static string PageCounts { get { return "Page counts"; } }
        public static string RecordCounts { get { return "Record counts"; } }
        public static string SerialNumber { get { return "Serial number"; } }
        public static string Snmp { get { return "SNMP"; } }
        public static string SoftwareVersion { get { return "Software version"; } }
        public static string Version { get { return "Version"; } }
    }
}

namespace BrareTra.Resources
{
    /// <summary>
    /// The pages' string lookup (SV.GetString(text)): the site ships its texts in one language, so a
    /// text is its own translation.
    /// </summary>
    public static class SV
    {
        /// <summary>
        /// Returns its argument unchanged: null gives null, an empty text gives an empty string,
        /// and any string passes through, not just the labels above.
        /// </summary>
        public static string GetString(string text)
        {
            return text;
        }
    }
}
