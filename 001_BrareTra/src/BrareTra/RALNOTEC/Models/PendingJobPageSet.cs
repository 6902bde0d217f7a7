
/*
 * Extends PageSet with its own identifier and the identifier of a pending job.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PendingJobPageSet : PageSet
    {
        public int PendingJobPageSetId { get; set; }
        public int PendingJobId { get; set; }

        public PendingJobPageSet() : base()
        {
        }
    }
}
