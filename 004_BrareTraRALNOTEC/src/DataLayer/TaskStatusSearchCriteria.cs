/*
 * Carries task status search filters: initiator type and id, states, task id or name, initiator
 * name, and start and completion time ranges.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class TaskStatusSearchCriteria
    {
        public PATaskInitiatorType? InitiatorType { get; set; }
        public int? InitiatorId { get; set; }
        /// <summary>
        /// Holds the states to match; it stays null until a list is assigned.
        /// </summary>
        public List<PATaskState> States { get; set; }

        public int? TaskId { get; set; }
        public string TaskNameSearch { get; set; }

        public string InitiatorNameSearch { get; set; }

        public DateTime? CompletedRangeStart { get; set; }
        public DateTime? CompletedRangeEnd { get; set; }
        public DateTime? StartedRangeStart { get; set; }
        public DateTime? StartedRangeEnd { get; set; }
    }
}
