using AutoMapper;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Used to perform searches against release queue jobs
    /// </summary>
    public class ReleaseJobSearchCriteria
    {
        #region Properties

        /// <summary>
        /// The ids are plain ints, so zero means not set, while JobStatus is nullable and uses
        /// null.
        /// </summary>
        private int _releasedByUserId;
        private int _queueId;
        private FenvoVoJobStatus? _jobStatus;
        
        /// <summary>
        /// The user that released the job
        /// </summary>
        public int ReleasedByUserId
        {
            get => _releasedByUserId;
            set => _releasedByUserId = value;
        }

        /// <summary>
        /// The queue the jobs were released to
        /// </summary>
        public int ReleasedToQueueId
        {
            // The property is named ReleasedToQueueId but its backing field is _queueId.
            get => _queueId;
            set => _queueId = value;
        }

        /// <summary>
        /// The current processing status of the release queue job
        /// </summary>
        public FenvoVoJobStatus? JobStatus
        {
            get => _jobStatus;
            // Null when unset, which differs from any actual FenvoVoJobStatus value.
            set => _jobStatus = value;
        }
        #endregion

    }
}
