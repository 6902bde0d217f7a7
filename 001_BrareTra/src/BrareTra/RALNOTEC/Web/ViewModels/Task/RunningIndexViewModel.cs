using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// View model for the view in /Task
	/// </summary>
	public class RunningIndexViewModel
	{
		/// <summary>
		/// Same filter shape as the history model but without completion bounds or state, since
		/// running tasks have not completed.
		/// </summary>
		private System.Nullable<int> _TaskId;
		private string _TaskName;
		private System.Nullable<PATaskInitiatorType> _InitiatorType;
		/// <summary>
		/// Null may mean either no filter or a task started by the system, as in the history model.
		/// </summary>
		private System.Nullable<int> _InitiatorId;
		private string _InitiatorName;
		/// <summary>
		/// Both bounds are optional and unordered; nothing here rejects a start bound later than
		/// the end bound.
		/// </summary>
		private System.Nullable<DateTime> _StartedAfter;
		private System.Nullable<DateTime> _StartedBefore;

		/// <summary>
		/// The type of thing that started the task. Should be either system or user
		/// </summary>
		public System.Nullable<PATaskInitiatorType> InitiatorType { get => _InitiatorType; set => _InitiatorType = value; }

		/// <summary>
		/// Filter for the person or thing that initiated the task.
		/// </summary>
		public System.Nullable<int> InitiatorId { get => _InitiatorId; set => _InitiatorId = value; }

		/// <summary>
		/// The name of the the person or thing that initiated the task.
		/// </summary>
		public string InitiatorName { get => _InitiatorName; set => _InitiatorName = value; }

		/// <summary>
		/// Filter for just the ID of the task.
		/// </summary>
		public System.Nullable<int> TaskId { get => _TaskId; set => _TaskId = value; }

		/// <summary>
		/// The name of the task.
		/// </summary>
		public string TaskName { get => _TaskName; set => _TaskName = value; }

		/// <summary>
		/// Filter so include only tasks that started after this date/time.
		/// </summary>
		public System.Nullable<DateTime> StartedAfter { get => _StartedAfter; set => _StartedAfter = value; }

		/// <summary>
		/// Filter so include only tasks that started before this date/time.
		/// </summary>
		public System.Nullable<DateTime> StartedBefore { get => _StartedBefore; set => _StartedBefore = value; }
	}
}
