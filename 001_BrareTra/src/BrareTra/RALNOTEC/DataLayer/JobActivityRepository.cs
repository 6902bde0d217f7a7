/*
 * Stores and removes job activity rows, found either by their own id or by the combination of
 * queue, machine name and spool job id. Each method runs its database work in a try block that
 * rethrows any exception, and logs progress before and after. Create and single delete also log
 * the failure. Changes are committed with SaveChanges inside the same call.
 */
using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.RALNOTEC.DataLayer
{
    class JobActivityRepository : BaseRepository<JobActivity>, IJobActivityRepository
    {
        public void Create(JobActivity toCreate)
        {

            LogAction("Creating job activity", GetDatabase());

            try
            {

                GetDatabase().JobActivities.Add(toCreate);

                GetDatabase().SaveChanges();

                LogAction("Created job activity", GetDatabase());

            }
            catch (Exception ex)
            {
                LogAction("Failed to create job activity", ex, GetDatabase());
                throw ex;
            }

        }

        public void Delete(int jobActivityId)
        {

            LogAction("Deleting job activity (" + jobActivityId + ")", GetDatabase());

            try
            {

                // The query is not run here; RemoveRange enumerates it and loads the matching rows
                // so they can be marked deleted. When nothing matches, there is nothing to save.
                var toDelete = GetDatabase().JobActivities.Where(x => x.JobActivityId == jobActivityId);

                GetDatabase().JobActivities.RemoveRange(toDelete);

                GetDatabase().SaveChanges();

                LogAction("Deleted job activity (" + jobActivityId + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                LogAction("Failed to delete job activity (" + jobActivityId + ")", GetDatabase());
                throw ex;
            }

        }

        public void DeleteAll()
        {

            LogAction("Deleting all job activities", GetDatabase());

            try
            {

                // Every row of the set is loaded and marked deleted before one SaveChanges removes
                // them all.
                GetDatabase().JobActivities.RemoveRange(GetDatabase().JobActivities);
                GetDatabase().SaveChanges();

                LogAction("Deleted all job activities", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public JobActivity Get(int queueId, string machineName, int spoolJobId)
        {

            JobActivity toReturn = null;

            LogAction("Retrieving job activity for queue (" + queueId + ") on machine (" + machineName + ") with job id (" + spoolJobId + ")", GetDatabase());

            try
            {

                // All three values must match. No match gives null, and since there is no
                // ordering, which row FirstOrDefault returns when several match is not fixed.
                toReturn = GetDatabase().JobActivities.Where(x => x.QueueId == queueId && x.MachineName == machineName && x.SpoolJobId == spoolJobId).FirstOrDefault();

                LogAction("Retrieved job activity for queue (" + queueId + ") on machine (" + machineName + ") with job id (" + spoolJobId + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return toReturn;
        }
    }
}
