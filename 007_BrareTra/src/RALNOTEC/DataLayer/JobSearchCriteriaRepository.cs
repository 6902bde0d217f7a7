/*
 * Stores and queries JobSearchCriteria rows through the Entity Framework context that
 * BaseRepository takes from the shared BrareTraUnitOfWork. Create, Update and Delete only stage
 * changes on that context and never save them, so the holder of the unit of work decides when they
 * are written. Every method calls CheckDbIsValid before it touches the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.Data.Entity;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.DataLayer
{
    class JobSearchCriteriaRepository : BaseRepository<JobSearchCriteria>, IJobSearchCriteriaRepository
    {
        public JobSearchCriteriaRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Typed alias for the inherited DBContext, so the entity sets can be reached as
        /// BrareTraEntities members.
        /// </summary>
        private BrareTraEntities _BrareTra
        {
            get { return DBContext; }
        }

        public void Create(JobSearchCriteria toCreate)
        {
            CheckDbIsValid();
            _BrareTra.JobSearchCriterias.Add(toCreate);
        }

        public void Update(JobSearchCriteria toUpdate)
        {
            CheckDbIsValid();
            // Setting the state to Modified attaches a detached entity and makes the next save
            // write every mapped column, not just the ones that changed.
            _BrareTra.Entry(toUpdate).State = System.Data.Entity.EntityState.Modified;
        }

        /// <summary>
        /// Find looks first at entities the context already tracks and queries the database only if
        /// none matches the key.
        /// </summary>
        public void Delete(int jobSearchCriteriaId)
        {
            CheckDbIsValid();
            // Find the job search
            JobSearchCriteria jobsearchCrit = _BrareTra.JobSearchCriterias.Find(jobSearchCriteriaId);
            // Remove it.
            _BrareTra.JobSearchCriterias.Remove(jobsearchCrit);

        }

        public JobSearchCriteria Get(int id)
        {
            CheckDbIsValid();

            JobSearchCriteria toRet = null;
            // SingleOrDefault yields null when no row has the id and throws if more than one does.
            toRet = _BrareTra.JobSearchCriterias.Where(j => j.JobSearchCriteriaId == id).SingleOrDefault();
            return toRet;
        }

        public List<JobSearchCriteria> ListAllForUser(int ownerId)
        {
            CheckDbIsValid();
            List<JobSearchCriteria> toRet = new List<JobSearchCriteria>();
            toRet = _BrareTra.JobSearchCriterias.Where(j => j.OwnerUserId == ownerId).ToList();
            return toRet;
        }


        /// <summary>
        /// This is to check if the search name has already been used or not, if yes then we will not allow to save the search
        /// </summary>
        /// <param name="ownerId">OwnerID</param>
        /// <param name="nameToCheck">Search Name</param>
        /// <param name="currentSearchcriteriaId">Current search criteria id</param>
        /// <returns></returns>
        public int CountNameOccurancesForUser(int ownerId, string nameToCheck, int currentSearchcriteriaId)
        {
            CheckDbIsValid();

            // Leaving out currentSearchcriteriaId lets a search keep its own name when it is saved
            // again: if search 5 is the only one with that name, re-saving search 5 counts 0,
            // while a new search, whose id no row has, counts every same-named search of the
            // owner.
            return _BrareTra.JobSearchCriterias.Where(j => j.OwnerUserId == ownerId && j.Name == nameToCheck && j.JobSearchCriteriaId != currentSearchcriteriaId).Count();

        }

    }
}
