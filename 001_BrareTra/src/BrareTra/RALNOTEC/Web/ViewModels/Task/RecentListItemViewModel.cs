/*
 * Holds one row of the recent tasks list, as filled by RecentListItemMapper.
 * TaskInitiatorDisplayName and TaskInitiatorType are read-only mirrors of InitiatorName and
 * InitiatorType, so they follow those setters.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using System;
    using BrareTra.RALNOTEC.Models;

    public class RecentListItemViewModel
    {
        public int? InitiatorId { get; set; }

        public string InitiatorName { get; set; }

        public PATaskInitiatorType InitiatorType { get; set; }

        /// <summary>The initiator as the recent list's initiator column reads it.</summary>
        public string TaskInitiatorDisplayName { get { return InitiatorName; } }

        public PATaskInitiatorType TaskInitiatorType { get { return InitiatorType; } }

        public string Name { get; set; }

        /// <summary>
        /// This is not nullable, unlike StateUpdateTime, because the mapper unwraps the domain's
        /// nullable end time into it.
        /// </summary>
        public DateTime EndTimeStamp { get; set; }

        public PATaskState State { get; set; }

        public DateTime? StateUpdateTime { get; set; }

        public int? TaskId { get; set; }

        public int TaskStatusId { get; set; }

        public bool HasDownload { get; set; }
    }
}
