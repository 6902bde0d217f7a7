using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using WebResources = BrareTra.RALNOTEC.WebResources;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// View model for /Task/Schedule/Edit
	/// </summary>
	public class ScheduleEditViewModel : BaseScheduleViewModel
	{
		/// <summary>
		/// The constructor sets this to false, so a new model locks the task choice until a caller
		/// turns it on.
		/// </summary>
		private bool _CanChangeTask;
		private string _Name;
		private int _TaskId;
		/// <summary>
		/// Zero is the default here, so an unset value cannot be told apart from a schedule whose
		/// ID is zero.
		/// </summary>
		private int _TaskScheduleId;
		/// <summary>
		/// Initialised to an empty list so a view can enumerate it before any tasks are added; a
		/// setter can still replace it with null.
		/// </summary>
		private List<ListItemViewModel> _TasksList = new List<ListItemViewModel>();
		private bool _Enabled;

		/// <summary>
		/// An empty constructor creates a view model for adding different
		/// types of schedules.
		/// </summary>
		public ScheduleEditViewModel()
			: base()
		{
			// Done after the base constructor runs, so this value wins over anything the base sets
			// for the same property.
			CanChangeTask = false;
		}

		/// <summary>
		/// Whether the user may change the task. It can be set to false for
		/// the Run Now view, where a user should not be able to change the task,
		/// as they are already in the context of running that task.
		/// </summary>
		public bool CanChangeTask { get => _CanChangeTask; set => _CanChangeTask = value; }

		/// <summary>
		/// The task schedule name
		/// </summary>
		[Required(ErrorMessageResourceType = typeof(WebResources.Task.ScheduleEdit), ErrorMessageResourceName = "InvalidName")]
		public string Name { get => _Name; set => _Name = value; }

		/// <summary>
		/// The ID of the task this schedule will execute on
		/// </summary>
		public int TaskId { get => _TaskId; set => _TaskId = value; }

		/// <summary>
		/// If being used for editing an existing schedule then this
		/// will be the ID of that schedule.
		/// </summary>
		public int TaskScheduleId { get => _TaskScheduleId; set => _TaskScheduleId = value; }

		/// <summary>
		/// A collection of all the available tasks. They come in the
		/// form of a list of ListItemViewModels so the drop down may be
		/// easily populated.
		/// </summary>
		public List<ListItemViewModel> TasksList { get => _TasksList; set => _TasksList = value; }

		/// <summary>
		/// Whether the schedule is enabled or not.
		/// </summary>
		public bool Enabled { get => _Enabled; set => _Enabled = value; }
	}
}
