/*
 * Carries user-search filters; the constructor sets the free text, the boolean options all default
 * to true and the id filters default to 0.
 */
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class UserSearchCriteria
    {
        public UserSearchCriteria(string searchText = "")
        {
            // Passing null stores null, replacing the empty-string initializer, which runs before
            // this body.
            this.FilterText = searchText;
        }
        public int CompanyId { get; set; } = 0;
        public string FilterText { get; set; } = "";
        public int FilterUserProfileId { get; set; } = 0;
        public int FilterSecurityProfileId { get; set; } = 0;
        public bool SearchProfileNames { get; set; } = true;
        public bool HasPrimaryEmailAddress { get; set; } = true;
        public bool HasGoogleEmailAddress { get; set; } = true;
        public bool IncludeAnonymousUser { get; set; } = true;
        public bool ExcludeAdminUsers { get; set; } = true;
        public DateTime DateModifiedStart { get; set; }
        public DateTime DateModifiedEnd { get; set; }
        public UserActiveSearchOption ActiveOption { get; set; }
        public GroupMemberSearchCriteria MemberCriteria { get; set; }
    }
}
