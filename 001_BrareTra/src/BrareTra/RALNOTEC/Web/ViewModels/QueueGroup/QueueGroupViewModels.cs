using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.QueueGroup
{
    /// <summary>Model for creating a new queue group.</summary>
    public class CreateViewModel
    {
        /// <summary>Gets or sets the name of the queue group.</summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.QueueGroup), ErrorMessageResourceName = "ValidName")]
        [MaxLength(50, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.QueueGroup), ErrorMessageResourceName = "ValidNameLength")]
        public string Name { get; set; }

        /// <summary>Gets or sets the description of the queue group.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the type of the queue group.</summary>
        public PAQueueGroupType GroupType { get; set; }

        /// <summary>Gets or sets whether the group type can be changed.</summary>
        public bool CanChangeType { get; set; } = true;
    }

    /// <summary>Model for editing an existing queue group.</summary>
    public class EditViewModel
    {
        /// <summary>Gets or sets the queue group ID.</summary>
        public int QueueGroupId { get; set; }

        /// <summary>Gets or sets the name of the queue group.</summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.QueueGroup), ErrorMessageResourceName = "ValidName")]
        [MaxLength(50, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.QueueGroup), ErrorMessageResourceName = "ValidNameLength")]
        public string Name { get; set; }

        /// <summary>Gets or sets the description of the queue group.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the type of the queue group.</summary>
        public PAQueueGroupType GroupType { get; set; }

        /// <summary>Gets or sets the filter queue server ID.</summary>
        public int FilterQueueServerId { get; set; }

        /// <summary>Gets or sets the filter server dropdown list.</summary>
        public List<SelectListItem> FilterServerList { get; set; }
    }

    /// <summary>Represents a queue member in a group.</summary>
    public class MemberListItemViewModel
    {
        /// <summary>Gets or sets the queue ID.</summary>
        public int QueueId { get; set; }

        /// <summary>Gets or sets the friendly name.</summary>
        public string FriendlyName { get; set; }

        /// <summary>Gets or sets the printer spool name.</summary>
        public string PrinterSpoolName { get; set; }

        /// <summary>Gets or sets the host name.</summary>
        public string HostName { get; set; }

        /// <summary>Gets or sets the current group ID.</summary>
        public int CurrentGroupId { get; set; }

        /// <summary>Gets or sets the current group name.</summary>
        public string CurrentGroupName { get; set; }
    }

    /// <summary>Represents a queue group in the grid.</summary>
    public class GroupListItemViewModel
    {
        public GroupListItemViewModel()
        {
        }

        /// <summary>The group's row: its id and name.</summary>
        public GroupListItemViewModel(BrareTra.RALNOTEC.DataLayer.QueueGroup group)
        {
            QueueGroupId = group.QueueGroupId;
            Name = group.Name;
        }

        /// <summary>Gets or sets the queue group ID.</summary>
        public int QueueGroupId { get; set; }

        /// <summary>Gets or sets the name of the queue group.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the description of the queue group.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the type of the queue group.</summary>
        public PAQueueGroupType GroupType { get; set; }
    }

    /// <summary>Model for the queue group member management page.</summary>
    public class MemberListViewModel : PA7WebGridPage
    {
        /// <summary>Gets or sets the group ID.</summary>
        public int GroupId { get; set; }

        /// <summary>Gets or sets the group type.</summary>
        public PAQueueGroupType GroupType { get; set; }
    }
}
