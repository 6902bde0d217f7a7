using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    /// <summary>
    /// The users of one security profile (SecurityProfileController.ProfileMembers).
    /// </summary>
    public class SecurityProfileUserListViewModel
    {
        public Models.SecurityProfile Profile { get; set; }

        public IEnumerable<string> Users { get; set; }

        public PagingInfo PagingInfo { get; set; }
    }
}
