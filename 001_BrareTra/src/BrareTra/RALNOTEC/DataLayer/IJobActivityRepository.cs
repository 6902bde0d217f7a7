using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface to the <see cref="JobActivity"/> data store.
    /// </summary>
    public interface IJobActivityRepository
    {
        /// <summary>
        /// Creates a new <see cref="JobActivity"/> in the data store, from a client print centre submission.
        /// </summary>
        void Create(JobActivity toCreate);

        /// <summary>
        /// Deletes an existing <see cref="JobActivity"/> in the data store.
        /// </summary>
        void Delete(int jobActivityId);

        /// <summary>
        /// Deletes all <see cref="JobActivity">JobActivites</see> in the data store.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Gets a a single <see cref="JobActivity"/> in the data store.
        /// </summary>
        /// <remarks>This method uses the queue id, computer name + job id to determine uniqueness.</remarks>
        JobActivity Get(int queueId, string machineName, int spoolJobId);
    }
}
