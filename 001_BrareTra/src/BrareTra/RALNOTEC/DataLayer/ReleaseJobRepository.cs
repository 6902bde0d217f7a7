/*
 * Stores and queries release jobs through the unit of work's EF context. Single-job writes find
 * the row by key and save at once. The per-server reads and the bulk status change all start from
 * one query that joins each job to its release queue and that queue's server, matched by host
 * name. Search adds a filter only for each criterion that is set, counts before paging, and maps
 * the page to list items in memory.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Release jobs (table ReleaseJob): the held jobs released to a queue, waiting for or printed by
    /// the release service of the queue's server (QueueServer.Host).
    /// </summary>
    internal class ReleaseJobRepository : BaseRepository<ReleaseJob>, IReleaseJobRepository
    {
        public ReleaseJobRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The spool name is looked up from the target queue; when no queue row matches, the value
        /// already on the job is kept, so callers may preset a fallback.
        /// </summary>
        public void Create(ReleaseJob toCreate)
        {
            // The job prints to the release queue's printer (its spool name on the queue row).
            toCreate.ReleaseToPrintSpoolName = DbContext.Queues.Where(q => q.QueueId == toCreate.ReleasedToQueueId).Select(q => q.PrintSpoolName).FirstOrDefault() ?? toCreate.ReleaseToPrintSpoolName;
            DbContext.ReleaseJobs.Add(toCreate);
            DbContext.SaveChanges();
        }

        /// <summary>
        /// A missing id is a silent no-op, not an error.
        /// </summary>
        public void Delete(int releaseJobId)
        {
            var toRemove = DbContext.ReleaseJobs.Find(releaseJobId);
            if (toRemove == null) return;
            DbContext.ReleaseJobs.Remove(toRemove);
            DbContext.SaveChanges();
        }

        /// <summary>
        /// A spoolJobId of 0 means "leave the spooler id as it is", so a status-only change keeps
        /// any id recorded earlier.
        /// </summary>
        public void UpdateStatus(int releaseJobId, FenvoVoJobStatus newStatus, int spoolJobId = 0)
        {
            var job = DbContext.ReleaseJobs.Find(releaseJobId);
            if (job == null) return;
            job.ReleaseStatus = newStatus;
            if (spoolJobId != 0)
                job.SpoolerJobId = spoolJobId;
            DbContext.SaveChanges();
        }

        /// <summary>
        /// Moves every job of the server that is in currentStatus to newStatus in one save, for
        /// example all Printing jobs back to Pending. With no matches it still calls SaveChanges,
        /// which then writes nothing.
        /// </summary>
        public void UpdateStatus(string serverName, FenvoVoJobStatus currentStatus, FenvoVoJobStatus newStatus)
        {
            foreach (var job in ForServer(serverName).Where(j => j.ReleaseStatus == currentStatus))
                job.ReleaseStatus = newStatus;
            DbContext.SaveChanges();
        }

        /// <summary>
        /// These are inner joins, so a job whose queue or queue server row is missing never appears
        /// for any server. The host comparison follows the database's collation.
        /// </summary>
        private IQueryable<ReleaseJob> ForServer(string serverName)
        {
            return from j in DbContext.ReleaseJobs
                   join q in DbContext.Queues on j.ReleasedToQueueId equals q.QueueId
                   join s in DbContext.QueueServers on q.QueueServerId equals s.ApiServerId
                   where s.Host == serverName
                   select j;
        }

        public List<ReleaseJob> ListForUser(int userId)
        {
            return DbContext.ReleaseJobs.Where(j => j.ReleasedByUserId == userId).ToList();
        }

        public List<ReleaseJob> ListForServer(string serverName)
        {
            return ForServer(serverName).ToList();
        }

        /// <summary>
        /// Ordered by ascending ReleaseJobId, so the service receives pending jobs in the order
        /// their rows were keyed.
        /// </summary>
        public List<ReleaseJob> ListPendingForServer(string serverName)
        {
            return ForServer(serverName).Where(j => j.ReleaseStatus == FenvoVoJobStatus.Pending).OrderBy(j => j.ReleaseJobId).ToList();
        }

        /// <summary>
        /// A zero id or a null status means "any". totalCount is taken before paging, so it is the
        /// full match count. For example, PageIndex 2 and PageSize 25 skip 50 rows and take 25. A
        /// null pageInfo or a PageSize of 0 returns every match, newest ReleaseDate first.
        /// </summary>
        public List<ReleaseJobListItem> ListItemsForSearch(ReleaseJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            IQueryable<ReleaseJob> query = DbContext.ReleaseJobs;
            if (criteria.ReleasedByUserId != 0)
                query = query.Where(j => j.ReleasedByUserId == criteria.ReleasedByUserId);
            if (criteria.ReleasedToQueueId != 0)
                query = query.Where(j => j.ReleasedToQueueId == criteria.ReleasedToQueueId);
            if (criteria.JobStatus.HasValue)
                query = query.Where(j => j.ReleaseStatus == criteria.JobStatus.Value);
            totalCount = query.Count();
            query = query.OrderByDescending(j => j.ReleaseDate);
            if (pageInfo != null && pageInfo.PageSize > 0)
                query = query.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
            // Materialised first, then projected in memory.
            return query.ToList().Select(j => new ReleaseJobListItem
            {
                JobIdentifier = j.JobIdentifier,
                ReleaseJobId = j.ReleaseJobId,
                DocumentName = j.DocumentName,
                ReleasedByUserId = j.ReleasedByUserId,
                ReleasedToQueueId = j.ReleasedToQueueId,
                ReleaseStatus = j.ReleaseStatus,
                ReleasedToPrintSpoolName = j.ReleaseToPrintSpoolName,
                ReleaseDate = j.ReleaseDate,
                TotalPages = j.TotalPages
            }).ToList();
        }

        public bool ExistForQueue(int queueId)
        {
            // Counts a queue as used whether jobs were released to it or only submitted to it.
            return DbContext.ReleaseJobs.Any(j => j.ReleasedToQueueId == queueId || j.SubmittedToQueueId == queueId);
        }

        public bool ExistForSecureJob(int secureJobId)
        {
            return DbContext.ReleaseJobs.Any(j => j.SecureJobId == secureJobId);
        }
    }
}
