using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// View model for the body of /Task/Schedule/List
	/// </summary>
	public class ScheduleListItemViewModel
	{
		/// <summary>
		/// Fields are plain backing stores with no checks, so a null name or a zero ID is kept as
		/// given and shown as is.
		/// </summary>
		private string _TaskName;
		private string _Name;
		private bool _Enabled;
		private int _TaskScheduleId;
		private bool _IsRunning;
		/// <summary>
		/// Null means no run time is known, which is distinct from any real date, so views should
		/// test HasValue before formatting.
		/// </summary>
		private DateTime? _LastRun;
		private DateTime? _NextRun;

		/// <summary>
		/// Name of schedule
		/// </summary>
		public string Name { get => _Name; set => _Name = value; }

		/// <summary>
		/// The name of the task
		/// </summary>
		public string TaskName { get => _TaskName; set => _TaskName = value; }

		/// <summary>
		/// Whether the schedule is enabled or not.
		/// </summary>
		public bool Enabled { get => _Enabled; set => _Enabled = value; }

		/// <summary>
		/// The task schedule ID
		/// </summary>
		public int TaskScheduleId { get => _TaskScheduleId; set => _TaskScheduleId = value; }

		/// <summary>
		/// Whether tasks are currently running under this schedule
		/// </summary>
		public bool IsRunning { get => _IsRunning; set => _IsRunning = value; }

		/// <summary>
		/// When the schedule was last executed
		/// </summary>
		public DateTime? LastRun { get => _LastRun; set => _LastRun = value; }

		/// <summary>
		/// When the schedule will next execute
		/// </summary>
		public DateTime? NextRun { get => _NextRun; set => _NextRun = value; }
	}
}
