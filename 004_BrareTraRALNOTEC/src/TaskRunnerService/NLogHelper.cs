using BrareTra.RALNOTEC.TaskRunner;

namespace BrareTra.RALNOTEC.TaskRunnerService
{
    /// <summary>
    /// Where the task runner service writes its own log files.
    /// </summary>
    internal static class NLogHelper
    {
        public const string TaskRunnerLogDirectory = "TaskRunner";

        public static string GetLogFileDirectory()
        {
            return AppHelpers.GetLogPath("", TaskRunnerLogDirectory);
        }
    }
}
