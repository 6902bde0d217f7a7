/*
 * Keeps the single CachedLicense in the ASP.NET runtime cache under a fixed key. Get returns null
 * when nothing is cached, the entry has expired, or it holds another type.
 */
using System;
using System.Web;

namespace BrareTra.Web.Infrastructure
{
    internal class WebCachedLicenseStore : ICachedLicenseStore
    {
        private const string CacheKey = "BrareTra.CachedLicense";

        public CachedLicense Get()
        {
            return HttpRuntime.Cache[CacheKey] as CachedLicense;
        }

        /// <summary>
        /// Kept ten minutes; then the licence is checked again.
        /// </summary>
        public void Store(CachedLicense toStore)
        {
            // Null clears the entry, so the next Get misses.
            if (toStore == null)
                HttpRuntime.Cache.Remove(CacheKey);
            else
                HttpRuntime.Cache.Insert(CacheKey, toStore, null, DateTime.UtcNow.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
