/*
 * Ties a page set, with everything it inherits from PageSet, to one job through JobId, and gives
 * it its own key, JobPageSetId; the constructor adds nothing to the base one.
 */
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class JobPageSet : PageSet
    {
        #region Member Variables

        private int _jobId;

        private int _jobPageSetId;

        #endregion Member Variables

        #region Properties

        public int JobId
        {
            get { return this._jobId; }
            set { this._jobId = value; }
        }

        public int JobPageSetId
        {
            get { return this._jobPageSetId; }
            set { this._jobPageSetId = value; }
        }

        #endregion Properties

        #region Constructors

        public JobPageSet()
            : base()
        {
        }

        #endregion Constructors
    }
}
