using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// Task History List Item View Model
    /// </summary>
    public class HistoryListItemViewModel
    {
        /// <summary>
        /// End Timestamp
        /// </summary>
        public System.DateTime EndTimeStamp { get; set; }
        /// <summary>
        /// Does it have a download associated?
        /// </summary>
        public bool HasDownload { get; set; }
        /// <summary>
        /// Initiator ID
        /// </summary>
        public int? InitiatorId { get; set; }
        /// <summary>
        /// Initiator Name?
        /// </summary>
        public string InitiatorName { get; set; }
        /// <summary>
        /// Initiator Type
        /// </summary>
        public PATaskInitiatorType InitiatorType { get; set; }
        /// <summary>
        /// Task Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Start Timestamp
        /// </summary>
        public System.DateTime StartTimeStamp { get; set; }
        /// <summary>
        /// Task State
        /// </summary>
        public PATaskState State { get; set; }
        /// <summary>
        /// Task Class
        /// </summary>
        public PATaskClass TaskClass { get; set; }
        /// <summary>
        /// Task ID
        /// </summary>
        public int? TaskId { get; set; }
        /// <summary>
        /// Task Status ID (History)
        /// </summary>
        public int TaskStatusId { get; set; }
    }
}
