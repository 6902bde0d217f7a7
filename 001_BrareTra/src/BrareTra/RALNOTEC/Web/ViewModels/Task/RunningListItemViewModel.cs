/*
 * Holds one row of the running tasks list: the name, state, start time and message of a task, plus
 * current and maximum progress, either of which may be absent.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using System;
    using BrareTra.RALNOTEC.Models;

    public class RunningListItemViewModel
    {
        public int? CurrentProgress { get; set; }

        public int? MaxProgress { get; set; }

        public string Message { get; set; }

        public string Name { get; set; }

        public DateTime StartTimeStamp { get; set; }

        public PATaskState State { get; set; }

        public int? TaskId { get; set; }

        public int TaskStatusId { get; set; }
    }
}
