/*
 * Carries a request to add members to a group: the target group id, its membership type, and the
 * member ids.
 */
using System.Collections.Generic;

using PAGroupMembershipType = BrareTra.RALNOTEC.Models.PAGroupMembershipType;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class AddMemberViewModel
    {
        public int GroupId { get; set; }

        public PAGroupMembershipType GroupType { get; set; }

        public List<int> MemberIds { get; set; }

        public AddMemberViewModel()
        {
        }
    }
}
