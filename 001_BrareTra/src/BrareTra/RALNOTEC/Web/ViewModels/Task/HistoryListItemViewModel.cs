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
        /// <summary>
        /// When the run started and ended (the state column's names for StartTimeStamp and EndTimeStamp)
        /// </summary>
        public System.DateTime Created => StartTimeStamp;
        public System.DateTime Completed => EndTimeStamp;
        /// <summary>
        /// Who started the run (the initiator column): its name, type and id
        /// </summary>
        public HistoryListInitiator Initiator => new HistoryListInitiator { Name = InitiatorName, TypeName = InitiatorType, Id = InitiatorId };
    }

    /// <summary>
    /// The initiator of a history entry as the initiator column shows it.
    /// </summary>
    public class HistoryListInitiator
    {
        public string Name { get; set; }
        public PATaskInitiatorType TypeName { get; set; }
        public int? Id { get; set; }
    }
}
