/*
 * The job id and queue id that a delete request names.
 */
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureJobs
{
    public class JobDeleteRequestViewModel
    {
        public int JobId {get; set; }
        public int QueueId {get; set; }
    }
}
