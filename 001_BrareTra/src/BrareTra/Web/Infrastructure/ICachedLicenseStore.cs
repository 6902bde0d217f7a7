using System.Runtime.Caching;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// License store.
    /// </summary>
    internal interface ICachedLicenseStore
    {
        /// <summary>
        /// Gets the cached license.
        /// </summary>
        /// <returns>The cached license.</returns>
        CachedLicense Get();

        /// <summary>
        /// Updates the cached license.
        /// </summary>
        /// <param name="toStore">The license to update the cache with.</param>
        void Store(CachedLicense toStore);
    }
}
