namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The user name formatting that UserListItem calls and no part declares.
    /// </summary>
    public static class AuditUserInfo
    {
        /// <summary>
        /// "Display (network)", or the network name alone when there is no display name; the
        /// company goes in front when asked for, e.g. "Main: Ann Lee (ALEE)".
        /// </summary>
        public static string FormatFriendlyName(string companyName, string networkName, string displayName, bool includeCompanyName)
        {
            var name = string.IsNullOrEmpty(displayName) ? networkName : string.Format("{0} ({1})", displayName, networkName);
            if (includeCompanyName && !string.IsNullOrEmpty(companyName))
                name = string.Format("{0}: {1}", companyName, name);
            return name;
        }
    }
}
