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
    }
}
