namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Names of the values the site keeps in a user's session.
    /// </summary>
    public static class Global
    {
        /// <summary>The groups screen's directory import form (GroupImportViewModel).</summary>
        public const string PAGROUPIMPORTEXPORTSESSION = "PAGroupImportExport";
    }
}
