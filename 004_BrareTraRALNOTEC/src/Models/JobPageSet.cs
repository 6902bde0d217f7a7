/*
 * Extends PageSet with two ids: JobPageSetId for this record and JobId for the job it belongs to.
 * Both setters write only on change.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Models
{
    public class JobPageSet : PageSet
    {
        #region Member Variables
        private int _jobId;
        private int _jobPageSetId;
        #endregion Member Variables

        #region Public Properties

        public int JobId
        {
            // Zero, the int default, until a caller assigns the owning job.
            get { return _jobId; }
            set { if (_jobId != value) _jobId = value; }
        }

        public int JobPageSetId
        {
            get { return _jobPageSetId; }
            set { if (_jobPageSetId != value) _jobPageSetId = value; }
        }

        #endregion Public Properties

        #region Constructor

        public JobPageSet()
        {
        }

        #endregion Constructor
    }
}
