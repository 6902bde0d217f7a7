namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Texts of the site's shared pages (the access-denied page, ~/Views/Error/AuthorizedError).
    /// </summary>
    public class Strings
    {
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
    }

    /// <summary>
    /// Answers of the site's inline edits.
    /// </summary>
    public static class Messages
    {
        public static string Inline_Saved { get { return "Saved."; } }
    }
}
