namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Report build wait dialog model.
    /// </summary>
    public class ReportBuildWaitDialogViewModel
    {
        /// <summary>
        /// If the task is already running.
        /// </summary>
        public bool AlreadyRunning { get; set; } = true;

        /// <summary>
        /// Id of created task.
        /// </summary>
        public int TaskStatusId { get; set; }

        /// <summary>
        /// Name of report.
        /// </summary>
        public string ReportName { get; set; }
    }
}
