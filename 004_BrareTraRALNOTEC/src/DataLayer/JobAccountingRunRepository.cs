using System.Collections.Generic;
using System.Linq;

using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Contract for a repository to handle the job accounting run model
    /// </summary>
    internal class JobAccountingRunRepository : BaseRepository<JobAccountingRun>, IJobAccountingRunRepository
    {
        public JobAccountingRunRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Public Methods
        
        /// <summary>
        /// Create a new entity
        /// </summary>
        /// <param name="toCreate">The entity to create</param>
        public void Create(JobAccountingRun toCreate)
        {
            Insert(toCreate);
        }
		
        /// <summary>
        /// Update an existing entity
        /// </summary>
        /// <param name="toUpdate">The entity to update</param>
        public void Update(JobAccountingRun toUpdate)
        {
            Modify(toUpdate);
        }
        
        /// <summary>
        /// Clear the task status from any jobs addigned using that task status
        /// </summary>
        /// <param name="taskStatusId">The task status to clear</param>
        public void ClearTaskStatus(int taskStatusId)
        {
            foreach (var run in _rootSet.Where(r => r.TaskStatusId == taskStatusId).ToList())
                run.TaskStatusId = null;
        }
        
        /// <summary>
        /// Scans all job accounting runs and cleares any references to non-existent task statuses
        /// </summary>
        public void ClearTaskStatusForDeletedTaskState()
        {
            foreach (var run in _rootSet.Where(r => r.TaskStatusId != null && !DbContext.PATaskStatuses.Any(s => s.TaskStatusId == r.TaskStatusId)).ToList())
                run.TaskStatusId = null;
        }
		
        /// <summary>
        /// Delete an entity
        /// </summary>
        /// <param name="id">The id of the entity to delete</param>
        public void Delete(int id)
        {
            DeleteEntity(id);
        }
		
        /// <summary>
        /// Get an entity by Id
        /// </summary>
        /// <param name="accountingRunId">The model id to search on</param>
        /// <returns>The resultant entity</returns>
        public JobAccountingRun Get(int accountingRunId)
        {
            // null when no run has the id.
            return _rootSet.Find(accountingRunId);
        }

        /// <summary>
        /// Get a job accounting run join record with the given task status.
        /// </summary>
        /// <param name="taskStatusId">The Task Status Id to get.</param>
        /// <returns>The resultant entity or null if the entity with the given Id can not be found.</returns>
        public JobAccountingRun GetByStatusId(int taskStatusId)
        {
            return _rootSet.AsNoTracking().FirstOrDefault(r => r.TaskStatusId == taskStatusId);
        }

        /// <summary>
        /// List all entities
        /// </summary>
        /// <returns>The fetched entities</returns>
        public List<JobAccountingRun> ListAll()
        {
            // Newest first.
            return _rootSet.AsNoTracking().OrderByDescending(r => r.AccountedDate).ToList();
        }
		
        #endregion
    }
}
