namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    public enum PlatformLevel
    {
        Classical = 0,
        Android5 = 1,
        Android6 = 2,
        // runs neither the classical nor the Android application
        LegacyIncompatible = 3
    }

    public static class PlatformLevelExtensions
    {
        /// <summary>
        /// The level as the log names it (Android6: "Android 6").
        /// </summary>
        public static string ToDisplayString(this PlatformLevel level)
        {
            return System.Text.RegularExpressions.Regex.Replace(level.ToString(), "(?<=[a-z])(?=[A-Z0-9])", " ");
        }
    }
}
