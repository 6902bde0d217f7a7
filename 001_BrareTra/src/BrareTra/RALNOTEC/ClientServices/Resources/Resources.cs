namespace BrareTra.RALNOTEC.ClientServices.Resources
{
    /// <summary>
    /// Messages of the release clients when the server gives none.
    /// </summary>
    internal static class Resources
    {
        public static string ApplicationError { get { return "The request could not be completed."; } }
        public static string Job_ERROR_GetJobQueueCount { get { return "The number of jobs waiting could not be read."; } }
        public static string Job_ERROR_GetReleasableJob { get { return "The job could not be read."; } }
        public static string Job_ERROR_GetReleasableJobs { get { return "The list of jobs could not be read."; } }
    }
}
