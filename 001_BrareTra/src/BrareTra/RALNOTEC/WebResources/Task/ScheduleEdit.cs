namespace BrareTra.RALNOTEC.WebResources.Task
{
    /// <summary>
    /// Messages of the schedule edit form (the validation attributes of ScheduleEditViewModel).
    /// </summary>
    public class ScheduleEdit
    {
        internal ScheduleEdit() { }

        public static string InvalidName { get { return "The schedule needs a name."; } }
    }

    /// <summary>
    /// Messages of the schedule create form (the validation attributes of ScheduleCreateViewModel).
    /// </summary>
    public class ScheduleCreate
    {
        internal ScheduleCreate() { }

        public static string InvalidName { get { return "The schedule needs a name."; } }
        public static string InvalidTask { get { return "Select the task the schedule runs."; } }
    }
}
