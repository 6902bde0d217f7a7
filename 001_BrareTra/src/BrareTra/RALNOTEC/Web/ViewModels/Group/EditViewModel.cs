/*
 * Holds a group edit page's state: the root group id, the parent groups, the current group,
 * whether it has children, and member search criteria.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class EditViewModel
    {
        public EditViewModel()
        {
        }
        public int RootGroupId { get; set; }

        public List<GroupViewModel> ParentGroups { get; set; }

        public GroupViewModel CurrentGroup { get; set; }

        public bool CurrentGroupHasChildren { get; set; }

        public MemberSearchCriteria SearchCriteria { get; set; }
    }
}
