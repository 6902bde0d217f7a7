/*
 * Holds the groups screen's fixed English texts: the global groups' label and descriptions, the
 * three type filter choices, and the two messages of the group export's domain check. Each
 * property returns one constant literal on every call.
 */
namespace BrareTra.RALNOTEC.Web
{
    /// <summary>Texts of the groups screen that its controller names (no part holds them).</summary>
    public static class PAResources
    {
        public static string Groups_GlobalGroups { get { return "Global groups"; } }
        public static string Printer_Global_Description { get { return "All printers"; } }
        public static string User_Global_Description { get { return "All users"; } }
        public static string Global_AllTypes { get { return "All types"; } }
        public static string Global_PrintersOnly { get { return "Printers only"; } }
        public static string Global_UsersOnly { get { return "Users only"; } }
        public static string Validation_GroupExport_InvalidDomainFilter { get { return "The domain is not one of this computer's domains"; } }
        public static string Validation_GroupExport_EnterHostDomain { get { return "Choose a domain"; } }
    }
}
