namespace BrareTra.RALNOTEC.DataLayer
{
    using System.Reflection;

    /// <summary>
    /// The keys of the single settings read by ISettingsRetrieveService.GetSettingValue: each names
    /// the GeneralSettings property that holds it, or the settings the service's Get{key} reads.
    /// </summary>
    public static class Settings
    {
        public static string LegacyMobileAppApiServerNameKey() { return "LegacyMobileAppApiServerName"; }

        public static string ConfigurationSpoolRefreshPrinter() { return "SpoolRefreshPrinter"; }

        public static string RemotePrintServiceSettings() { return "RemotePrintServiceSettings"; }

        public static string PaxCompleteKey() { return "PaxCompleteKey"; }
    }

    public static class SettingValueExtensions
    {
        /// <summary>The system's general settings.</summary>
        public static Models.GeneralSettings RetrieveSetting(this ISettingsRetrieveService settings)
        {
            return settings.GetGeneralSettings();
        }

        /// <summary>The stored Google user token, or null when there is none or it is not valid.</summary>
        public static Models.GoogleSettingsToken GetGoogleToken(this ISettingsRetrieveService settings)
        {
            var token = settings.GetGoogleSettings()?.UserToken;
            return token != null && token.IsValid() ? token : null;
        }

        /// <summary>
        /// The general setting of the key, else the settings the service's Get{key} answers; the
        /// default where it holds none.
        /// </summary>
        public static T GetSettingValue<T>(this ISettingsRetrieveService settings, string key, T defaultValue = default(T))
        {
            var general = typeof(Models.GeneralSettings).GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
            var value = general != null ? general.GetValue(settings.GetGeneralSettings()) : typeof(ISettingsRetrieveService).GetMethod("Get" + key, System.Type.EmptyTypes)?.Invoke(settings, null);
            return value == null ? defaultValue : (T)value;
        }
    }
}
