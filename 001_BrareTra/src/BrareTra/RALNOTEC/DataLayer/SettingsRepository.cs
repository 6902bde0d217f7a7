using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.TemplateSets;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class SettingsRepository : BaseRepository<SystemSettings>, ISettingsRepository
    {
        #region ISettingsRepository Members

        /// <summary>
        /// deepLoad is not used; the first settings record is returned, or null when none exists.
        /// </summary>
        public SystemSettings GetAll(bool deepLoad = false)
        {
            return FirstOrDefault();
        }

        public T Get<T>() where T : class, ISettingsBlob<T>, new()
        {
            SystemSettings rtn = GetAll();
            // Throws if no settings record exists, because rtn is dereferenced without a check.
            return rtn.Template.GetSettingsBlob<T>();
        }

        public void Update<T>(T toUpdate) where T : class, ISettingsBlob<T>, new()
        {
        }

        /// <summary>
        /// Reset the Settings...
        /// </summary>
        /// <param name="defaultPrintProfileId"></param>
        /// <param name="defaultUserProfileId"></param>
        /// <param name="defaultSecurityProfileId"></param>
        public void Reset(int defaultPrintProfileId, int defaultUserProfileId, int defaultSecurityProfileId)
        {
            SystemSettings mainSettings = GetAll();
            // The parameters are not used; reset only removes the current settings record.
            Remove(mainSettings);
        }

        /// <summary>
        /// Create the Settings...
        /// </summary>
        public void CreateUpdateAll(SystemSettings toUpdate)
        {
            // Replaces the settings wholesale: the old record is removed before the new one is
            // added, keeping a single record.
            Remove(GetAll());
            Add(toUpdate);
        }

        #endregion
    }
}
