/*
 * Holds the filter settings for a user search as a plain mutable object: company, free text,
 * profile ids, a modified-date range, an active option, group member criteria and five boolean
 * switches. Each property reads and writes its own backing field with no validation, so any value,
 * including null or an inverted date range, is stored exactly as given. All five boolean switches
 * start true, so a new instance has every one of them on until a caller clears it.
 */
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class UserSearchCriteria
    {
        /// <summary>
        /// Left at zero unless set; zero is the int default, so an unset id looks the same as an
        /// explicit 0. The same holds for the two profile id fields below.
        /// </summary>
        int companyId;
        string filterText;
        int filterUserProfileId;
        int filterSecurityProfileId;
        bool searchProfileNames = true;
        bool hasPrimaryEmailAddress = true;
        bool hasGoogleEmailAddress = true;
        bool includeAnonymousUser = true;
        bool excludeAdminUsers = true;
        /// <summary>
        /// Both DateTime bounds stay at DateTime.MinValue when never assigned, and nothing checks
        /// that the start comes before the end.
        /// </summary>
        DateTime dateModifiedStart;
        DateTime dateModifiedEnd;
        /// <summary>
        /// Holds the enum's zero value until ActiveOption is set.
        /// </summary>
        UserActiveSearchOption activeOption;

        /// <summary>
        /// Stays null unless MemberCriteria is assigned, so code reading it must allow for a
        /// missing value.
        /// </summary>
        GroupMemberSearchCriteria memberCriteria;

        /// <summary>
        /// The optional search text is stored unchanged as the filter text, and every other field
        /// keeps its initializer or its type default.
        /// </summary>
        public UserSearchCriteria(string searchText = "")
        {
            this.filterText = searchText;
        }

        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }

        public string FilterText
        {
            get { return filterText; }
            set { filterText = value; }
        }

        public int FilterUserProfileId
        {
            get { return filterUserProfileId; }
            set { filterUserProfileId = value; }
        }

        public int FilterSecurityProfileId
        {
            get { return filterSecurityProfileId; }
            set { filterSecurityProfileId = value; }
        }

        public bool SearchProfileNames
        {
            get { return searchProfileNames; }
            set { searchProfileNames = value; }
        }

        /// <summary>
        /// Indicates whether the search should return only users with
        /// a primary email address
        /// </summary>
        public bool HasPrimaryEmailAddress
        {
            get { return hasPrimaryEmailAddress; }
            set { hasPrimaryEmailAddress = value; }
        }

        /// <summary>
        /// Indicates whether the search should return only users with
        /// a Google email address
        /// </summary>
        public bool HasGoogleEmailAddress
        {
            get { return hasGoogleEmailAddress; }
            set { hasGoogleEmailAddress = value; }
        }

        /// <summary>
        /// Indicates whether the search should include the Anonymous User
        /// </summary>
        public bool IncludeAnonymousUser
        {
            get { return includeAnonymousUser; }
            set { includeAnonymousUser = value; }
        }

        /// <summary>
        /// Indicates whether the search should exclude Administrator and Administrator2
        /// </summary>
        public bool ExcludeAdminUsers
        {
            get { return excludeAdminUsers; }
            set { excludeAdminUsers = value; }
        }

        public DateTime DateModifiedStart
        {
            get { return dateModifiedStart; }
            set { dateModifiedStart = value; }
        }

        public DateTime DateModifiedEnd
        {
            get { return dateModifiedEnd; }
            set { dateModifiedEnd = value; }
        }

        public UserActiveSearchOption ActiveOption
        {
            get { return activeOption; }
            set { activeOption = value; }
        }

        public GroupMemberSearchCriteria MemberCriteria
        {
            get { return memberCriteria; }
            set { memberCriteria = value; }
        }
    }
}
