using System.Web.Mvc;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// The web grid view model for displaying grids for groups for system administrators
    /// </summary>
    public class GroupWebGridPage : PA7WebGridPage
    {
        /// <summary>
        /// The type of group that this is a collection of
        /// </summary>
        public PAGroupMembershipType GroupType { get; set; }

        /// <summary>
        /// The object ID of the parent group
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// The group's kind, as the change members page (ChangeMembers) shows it
        /// </summary>
        public PAGroupMembershipType GroupMembershipType { get { return GroupType; } set { GroupType = value; } }

        private System.Web.Helpers.WebGrid _groupWebGrid;

        /// <summary>
        /// The grid of the page's rows (Items: GroupMemberRow), all on one page: made when the page
        /// renders, in its request
        /// </summary>
        public System.Web.Helpers.WebGrid GroupWebGrid
        {
            get { return Items == null ? null : _groupWebGrid ?? (_groupWebGrid = new System.Web.Helpers.WebGrid(Items, canPage: false, canSort: false)); }
        }
    }

    /// <summary>
    /// A user or printer on the change members page: checked when it is a member of the group
    /// </summary>
    public class GroupMemberRow
    {
        public int ObjectId { get; set; }
        public bool Checked { get; set; }
        public string Username { get; set; }
        public string Domain { get; set; }
    }
}
