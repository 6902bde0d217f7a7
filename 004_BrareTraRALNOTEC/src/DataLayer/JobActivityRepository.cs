/*
 * Records and removes job activity rows, which are looked up by queue id, machine name and spool
 * job id. Each method uses its own short-lived context from getDb. Get picks the newest matching
 * activity by ActivityDate.
 */
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class JobActivityRepository : BaseRepository<JobActivity>, IJobActivityRepository
    {
        public JobActivityRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(JobActivity toCreate)
        {
            using (var dbContext = getDb())
            {
                dbContext.JobActivities.Add(toCreate);
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// An unknown id is ignored and nothing is saved.
        /// </summary>
        public void Delete(int jobActivityId)
        {
            using (var dbContext = getDb())
            {
                var jobActivity = dbContext.JobActivities.Find(jobActivityId);
                if (jobActivity != null)
                {
                    dbContext.JobActivities.Remove(jobActivity);
                    dbContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Loads every row into memory and marks each one removed, then saves once, so all the
        /// deletions go out in a single SaveChanges call.
        /// </summary>
        public void DeleteAll()
        {
            using (var dbContext = getDb())
            {
                foreach (var jobActivity in dbContext.JobActivities.ToList())
                {
                    dbContext.JobActivities.Remove(jobActivity);
                }

                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Several activities can share the three keys, so ordering by ActivityDate descending
        /// returns the latest one, or null if none match.
        /// </summary>
        public JobActivity Get(int queueId, string machineName, int spoolJobId)
        {
            using (var dbContext = getDb())
            {
                return dbContext.JobActivities
                    .AsNoTracking()
                    .Where(x => x.QueueId == queueId
                                && x.MachineName == machineName
                                && x.SpoolJobId == spoolJobId)
                    .OrderByDescending(x => x.ActivityDate)
                    .FirstOrDefault();
            }
        }
    }
}
