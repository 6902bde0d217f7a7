namespace BrareTra.RALNOTEC.DBConnectionWizard.Resources
{
    /// <summary>
    /// The messages of the database connection page (DBMaintenance's SqlLoginInfoPage).
    /// </summary>
    internal static class SQLLoginInfo
    {
        internal static string InvalidServerNameRequired
        {
            get { return "Enter the server (the folder of the database file)."; }
        }
    }
}
