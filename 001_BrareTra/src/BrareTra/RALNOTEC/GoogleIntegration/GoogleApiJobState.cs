namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <remarks>https://developers.google.com/cloud-print/docs/rawtuples#JobState</remarks>
    internal enum GoogleApiJobState
    {
        /// <summary>
        /// Names must match the job state values used by Google Cloud Print.
        /// </summary>
        IN_PROGRESS,
        DONE,
        ABORTED
    }
}
