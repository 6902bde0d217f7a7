/*
 * Implements IJobAccountingRunRepository over BaseRepository for JobAccountingRun records; each
 * member has an empty body, so the create, update, clear and delete calls change nothing.
 */
using System.Collections.Generic;

using BrareTra.Common.DataLayer;
using BrareTra.Common.Models;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class JobAccountingRunRepository : BaseRepository<JobAccountingRun>, IJobAccountingRunRepository
    {
        public void Create(JobAccountingRun toCreate) { }

        public void Update(JobAccountingRun toUpdate) { }

        public void ClearTaskStatus(int taskStatusId) { }

        public void ClearTaskStatusForDeletedTaskState() { }

        public void Delete(int id) { }

        /// <summary>
        /// Returns null for any id; GetByStatusId and ListAll likewise return null.
        /// </summary>
        public JobAccountingRun Get(int accountingRunId) { return null; }

        public JobAccountingRun GetByStatusId(int taskStatusId) { return null; }


        public List<JobAccountingRun> ListAll() { return null; }

    }
}
