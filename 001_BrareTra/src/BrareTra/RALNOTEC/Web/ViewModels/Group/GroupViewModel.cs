using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.WebResources.Groups;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// The view model for a single group
    /// </summary>
    public class GroupViewModel
    {
        /// <summary>
        /// The primary key of the group
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// The primary key of the parent group
        /// </summary>
        public int ParentGroupId { get; set; }

        /// <summary>
        /// The name of the group
        /// </summary>
        [Required(ErrorMessageResourceName = "NameRequiredError", ErrorMessageResourceType = typeof(WebResources.Groups.Shared))]
        public string Name { get; set; }

        /// <summary>
        /// The name of the parent group (if it exists)
        /// </summary>
        public string ParentGroupName { get; set; }

        /// <summary>
        /// The type of this group
        /// </summary>
        public PAGroupMembershipType Type { get; set; }

        /// <summary>
        /// Whether or not this group is a top level group
        /// </summary>
        public bool IsTopLevelGroup { get; set; }

        /// <summary>
        /// Whether the group is linked to a directory property
        /// </summary>
        public bool IsDirectoryGroup { get; set; }

        /// <summary>
        /// The settings for a directory group
        /// </summary>
        public DirectoryGroupSettingsViewModel DirectoryGroupSettings { get; set; }

        /// <summary>The group the form edits (on create: its parent)</summary>
        public GroupListItemViewModel Group { get; set; }

        public List<GroupListItemViewModel> SubGroups { get; set; }

        /// <summary>The action Cancel returns to</summary>
        public string CancelAction { get; set; }

        public bool ReturnToParent { get; set; }

        public List<SelectListItem> GroupTypes { get; set; }

        /// <summary>Every group, indented by depth, for choosing the parent</summary>
        public List<SelectListItem> TreeNodes { get; set; }
    }
}
