namespace BrareTra.RALNOTEC.DataLayer
{
    using System.Reflection;

    /// <summary>
    /// The keys of the single settings read by ISettingsRetrieveService.GetSettingValue: each names
    /// the GeneralSettings property that holds it.
    /// </summary>
    public static class Settings
    {
        public static string LegacyMobileAppApiServerNameKey() { return "LegacyMobileAppApiServerName"; }

        public static string ConfigurationSpoolRefreshPrinter() { return "SpoolRefreshPrinter"; }
    }

    public static class SettingValueExtensions
    {
        /// <summary>The system's general settings.</summary>
        public static Models.GeneralSettings RetrieveSetting(this ISettingsRetrieveService settings)
        {
            return settings.GetGeneralSettings();
        }

        /// <summary>
        /// The general setting of the key; the default where it holds none.
        /// </summary>
        public static T GetSettingValue<T>(this ISettingsRetrieveService settings, string key, T defaultValue = default(T))
        {
            var value = typeof(Models.GeneralSettings).GetProperty(key, BindingFlags.Public | BindingFlags.Instance)?.GetValue(settings.GetGeneralSettings());
            return value == null ? defaultValue : (T)value;
        }
    }
}
