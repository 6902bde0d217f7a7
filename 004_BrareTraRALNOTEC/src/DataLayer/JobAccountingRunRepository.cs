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
        #region Public Methods
        
        /// <summary>
        /// Create a new entity
        /// </summary>
        /// <param name="toCreate">The entity to create</param>
        public void Create(JobAccountingRun toCreate)
        {
        }
		
        /// <summary>
        /// Update an existing entity
        /// </summary>
        /// <param name="toUpdate">The entity to update</param>
        public void Update(JobAccountingRun toUpdate)
        {
        }
        
        /// <summary>
        /// Clear the task status from any jobs addigned using that task status
        /// </summary>
        /// <param name="taskStatusId">The task status to clear</param>
        public void ClearTaskStatus(int taskStatusId)
        {
        }
        
        /// <summary>
        /// Scans all job accounting runs and cleares any references to non-existent task statuses
        /// </summary>
        public void ClearTaskStatusForDeletedTaskState()
        {
        }
		
        /// <summary>
        /// Delete an entity
        /// </summary>
        /// <param name="id">The id of the entity to delete</param>
        public void Delete(int id)
        {
        }
		
        /// <summary>
        /// Get an entity by Id
        /// </summary>
        /// <param name="accountingRunId">The model id to search on</param>
        /// <returns>The resultant entity</returns>
        public JobAccountingRun Get(int accountingRunId)
        {
            // Returns the default value for any id, including zero or negative ids. Callers must
            // handle a null result rather than expect a fetched run.
            return default(JobAccountingRun);
            }

        /// <summary>
        /// Get a job accounting run join record with the given task status.
        /// </summary>
        /// <param name="taskStatusId">The Task Status Id to get.</param>
        /// <returns>The resultant entity or null if the entity with the given Id can not be found.</returns>
        public JobAccountingRun GetByStatusId(int taskStatusId)
        {
            // Gives the same default for every task status id, which the summary describes as the
            // not-found result.
            return default(JobAccountingRun);
            }

        /// <summary>
        /// List all entities
        /// </summary>
        /// <returns>The fetched entities</returns>
        public List<JobAccountingRun> ListAll()
        {
            // The default for List is null, not an empty list. Callers that enumerate the result
            // without a null check will throw.
            return default(List<JobAccountingRun>);
            }
		
        #endregion
    }
}
