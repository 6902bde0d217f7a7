/*
 * Describes one node of a group tree shown as a list, with its child nodes nested under it.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class GroupListItemViewModel
    {
        public int ParentGroupId { get; set; }

        public int GroupId { get; set; }

        public PAGroupMembershipType Type { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        public List<GroupListItemViewModel> Children { get; set; }
        /// <summary>
        /// Defaults to true, as does IsCollapsed, so a new item starts as a collapsed directory
        /// group.
        /// </summary>
        public bool IsDirectoryGroup { get; set; } = true;

        public bool IsCollapsed { get; set; } = true;
    }
}
