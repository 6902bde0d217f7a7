/*
 * Fixed English validation messages for the secure settings, each a static read-only property
 * returning a constant string. The internal constructor keeps code outside the assembly from
 * creating instances, so callers read the properties statically.
 */
namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the secure settings' validation (the secure settings form's attributes).
    /// </summary>
    public class SecureSettings
    {
        internal SecureSettings() { }

        public static string ValidReleaseCodeLength { get { return "A release code has 3 to 10 digits."; } }
        public static string ValidUnauthenticatedExpiry { get { return "Unauthenticated jobs expire within 0 to 1440 minutes."; } }
        public static string ValidDefaultJobsExpire { get { return "Jobs expire by default within 0 to 365 days."; } }
        public static string ValidMaxJobExpire { get { return "Jobs expire at most within 0 to 365 days."; } }
        public static string ValidAutoCleanupDays { get { return "Jobs are cleaned up after 0 to 365 days."; } }
    }
}
