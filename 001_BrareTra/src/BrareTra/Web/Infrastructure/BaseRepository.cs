namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Keys under which the site keeps per-user values in the session.
    /// </summary>
    public static class BaseRepository
    {
        /// <summary>
        /// The user's locale id (an int).
        /// </summary>
        public const string LCIDKey = "LCID";
    }
}
