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
    }
}
