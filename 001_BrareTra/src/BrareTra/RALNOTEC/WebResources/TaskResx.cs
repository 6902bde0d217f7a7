namespace Resources
{
    /// <summary>
    /// Texts of the task history pages (the date range and page size of a task's runs).
    /// </summary>
    public static class TaskResx
    {
        public static string MonitorTask_MonitorTask_StartDate { get { return "Start date"; } }
        public static string MonitorTask_MonitorTask_EndDate { get { return "End date"; } }
        public static string Index_PerPage { get { return "Per page"; } }
    }

    /// <summary>
    /// Texts of the recent task list (its title, who started a task).
    /// </summary>
    public static class TasksLocalized
    {
        public static string RecentTasks { get { return "Recent tasks"; } }
        public static string InitiatedByAlert { get { return "Started by an alert"; } }
        public static string InitiatedByUser { get { return "Started by a user"; } }
    }

    /// <summary>
    /// Texts of the custom field export list (its row's download link).
    /// </summary>
    public static class CustomFieldExport
    {
        public static string Download { get { return "Download"; } }
    }
}
