/*
 * Extends PageSet with two plain integer properties, one identifying this page set and one linking
 * it to a pending job.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PendingJobPageSet : PageSet
    {
#pragma warning disable 108,114
        /// <summary>
        /// Hiding warnings are suppressed, so a PageSet member of this name would be hidden without
        /// error.
        /// </summary>
        public int PendingJobPageSetId
        {
            get;
            set;
        }
#pragma warning restore 108,114

#pragma warning disable 108,114
        public int PendingJobId
        {
            get;
            set;
        }
#pragma warning restore 108,114
    }
}
