using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobReport.Service
{
    public interface IJobSearchCriteriaService
    {
        ValidateResult Create(JobSearchCriteria toCreate);
        ValidateResult Update(JobSearchCriteria toUpdate);
        void Delete(int id);
        JobSearchCriteria GetById(int id);
        List<JobSearchCriteria> ListAllForUser(int userId);
        /// <summary>
        /// The page of the user's saved searches whose names hold the term, in the pager's order
        /// (NewestToOldest: last changed first; else by name); the pager's TotalItems set.
        /// </summary>
        List<JobSearchCriteria> GetJobSearchCriteriaForUser(int userId, PagingInfo pager, string searchTerm);
        /// <summary>
        /// The saved search (as GetById, its Search filled) to run again.
        /// </summary>
        JobSearchCriteria GetJobSearchCriteria(int id);
        /// <summary>
        /// The first page (the search's page size) of the jobs the search finds, newest first.
        /// </summary>
        PaginatedResults<JobListItem> GetJobSearchResults(JobSearchCriteria criteria);
    }
}
