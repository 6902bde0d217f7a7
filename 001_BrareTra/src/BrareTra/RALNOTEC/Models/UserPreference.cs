namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A user's own settings (sign-on, language, mail notifications, list size) as the account
    /// page and the user services read and write them. Written from its callers; no part
    /// declares it.
    /// </summary>
    public class UserPreference
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        public bool SSOSignOnEnabled { get; set; }
        public string SSOUsername { get; set; }
        public bool LDAPAuthenticated { get; set; }
        public string LocalizationCulture { get; set; }
        public bool EnableEmailNotificationFailedPrint { get; set; }
        public bool EnableEmailNotificationNegativeBalance { get; set; }
        public bool EnableEmailNotificationProjectChanged { get; set; }
        public bool EnableEmailNotificationReachLimit { get; set; }
        public bool ViewArchives { get; set; }
        public int PageSize { get; set; }
        /// <summary>The job grid's page (from 1) the user last looked at.</summary>
        public int RecentPageNumber { get; set; } = 1;
        public DateTimePreference DateTimePreference { get; set; } = new DateTimePreference();
        /// <summary>The custom field values the user chose last (IUserService.GetLastUsedValues).</summary>
        public System.Collections.Generic.List<LastUsedFieldValue> LastUsedValues { get; set; }
        public UserFavorites Favorites { get; set; }
    }
}
