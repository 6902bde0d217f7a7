using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserProfile
{
    /// <summary>
    /// The user profiles page and its list: the stored profiles, the default-profile picker and the
    /// delete form.
    /// </summary>
    public class UserProfileListViewModel
    {
        public List<ProfileListItemViewModel> DefaultProfileList { get; set; }
        public int DefaultProfileId { get; set; }
        public bool ShowPrepaidBalance { get; set; }
        public List<Models.UserProfile> UserProfileList { get; set; }
        public DeleteViewModel DeleteForm { get; set; }
        public PagingInfo PagingInfo { get; set; }
    }

    /// <summary>
    /// Maps a stored profile onto its list row by member name.
    /// </summary>
    public class UserProfileListItemMapper : BaseModelMapper<ProfileListItemViewModel, Models.UserProfile>
    {
    }
}
