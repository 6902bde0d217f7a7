/*
 * Keeps all system settings in the first SystemSettings row, with each settings group held as an
 * XML string column. Reading decodes every blob into its typed group, and a missing blob yields
 * that group's defaults. Writing encodes each group back into its column before the row is added.
 * Changes are made by removing the stored row and adding a new one, and each step saves at once.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class SettingsRepository : BaseRepository<SystemSettings>, ISettingsRepository
    {
        public SettingsRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// A settings group is stored as the XML of its object; an empty blob gives the group's
        /// defaults.
        /// </summary>
        private static T FromBlob<T>(string xml) where T : class, new()
        {
            // A null or empty blob becomes new T(), so a group never saved reads back with its
            // defaults. Text that is not valid XML for T makes Deserialize throw.
            if (string.IsNullOrEmpty(xml))
                return new T();
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        private static string ToBlob<T>(T value) where T : class
        {
            // A null group is stored as a null column, and FromBlob turns that back into a default
            // object on the next read.
            if (value == null)
                return null;
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        private SystemSettings FirstOrDefault()
        {
            // Any rows after the first are ignored, and an empty table gives null. The groups are
            // decoded again on every call. Edits to the returned objects reach the database only
            // if the row is passed through Add again.
            SystemSettings settings = _rootSet.FirstOrDefault();
            if (settings != null)
            {
                settings.GeneralSettings = FromBlob<GeneralSettings>(settings.GeneralSettingsBlob);
                settings.EmailSettings = FromBlob<EmailServerSettings>(settings.EmailServerSettingsBlob);
                settings.ClientSettings = FromBlob<ClientSettings>(settings.ClientSettingsBlob);
                settings.SecureSettings = FromBlob<SecureSettings>(settings.SecureSettingsBlob);
                settings.GoogleSettings = FromBlob<GoogleSettings>(settings.GoogleSettingsBlob);
                settings.RemotePrintServiceSettings = FromBlob<RemotePrintServiceSettings>(settings.RemotePrintServiceSettingsBlob);
                settings.TorvibexSettings = FromBlob<TorvibexSettings>(settings.TorvibexSettingsBlob);
                settings.NetworkSettings = FromBlob<NetworkSettings>(settings.NetworkSettingsBlob);
                settings.TaskSettings = FromBlob<TaskSettings>(settings.TaskSettingsBlob);
                settings.AutoUpdateSettings = FromBlob<AutoUpdateSettings>(settings.AutoUpdateSettingsBlob);
            }
            return settings;
        }

        private void Remove(SystemSettings settings)
        {
            // A null row does nothing, so removing from an empty table is harmless. Otherwise the
            // delete is saved immediately.
            if (settings != null)
            {
                _rootSet.Remove(settings);
                DbContext.SaveChanges();
            }
        }

        private void Add(SystemSettings settings)
        {
            // Each group must be encoded before the row is added, because only the blob columns
            // are stored. Otherwise the saved XML would not match the objects.
            settings.GeneralSettingsBlob = ToBlob(settings.GeneralSettings);
            settings.EmailServerSettingsBlob = ToBlob(settings.EmailSettings);
            settings.ClientSettingsBlob = ToBlob(settings.ClientSettings);
            settings.SecureSettingsBlob = ToBlob(settings.SecureSettings);
            settings.GoogleSettingsBlob = ToBlob(settings.GoogleSettings);
            settings.RemotePrintServiceSettingsBlob = ToBlob(settings.RemotePrintServiceSettings);
            settings.TorvibexSettingsBlob = ToBlob(settings.TorvibexSettings);
            settings.NetworkSettingsBlob = ToBlob(settings.NetworkSettings);
            settings.TaskSettingsBlob = ToBlob(settings.TaskSettings);
            settings.AutoUpdateSettingsBlob = ToBlob(settings.AutoUpdateSettings);
            _rootSet.Add(settings);
            DbContext.SaveChanges();
        }

        #region ISettingsRepository Members

        public SystemSettings GetAll(bool deepLoad = false)
        {
            return FirstOrDefault();
        }

        public T Get<T>() where T : class, ISettingsBlob<T>, new()
        {
            SystemSettings rtn = GetAll();
            // OfType keeps only the groups whose runtime type is T and returns the first of them.
            // For example, Get<NetworkSettings>() returns rtn.NetworkSettings. When no listed
            // group has type T, a new default T is returned.
            return new object[] { rtn.GeneralSettings, rtn.ClientSettings, rtn.SecureSettings, rtn.GoogleSettings, rtn.RemotePrintServiceSettings,
                rtn.TorvibexSettings, rtn.NetworkSettings, rtn.TaskSettings, rtn.AutoUpdateSettings }.OfType<T>().FirstOrDefault() ?? new T();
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
            // After the row is removed, GetAll returns null until CreateUpdateAll adds a row
            // again.
            SystemSettings mainSettings = GetAll();
            Remove(mainSettings);
        }

        /// <summary>
        /// Create the Settings...
        /// </summary>
        public void CreateUpdateAll(SystemSettings toUpdate)
        {
            // The remove is saved before the add runs, so if Add throws, the table is left with no
            // settings row.
            Remove(GetAll());
            Add(toUpdate);
        }

        #endregion
    }
}
