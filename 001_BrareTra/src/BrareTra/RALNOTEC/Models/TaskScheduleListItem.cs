using System;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class TaskScheduleListItem
    {
        /// <summary>
        /// Parameterless constructor lets model binding and mapping create the item.
        /// </summary>
        public TaskScheduleListItem() { }

        /// <summary>
        /// Copies run state from the status and the display name from the task's Name; a task
        /// that has not run yet (no status) is not running.
        /// </summary>
        public TaskScheduleListItem(PATaskSchedule schedule, PATaskDefinition task, PATaskStatus status)
        {
            Enabled = schedule.Enabled;
            IsRunning = status?.State == PATaskState.Running;
            LastRun = schedule.LastRun;
            Name = schedule.Name;
            NextRun = schedule.NextRun;
            TaskId = task.TaskId;
            TaskName = task.Name;
            TaskScheduleId = schedule.TaskScheduleId;
        }

        public bool Enabled { get; set; }
        public bool IsRunning { get; set; }
        public DateTime? LastRun { get; set; }
        public string Name { get; set; }
        public DateTime? NextRun { get; set; }
        public int TaskId { get; set; }
        public string TaskName { get; set; }
        public int TaskScheduleId { get; set; }
    }
}
