/*
 * Extends PageSet with two plain read-write integer properties, PendingJobPageSetId and
 * PendingJobId, adding no further behaviour.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PendingJobPageSet : PageSet
    {
        #region Primitive Properties

        public int PendingJobPageSetId
        {
            get;
            set;
        }

        public int PendingJobId
        {
            get;
            set;
        }

        #endregion
    }
}
