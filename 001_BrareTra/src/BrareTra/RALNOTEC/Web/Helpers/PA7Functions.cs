namespace PAExportFilter.Admin.Security.Encryption.PA7Framework
{
    /// <summary>
    /// The PA7 framework the user profile page asks after (its hidden hdnFrameworkAvailable); this program starts
    /// no such framework.
    /// </summary>
    public static class PA7Functions
    {
        public static bool IsStarted()
        {
            return false;
        }
    }
}
