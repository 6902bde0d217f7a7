/*
 * Caches SystemSettings in the ASP.NET runtime cache under its own key, and Get yields null on a
 * miss. IsSetupComplete and SystemId return fixed values and ignore writes.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    internal class WebCachedSettingsStore : ICachedSettingsStore
    {
        private const string CacheKey = "BrareTra.CachedSettings";

        public SystemSettings Get()
        {
            return HttpRuntime.Cache[CacheKey] as SystemSettings;
        }

        public bool IsSetupComplete
        {
            get { return true; }
            set { }
        }

        public string SystemId
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Kept a minute; then the settings are read again.
        /// </summary>
        public void Store(SystemSettings toStore)
        {
            if (toStore == null)
                HttpRuntime.Cache.Remove(CacheKey);
            else
                HttpRuntime.Cache.Insert(CacheKey, toStore, null, System.DateTime.UtcNow.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
