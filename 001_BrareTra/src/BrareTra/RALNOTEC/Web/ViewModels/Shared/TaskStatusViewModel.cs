/*
 * Holds a task status for display: who started it, its progress, state, timing, payload and log
 * paths.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
	public class TaskStatusViewModel
	{
		public int? AssociatedObjectId { get; set; }
		/// <summary>
		/// Current and maximum progress are both nullable, so a view that shows a percentage must
		/// handle either being null or MaxProgress being 0.
		/// </summary>
		public int? CurrentProgress { get; set; }
		public DateTime? EndTimeStamp { get; set; }
		public int? InitiatorId { get; set; }
		public string InitiatorName { get; set; }
		public PATaskInitiatorType InitiatorType { get; set; }
		public int? MaxProgress { get; set; }
		public string Message { get; set; }
		public string Name { get; set; }
		public DateTime StartTimeStamp { get; set; }
		public PATaskState State { get; set; }
		public PATaskClass TaskClass { get; set; }
		public int? TaskId { get; set; }
		public int TaskStatusId { get; set; }
		public string PayloadFileName { get; set; }
		public PATaskStatusPayloadType PayloadType { get; set; }
		/// <summary>
		/// TaskStatusMapper sets this and EventLogPath to blank.
		/// </summary>
		public string ErrorLogPath { get; set; }
		public string EventLogPath { get; set; }
	}
}
