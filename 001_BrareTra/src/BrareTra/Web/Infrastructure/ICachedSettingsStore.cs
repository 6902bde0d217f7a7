using BrareTra.RALNOTEC.Models;
using System.Runtime.Caching;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// System settings store.
    /// </summary>
    internal interface ICachedSettingsStore
    {
        /// <summary>
        /// Gets the cached system settings cached.
        /// </summary>
        /// <returns>The cached system settings.</returns>
        SystemSettings Get();

        /// <summary>
        /// Updates the cached system settings.
        /// </summary>
        /// <param name="toStore">The system setings to update the cache with.</param>
        void Store(SystemSettings toStore);

        /// <summary>
        /// Gets or sets temporary setting for this apps system id.
        /// </summary>
        string SystemId { get; set; }

        /// <summary>
        /// Gets or sets whether setup has been completed in this restart.
        /// </summary>
        bool IsSetupComplete { get; set; }
    }
}
