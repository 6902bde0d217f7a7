/*
 * Route templates for counting, listing, fetching, releasing and deleting queued secure jobs, all
 * without a leading slash; the three delete routes take at most a single job id.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// The client web API's secure-job routes (under printapi/) that the release clients call;
    /// {n} are string.Format arguments.
    /// </summary>
    internal static class Endpoints
    {
        public const string GetJobQueueCount = "securejobs/count";
        public const string GetJobById = "securejobs/queue/{0}/{1}";
        public const string GetReleasableJobList = "securejobs/list/queue/{0}/{1}/{2}/{3}";
        public const string ReleaseJob = "securejobs/release/{0}/{1}?ignoreCompatibility={2}";
        public const string ReleaseJobs = "securejobs/release/{0}";
        public const string ReleaseAllJobsForUserAsync = "securejobs/releaseall/{0}";
        /// <summary>
        /// The code is argument 0 but goes in the query string, while argument 1 fills the path, so
        /// callers pass the code first: arguments ("1234", 7) give
        /// securejobs/releasecode/7?code=1234.
        /// </summary>
        public const string ReleaseJobForCode = "securejobs/releasecode/{1}?code={0}";
        public const string AnonymousReleaseJobForCode = "securejobs/releasecode/{1}?code={0}";
        public const string DeleteJob = "securejobs/delete/{0}";
        public const string DeleteJobs = "securejobs/delete/multiple";
        public const string DeleteAllJobsForUser = "securejobs/delete/all";
    }
}
