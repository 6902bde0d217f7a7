namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <remarks>https://developers.google.com/cloud-print/docs/rawtuples#JobState</remarks>
    internal class GoogleApiJobState
    {
        /// <summary>
        /// Names must match the job state values used by Google Cloud Print.
        /// </summary>
        public const string IN_PROGRESS = "IN_PROGRESS", DONE = "DONE", ABORTED = "ABORTED";

        /// <summary>
        /// A job state as the wrapper reports it (SetJobStateAsync): its text, the user's and the
        /// device's action, and whether it is done.
        /// </summary>
        public string Status { get; set; }
        public string UserAction { get; set; }
        public string DeviceAction { get; set; }
        public bool Done { get; set; }
    }
}
