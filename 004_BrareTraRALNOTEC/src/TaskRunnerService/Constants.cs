namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Names the task runner service is installed and logs under.
    /// </summary>
    public static class Constants
    {
        public const string TaskRunnerServiceName = "BrareTra Task Runner";
        public const string TaskRunnerServiceDescription = "Runs the scheduled BrareTra tasks and removes old task history, report builds and server logs.";
    }
}
