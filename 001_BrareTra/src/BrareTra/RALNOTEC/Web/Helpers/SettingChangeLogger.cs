namespace BrareTra.Web.Configuration
{
    using System.Collections.Generic;
    using System.Linq;

    using NLog;

    using BrareTra.Web.Infrastructure;

    /// <summary>
    /// Records the settings changes made on the admin site, each with the user who made it, in the
    /// program's log (logger SettingChanges).
    /// </summary>
    public class SettingChangeLogger
    {
        private static readonly ILogger changes = LogManager.GetLogger("SettingChanges");
        private readonly SiteUser user;
        private object loaded;
        private readonly object before;
        private readonly object after;

        /// <param name="before">The settings before the change (none when the changes are given as text).</param>
        /// <param name="after">The settings after the change (none when the changes are given as text).</param>
        /// <param name="user">The user making the change.</param>
        public SettingChangeLogger(object before, object after, SiteUser user)
        {
            this.user = user;
            this.before = before;
            this.after = after;
        }

        /// <summary>
        /// Records each field the settings after the change hold under the same name as those before
        /// it, where its value differs.
        /// </summary>
        public void Save()
        {
            var old = LoadSetting(before);
            var now = LoadSetting(after);
            Save(now.Where(n => old.ContainsKey(n.Key) && !Equals(old[n.Key], n.Value)).Select(n => string.Format("{0} {1}: {2} changed to {3}", before.GetType().Name, n.Key, old[n.Key], n.Value)).ToList());
        }

        /// <summary>
        /// The values of the model's fields (its public settable text and value properties) before a change,
        /// for Save(PageSetting) to compare with after it.
        /// </summary>
        public BrareTra.RALNOTEC.Models.PageSetting LoadSetting(object model)
        {
            loaded = model;
            var setting = new BrareTra.RALNOTEC.Models.PageSetting();
            foreach (var property in model.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))))
            {
                setting[property.Name] = property.GetValue(model);
            }
            return setting;
        }

        /// <summary>The queue's fields, its mobile settings among them, before a change of these.</summary>
        public BrareTra.RALNOTEC.Models.PageSetting LoadMobileSetting(object queue)
        {
            return LoadSetting(queue);
        }

        /// <summary>
        /// Records each field of the model given to LoadSetting whose value now differs from the one taken then.
        /// </summary>
        public void Save(BrareTra.RALNOTEC.Models.PageSetting before)
        {
            var after = LoadSetting(loaded);
            Save(before.Where(b => !Equals(b.Value, after[b.Key])).Select(b => string.Format("{0} {1}: {2} changed to {3}", loaded.GetType().Name, b.Key, b.Value, after[b.Key])).ToList());
        }

        public void Save(IList<string> settingChanges)
        {
            foreach (var change in settingChanges)
            {
                changes.Info("{0}: {1}", user == null ? "(no user)" : user.UserName, change);
            }
        }
    }
}
