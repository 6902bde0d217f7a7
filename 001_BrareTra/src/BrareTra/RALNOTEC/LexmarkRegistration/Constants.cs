namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// The choices of a classical (pre-Android) device's security template that the registration
    /// writes: its permission group ("Local" or "Network") and whether a session id is required
    /// ("Yes" or "No"). Unset, the templates take their defaults.
    /// </summary>
    public static class Constants
    {
        public static string PermissionGroup { get; set; }

        public static string SessionIdRequired { get; set; }
    }
}
