using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// What the site does with the settings service beyond storing.
    /// </summary>
    public static class SettingsServiceExtensions
    {
        /// <summary>
        /// Makes the stored settings live on the site: its settings cache (CachedSettings) reads them
        /// again.
        /// </summary>
        public static void ApplyChanges(this ISettingsService service)
        {
            CachedSettings.RefreshSettings();
        }
    }
}
