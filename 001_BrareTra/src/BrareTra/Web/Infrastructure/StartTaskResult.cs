/*
 * A task-start result: the inherited validation outcome plus the id of the status of the scheduled
 * run.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    public class StartTaskResult : ValidateResult
    {
        private int _taskStatusId;

        public override ValidateResult Merge(ValidateResult toMerge)
        {
            return null;
        }

        /// <summary>
        /// Stays zero unless the task got scheduled.
        /// </summary>
        public int TaskStatusId
        {
            get { return _taskStatusId; }
            set { _taskStatusId = value; }
        }
    }
}
