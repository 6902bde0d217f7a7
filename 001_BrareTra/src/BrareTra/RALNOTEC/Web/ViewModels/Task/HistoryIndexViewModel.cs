using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// View model for the view in /Task
	/// </summary>
	public class HistoryIndexViewModel
	{
		/// <summary>
		/// Every filter is nullable or a reference type, so null means the filter was not given and
		/// should not restrict the list.
		/// </summary>
		private string _InitiatorNameSearch;
		private PATaskState? _State;
		private string _TaskNameSearch;
		/// <summary>
		/// Each pair of bounds is stored separately with no check that the lower bound precedes the
		/// upper, so a reversed pair is kept as entered.
		/// </summary>
		private DateTime? _CompletedAfter;
		private DateTime? _CompletedBefore;
		private DateTime? _StartedAfter;
		private DateTime? _StartedBefore;
		/// <summary>
		/// InitiatorId and InitiatorName are null for tasks started by the system, so a null here
		/// may mean either no filter or a system initiator.
		/// </summary>
		private int? _InitiatorId;
		private int? _TaskId;
		/// <summary>
		/// Nullable so that an empty choice can mean any initiator type rather than the enum's
		/// default member.
		/// </summary>
		private PATaskInitiatorType? _InitiatorType;
		private string _InitiatorName;
		private string _TaskName;

		/// <summary>
		/// Filter the list by the initiator's name
		/// </summary>
		public string InitiatorNameSearch { get => _InitiatorNameSearch; set => _InitiatorNameSearch = value; }

		/// <summary>
		/// Filter by the task state
		/// </summary>
		public PATaskState? State { get => _State; set => _State = value; }

		/// <summary>
		/// Filter by the name of the task
		/// </summary>
		public string TaskNameSearch { get => _TaskNameSearch; set => _TaskNameSearch = value; }

		/// <summary>
		/// Filter so include only tasks that completed after this date/time.
		/// </summary>
		public DateTime? CompletedAfter { get => _CompletedAfter; set => _CompletedAfter = value; }

		/// <summary>
		/// Filter so include only tasks that completed before this date/time.
		/// </summary>
		public DateTime? CompletedBefore { get => _CompletedBefore; set => _CompletedBefore = value; }

		/// <summary>
		/// Filter so include only tasks that started after this date/time.
		/// </summary>
		public DateTime? StartedAfter { get => _StartedAfter; set => _StartedAfter = value; }

		/// <summary>
		/// Filter so include only tasks that started before this date/time.
		/// </summary>
		public DateTime? StartedBefore { get => _StartedBefore; set => _StartedBefore = value; }

		/// <summary>
		/// Filter for the person or thing that initiated the task.
		/// Will be null if they were started by the system.
		/// </summary>
		public int? InitiatorId { get => _InitiatorId; set => _InitiatorId = value; }

		/// <summary>
		/// Filter for just the ID of the task.
		/// </summary>
		public int? TaskId { get => _TaskId; set => _TaskId = value; }

		/// <summary>
		/// The type of thing that started the task. Should be either system or user
		/// </summary>
		public PATaskInitiatorType? InitiatorType { get => _InitiatorType; set => _InitiatorType = value; }

		/// <summary>
		/// The name of the the person or thing that initiated the task.
		/// Will be null if they were started by the system.
		/// </summary>
		public string InitiatorName { get => _InitiatorName; set => _InitiatorName = value; }

		/// <summary>
		/// The name of the task.
		/// </summary>
		public string TaskName { get => _TaskName; set => _TaskName = value; }
	}
}
