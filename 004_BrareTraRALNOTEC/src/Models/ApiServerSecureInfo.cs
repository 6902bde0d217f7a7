namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Secure information returned by the API server during a secure connection
    /// </summary>
    public class ApiServerSecureInfo
    {
        #region member variables

        /// <summary>
        /// A plain count filled from the API server reply; it is zero until set.
        /// </summary>
        private int _numQueues;
        /// <summary>
        /// Counts secure jobs still held and not yet released, kept apart from the queue count.
        /// </summary>
        private int _numUnreleasedSecureJobs;

        #endregion

        #region instance properties

        /// <summary>
        /// Number of print queues (task count shortcut)
        /// </summary>
        public int NumQueues
        {
            get { return this._numQueues; }
            set { this._numQueues = value; }
        }

        /// <summary>
        /// Number of unreleased secure jobs (task count shortcut)
        /// </summary>
        public int NumUnreleasedSecureJobs
        {
            get { return this._numUnreleasedSecureJobs; }
            set { this._numUnreleasedSecureJobs = value; }
        }

        #endregion
    }
}
