using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
	/// Job Data View Repository class
	/// </summary>
	internal class JobDataViewRepository : BaseRepository<JobDataView>, IJobDataViewRepository
	{
        /// <summary>
        /// Add a Job Data View
        /// </summary>
        /// <param name="toCreate">Job Data View to add</param>
        public void Create(JobDataView toCreate)
        {
            ObjectSet.Add(toCreate);
        }

        /// <summary>
        /// Get all Job Data Views of a user
        /// </summary>
        public List<JobDataView> ListAllForUser(int userId)
        {
            // Soft-deleted views are excluded; results are sorted by name so the list order is
            // stable for display.
            return ObjectSet.Where(jdv => jdv.UserId == userId && !jdv.IsDeleted)
                .OrderBy(jdv => jdv.Name)
                .ToList()
            ;
        }

        /// <summary>
        /// Get a job data view by id
        /// </summary>
        /// <param name="id">id of job data view</param>
        /// <returns>Job data view matching id</returns>
        public JobDataView GetById(int id)
        {
            // Unlike ListAllForUser, this does not filter IsDeleted, so a soft-deleted view is
            // still returned. Returns null when no view has the id.
            return ObjectSet.FirstOrDefault(d => d.JobDataViewId == id);
        }

        /// <summary>
        /// Update a job data view
        /// </summary>
        /// <param name="toUpdate">the job data view to be updated</param>
        public void Update(JobDataView toUpdate)
        {
            ObjectSet.Update(toUpdate);
        }

        /// <summary>
		/// Delete a job data view
		/// </summary>
		/// <param name="toDelete">Job data view to delete</param>
        public void Delete(JobDataView toDelete)
        {
            // This removes the row, unlike the IsDeleted flag the list and count queries honour.
            ObjectSet.Remove(toDelete);
        }

        /// <summary>
        /// Count the number of job data views with the given name owned by the user
        /// </summary>
        /// <param name="name">Name to count</param>
        /// <param name="userId">Owner of job data view</param>
        /// <param name="jobDataViewId">Id of job data view to leave out</param>
        /// <returns>The number of occurances</returns>
        public int CountNameOccurances(string name, int userId, int jobDataViewId)
        {
            // Soft-deleted views are ignored, and the view with jobDataViewId is left out so that
            // renaming a view to its own name counts 0. Pass 0 (or any unused id) when checking a
            // new view.
            return ObjectSet.Where(v => v.Name == name && v.UserId == userId && !v.IsDeleted && v.JobDataViewId != jobDataViewId).Count();
        }
	}
}
