using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// The view model used when updating users in bulk (Spread sheet style)
    /// </summary>
    public class BulkUserUpdateViewModel
    {
        #region Fields and Properties
        /// <summary>
        /// A serialized list of user ids, that will be used when determining which users to update
        /// </summary>
        public string SerializedUsersIdList { get; set; }

        /// <summary>
        /// The list of user profiles that can be applied
        /// </summary>
        public IEnumerable<SelectListItem> SelectableUserProfiles { get; set; }

        /// <summary>
        /// The list of security profiles that can be applied
        /// </summary>
        public IEnumerable<SelectListItem> SelectableSecurityProfiles { get; set; }

        /// <summary>
        /// Gets or sets the new user profile.
        /// </summary>
        public int NewUserProfile { get; set; }

        /// <summary>
        /// Gets or sets the new security profile.
        /// </summary>
        public int NewSecurityProfile { get; set; }

        /// <summary>
        /// Gets or sets the new account.
        /// </summary>
        public string NewAccount { get; set; }
        #endregion
    }
}
