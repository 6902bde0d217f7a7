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
}
