/*
 * Holds one task status for the details page, with flags for its logs and download already worked
 * out and the run time derived from its two timestamps.
 */
using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// View model representation of <see cref="PATaskStatus"/>.
	/// </summary>
	public class StatusDetailsViewModel
	{
		#region Public Properties

		public int? CurrentProgress { get; set; }

		public DateTime? EndTimeStamp { get; set; }

		public bool HasErrorLog { get; set; }

		public bool HasEventLog { get; set; }

		public bool HasDownload { get; set; }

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

		public DateTime? UpdateTimeStamp { get; set; }

		public string CustomTitle { get; set; }

		/// <summary>
		/// Null while EndTimeStamp is null; otherwise end minus start, so a start of 10:00:00 and
		/// an end of 10:05:30 on the same day give 00:05:30.
		/// </summary>
		public TimeSpan? ExecutionTime => (EndTimeStamp?.Subtract(StartTimeStamp));

		#endregion Public Properties
	}
}
