using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Every criterion starts as null, so a new instance carries no values until the caller sets
    /// the ones it wants.
    /// </summary>
    public class TaskStatusSearchCriteria
    {
        public TaskStatusSearchCriteria() { }
        public PATaskInitiatorType? InitiatorType { get; set; } = null;
        public int? InitiatorId { get; set; } = null;
        /// <summary>
        /// A null list is distinct from an empty list; callers should not treat the two as the
        /// same.
        /// </summary>
        public List<PATaskState> States { get; set; } = null;
        public int? TaskId { get; set; } = null;
        public string TaskNameSearch { get; set; } = null;
        public string InitiatorNameSearch { get; set; } = null;
        public DateTime? CompletedRangeStart { get; set; } = null;
        public DateTime? CompletedRangeEnd { get; set; } = null;
        public DateTime? StartedRangeStart { get; set; } = null;
        public DateTime? StartedRangeEnd { get; set; } = null;

        /// <summary>
        /// The task class to match; null matches every class.
        /// </summary>
        public PATaskClass? TaskClass { get; set; } = null;

        /// <summary>
        /// The criteria under the names the status search (PaTaskStatusSearch) takes them: the
        /// initiator's name, the state when one state is asked for, the completed range.
        /// </summary>
        public string InitiatorName { get { return InitiatorNameSearch; } }
        public PATaskState? State { get { return States != null && States.Count == 1 ? States[0] : (PATaskState?)null; } }
        public DateTime? Start { get { return CompletedRangeStart; } }
        public DateTime? End { get { return CompletedRangeEnd; } }
    }
}
