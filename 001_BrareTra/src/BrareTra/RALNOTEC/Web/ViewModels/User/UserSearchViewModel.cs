using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// User search view model
    /// </summary>
    public class UserSearchViewModel
    {
        /// <summary>
        /// Defaults to true, so a search built without setting this targets the member list; the
        /// other fields start at their type defaults (null, zero, first enum value).
        /// </summary>
        private bool forMemberList = true;
        private string filterText;
        /// <summary>
        /// Plain int, so an unset filter arrives as zero rather than null; callers must treat zero
        /// as the "no profile chosen" case if they rely on it.
        /// </summary>
        private int userProfileId;
        private int securityProfileId;
        /// <summary>
        /// An unset option holds the enum's zero value, whatever member that is.
        /// </summary>
        private UserActiveSearchOption activeOption;

        /// <summary>
        /// For member list
        /// </summary>
        public bool ForMemberList
        {
            get { return forMemberList; }
            set { forMemberList = value; }
        }

        /// <summary>
        /// Filter text
        /// </summary>
        public string FilterText
        {
            get { return filterText; }
            set { filterText = value; }
        }

        /// <summary>
        /// User profile ID
        /// </summary>
        public int UserProfileId
        {
            get { return userProfileId; }
            set { userProfileId = value; }
        }

        /// <summary>
        /// Security profile ID
        /// </summary>
        public int SecurityProfileId
        {
            get { return securityProfileId; }
            set { securityProfileId = value; }
        }

        /// <summary>
        /// Indicates whether users should be filtered based on their active state
        /// </summary>
        public UserActiveSearchOption ActiveOption
        {
            get { return activeOption; }
            set { activeOption = value; }
        }

        /// <summary>
        /// Not filled by model binding from a posted search; rebuild it before redisplaying the
        /// view or the dropdown renders empty.
        /// </summary>
        private List<SelectListItem> securityProfilesList;

        /// <summary>
        /// Security profile list
        /// </summary>
        public List<SelectListItem> SecurityProfilesList
        {
            get { return securityProfilesList; }
            set { securityProfilesList = value; }
        }

        /// <summary>
        /// Same as the security list: populate before rendering, since a posted form does not carry
        /// the list items back.
        /// </summary>
        private List<SelectListItem> userProfilesList;

        /// <summary>
        /// User profile list
        /// </summary>
        public List<SelectListItem> UserProfilesList
        {
            get { return userProfilesList; }
            set { userProfilesList = value; }
        }
    }
}
