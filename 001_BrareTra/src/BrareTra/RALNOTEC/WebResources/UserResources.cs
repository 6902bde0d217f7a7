namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Texts of the user export list's row menu (~/Views/UserImportExport/ExportList).
    /// </summary>
    public class UserResources
    {
        internal UserResources() { }

        public static string Edit { get { return "Edit"; } }
        public static string ViewLog { get { return "View log"; } }
        public static string CloneExport { get { return "Clone export"; } }
        public static string DeleteExport { get { return "Delete export"; } }
        public static string RunManually { get { return "Run now"; } }
    }
}
