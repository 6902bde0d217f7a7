/*
 * Implements IJobDataViewRepository over BaseRepository for JobDataView, built on a
 * BrareTraUnitOfWork handed to the base; each member has an empty body, so writes change nothing
 * and lookups return null.
 */
using System.Collections.Generic;

using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class JobDataViewRepository : BaseRepository<JobDataView>, IJobDataViewRepository
    {
        public JobDataViewRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        
        public void Create(JobDataView toCreate) { }

        public List<JobDataView> ListAllForUser(int userId) { return null; }

        public JobDataView GetById(int id) { return null; }

        public void Update(JobDataView toUpdate) { }

        public void Delete(JobDataView toDelete) { }

        /// <summary>
        /// Returns 0 for any name, user and view id.
        /// </summary>
        public int CountNameOccurances(string name, int userId, int jobDataViewId) { return 0; }

    }
}
