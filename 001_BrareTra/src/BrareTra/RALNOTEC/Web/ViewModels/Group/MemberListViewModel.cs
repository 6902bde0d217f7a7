using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>A page of a group's members (or of the users/printers that may join it).</summary>
    public class MemberListViewModel
    {
        /// <summary>Column heading to member property</summary>
        public Dictionary<string, string> ColumnMap { get; set; }
        public List<IBrareTraModelBase> MembershipItems { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public MemberSearchCriteria SearchCriteria { get; set; }
    }

    /// <summary>The member list's columns for users and for printers.</summary>
    public class MemberListMapper
    {
        public Dictionary<string, string> UserMap { get; } = new Dictionary<string, string> { { "Network name", "NetworkName" }, { "Display name", "DisplayName" } };
        public Dictionary<string, string> PrinterMap { get; } = new Dictionary<string, string> { { "Name", "Name" }, { "Host", "Host" } };
    }

    /// <summary>The group management page: the tree around one group.</summary>
    public class ManageGroupsViewModel
    {
        public GroupListItemViewModel Group { get; set; }
    }
}
