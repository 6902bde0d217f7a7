using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class JobActivityRepository : BaseRepository<JobActivity>, IJobActivityRepository
    {
        public void Create(JobActivity toCreate)
        {
            using (var dbContext = GetDBContext())
            {
                dbContext.JobActivities.Add(toCreate);
                dbContext.SaveChanges();
            }
        }

        public void Delete(int jobActivityId)
        {
            using (var dbContext = GetDBContext())
            {
                // An unknown id is ignored and nothing is saved.
                var jobActivity = dbContext.JobActivities.Find(jobActivityId);
                if (jobActivity != null)
                {
                    dbContext.JobActivities.Remove(jobActivity);
                    dbContext.SaveChanges();
                }
            }
        }

        public void DeleteAll()
        {
            using (var dbContext = GetDBContext())
            {
                // Every row is loaded and tracked before removal, so the cost and memory grow with
                // the table size; an empty table saves nothing.
                foreach (var jobActivity in dbContext.JobActivities)
                {
                    dbContext.JobActivities.Remove(jobActivity);
                }

                dbContext.SaveChanges();
            }
        }

        public JobActivity Get(int queueId, string machineName, int spoolJobId)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.JobActivities
                    .AsNoTracking()
                    .Where(x => x.GOPrintingQueueId == queueId
                                && x.MachineName == machineName
                                && x.SpoolJobId == spoolJobId)
                    .OrderByDescending(x => x.LastEditDate)
                    .FirstOrDefault();
            }
        }
    }
}
