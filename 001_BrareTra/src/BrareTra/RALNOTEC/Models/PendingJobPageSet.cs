using BrareTra.RALNOTEC.Code;
using BrareTra.RALNOTEC.Code.ReportHelpers;
using BrareTra.SAPI2016;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Page set tied to a pending job; PendingJobId links it to that job.
    /// </summary>
    public class PendingJobPageSet : PageSet
    {
        public int PendingJobPageSetId { get; set; }
        public int PendingJobId { get; set; }

        public PendingJobPageSet() : base()
        {
        }
    }
}
