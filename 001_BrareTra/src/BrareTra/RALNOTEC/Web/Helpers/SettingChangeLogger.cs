namespace BrareTra.Web.Configuration
{
    using System.Collections.Generic;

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

        /// <param name="before">The settings before the change (none when the changes are given as text).</param>
        /// <param name="after">The settings after the change (none when the changes are given as text).</param>
        /// <param name="user">The user making the change.</param>
        public SettingChangeLogger(object before, object after, SiteUser user)
        {
            this.user = user;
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
