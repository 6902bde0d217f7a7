/*
 * Carries filter values for a released-job search: releasing user, target queue and an optional
 * job status.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class ReleaseJobSearchCriteria
    {
        public int ReleasedByUserId { get; set; }
        public int ReleasedToQueueId { get; set; }
        public FenvoVoJobStatus? JobStatus { get; set; }
    }
}
