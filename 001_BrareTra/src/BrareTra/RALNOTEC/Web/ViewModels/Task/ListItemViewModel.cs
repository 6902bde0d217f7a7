namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{    /// <summary>
	 /// View model for displaying the objects in a schedule list
	 /// </summary>
	public class ListItemViewModel
	{
		/// <summary>
		/// The ID defaults to zero when unset, so a list built without setting it gives every entry
		/// the same value in the drop down.
		/// </summary>
		private int _TaskId;
		private string _TaskName;

		/// <summary>
		/// The task ID
		/// </summary>
		public int TaskId { get => _TaskId; set => _TaskId = value; }

		/// <summary>
		/// The name of the task
		/// </summary>
		public string TaskName { get => _TaskName; set => _TaskName = value; }
	}
}
