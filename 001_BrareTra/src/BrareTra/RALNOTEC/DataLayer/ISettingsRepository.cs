/*
 * Declares storage for system settings: read all or one typed section, write a section, reset to
 * the given default profile ids, or write the whole set.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Settings Repository.
    /// </summary>
    public interface ISettingsRepository
    {
        SystemSettings GetAll(bool deepLoad = false);

        /// <summary>
        /// T must be a class with a parameterless constructor that implements ISettingsBlob of
        /// itself.
        /// </summary>
        T Get<T>()
            where T : class, ISettingsBlob<T>, new();

        void Update<T>(T toUpdate)
            where T : class, ISettingsBlob<T>, new();

        void Reset(int defaultPrintProfileId, int defaultUserProfileId, int defaultSecurityProfileId);

        void CreateUpdateAll(SystemSettings toUpdate);
    }
}
