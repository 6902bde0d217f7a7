/*
 * Stores and queries held document jobs that wait for a release code or a signed-in user before
 * they are released to a queue. Lookups, updates, release counting and most deletes go through the
 * inherited dbSet and SaveChanges of the unit of work passed to the constructor. Each writing
 * method saves before it returns, but only when it finds something to change. The queue cleanup
 * and listing methods instead open their own BrirotoContext and dispose it before returning. A job
 * counts as releasable when it is ReadyToRelease, not yet expired and has fewer releases than
 * MaxReleaseCount, a rule repeated in ListReleasableForUser and ListForSearch.
 */
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
  internal class SecureJobRepository : BaseRepository<SecureJob>, ISecureJobRepository
  {
    public SecureJobRepository(BrareTraUnitOfWork unitOfWork)
      : base(unitOfWork)
    {
    }

    public void Create(SecureJob toCreate)
    {
      // Saves at once, so the job is stored before Create returns.
      AddEntity(toCreate, CreateUpdateMode.All);
      SaveChanges();
    }
    
    public void ClearSubmissionState(System.Guid jobIdentifier, PASecureSubmissionState toClear)
    {
      // A Guid that matches no job leaves everything unchanged and saves nothing.
      SecureJob originalToUpdate = Get(jobIdentifier);
      if (originalToUpdate != null)
      {
        // The state moves to ReadyToRelease only when it still equals the expected value, so a
        // job already moved to another state is left alone.
        if (originalToUpdate.SubmissionStatus == toClear)
        {
          originalToUpdate.SubmissionStatus = PASecureSubmissionState.ReadyToRelease;
          SaveChanges();
        }
      }
    }

    public void Update(SecureJob toUpdate)
    {
      // Looks the stored job up by its int SecureJobId, not its Guid, and changes only the fields
      // copied below, so queue, status and release count keep their stored values. If no job has
      // that id, the call does nothing.
      SecureJob originalToUpdate = Get(toUpdate.SecureJobId);
      if (originalToUpdate != null)
      {
        originalToUpdate.DocumentName = toUpdate.DocumentName;
        originalToUpdate.ReleaseCode = toUpdate.ReleaseCode;
        //MUST NOT UPDATE THIS SO WE DON"T INCREASE IT
        originalToUpdate.DateExpires = toUpdate.DateExpires;
        originalToUpdate.MaxReleaseCount = toUpdate.MaxReleaseCount;
        originalToUpdate.LastReleaseDate = toUpdate.LastReleaseDate;

        SaveChanges();
      }
    }

    public void UpdateReleaseOptions(SecureJob toUpdate)
    {
      // Unlike Update, this copies the queue id too, so it can move a job to another queue;
      // the document name is left unchanged.
      SecureJob originalToUpdate = Get(toUpdate.SecureJobId);
      if (originalToUpdate != null)
      {
        originalToUpdate.SubmittedToQueueId = toUpdate.SubmittedToQueueId;
        originalToUpdate.ReleaseCode = toUpdate.ReleaseCode;
        originalToUpdate.DateExpires = toUpdate.DateExpires;
        originalToUpdate.MaxReleaseCount = toUpdate.MaxReleaseCount;

        SaveChanges();
      }
    }

    public void UpdateAnonymousJobsToUser(int userId, string submittedFrom, System.DateTime newExpiryDate)
    {
      // A SubmittedByUserId of 0 marks an anonymous job. Every anonymous job with the same
      // SubmittedFrom value is given to userId and gets the new expiry; for example, three
      // anonymous jobs from one token all move to user 12. SaveChanges still runs when nothing
      // matched.
      var result = from sj in dbSet
        where sj.SubmittedByUserId == 0 &&
              sj.SubmittedFrom == submittedFrom
        select sj;

      foreach (SecureJob job in result)
      {
        job.SubmittedByUserId = userId;
        job.DateExpires = newExpiryDate;
      }
      SaveChanges();
    }

    /// <summary>
    /// Because rows are read before filtering, this overload reads every job on each call, unlike
    /// the int overload below, which filters inside the query.
    /// </summary>
    public SecureJob Get(System.Guid jobIdentifier)
    {
      // compared as read: the SQLite provider stores a Guid as a blob and binds it as text in a query
      return IncludeReferences(dbSet).AsEnumerable().FirstOrDefault(sj => sj.JobIdentifier == jobIdentifier);

    }

    public SecureJob Get(int jobId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SecureJobId == jobId
        select sj;

      return result.FirstOrDefault();

    }

    /// <summary>
    /// Returns the first job with this code whatever its status, expiry or release count, so the
    /// caller has to judge whether it can really be released.
    /// </summary>
    public SecureJob GetReleasable(string releaseCode)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.ReleaseCode == releaseCode              
        select sj;

      return result.FirstOrDefault();
    }

    /// <summary>
    /// Matching the owner as well as the id makes another user's job id return null. Status and
    /// expiry are not checked here.
    /// </summary>
    public SecureJob GetReleaseable(int userId, int jobId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SecureJobId == jobId && sj.SubmittedByUserId == userId
        select sj;

      return result.FirstOrDefault();
    }

    public SecureJob GetWaitingForAuthentication(string anonToken)
    {
      // An anonymous job waiting for its user to authenticate carries the anonymous client's
      // token as where it was submitted from.
      var result = from sj in IncludeReferences(dbSet)
        where sj.SubmittedByUserId == 0 && sj.SubmissionStatus == PASecureSubmissionState.WaitingForAuthentication && sj.SubmittedFrom == anonToken
        select sj;

      return result.FirstOrDefault();
    }

    public System.Collections.Generic.List<SecureJob> ListReleasableForUser(int userId, PagingInfo pageInfo, out int totalCount)
    {
      // Ready, not expired and with releases left, oldest first.
      System.DateTime now = System.DateTime.Now;
      // Example: with MaxReleaseCount 2, a job is listed at ReleaseCount 0 and 1 and drops out
      // once IncrementReleaseCount brings it to 2.
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SubmittedByUserId == userId && sj.SubmissionStatus == PASecureSubmissionState.ReadyToRelease
                         && sj.DateExpires > now && sj.ReleaseCount < sj.MaxReleaseCount
                   orderby sj.DateSubmitted
        select sj;

      return GetPaginatedResult(result, pageInfo, out totalCount);
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListAllCleanupForQueue(int queueId)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        // Every job on the queue is marked Completed, whatever its status or expiry, unlike
        // ListCleanupForQueue, which selects by expiry.
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SubmittedToQueueId == queueId
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            SubmittedToQueueId = sj.SubmittedToQueueId,
            SubmittedByUserId = sj.SubmittedByUserId,
            CleanupType = SecureCleanupType.Completed
          };


        return result.ToList();
      }
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListCleanupForQueue(int queueId, System.DateTime cleanupOlderThan)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        // The cut-off is inclusive: a job expiring exactly at cleanupOlderThan is included and
        // marked Expired.
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SubmittedToQueueId == queueId && sj.DateExpires <= cleanupOlderThan
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            SubmittedToQueueId = sj.SubmittedToQueueId,
            SubmittedByUserId = sj.SubmittedByUserId,
            CleanupType = SecureCleanupType.Expired
          };

        return result.ToList();
      }
    }

    /// <summary>
    /// These entities come from a context disposed before return.
    /// </summary>
    public System.Collections.Generic.List<SecureJob> ListForQueue(int queueId)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SubmittedToQueueId == queueId
          select sj;

        return result.ToList();
      }
    }

    public System.Collections.Generic.List<SecureJobListItem> ListForSearch(SecureJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
    {
      // A user or queue id of 0 takes all; newest first unless sorted ascending.
      System.DateTime now = System.DateTime.Now;
      // ToListItems joins each job to its submitter first, so the filters and the sort below run
      // on list items.
      var result = from sj in ToListItems(dbSet)
                   select sj;
                        
      result = result.Where(
        j =>
          (criteria.SubmittedToQueueId == 0 || j.SubmittedToQueueId == criteria.SubmittedToQueueId)
                    
          && (criteria.SubmittedByUserId == 0 || j.SubmittedByUserId == criteria.SubmittedByUserId)

          && (!criteria.ReleasableOnly || (j.SubmissionStatus == PASecureSubmissionState.ReadyToRelease && j.DateExpires > now && j.ReleaseCount < j.MaxReleaseCount))

          && (!criteria.UseDateRange || (j.DateSubmitted >= criteria.FromUtcDate && j.DateSubmitted <= criteria.ToUtcDate))
      );
      // Only the exact string "ASC" sorts oldest first. "asc", any other value or a null pageInfo
      // gives newest first.
      result = pageInfo != null && pageInfo.SortDirection == "ASC" ? result.OrderBy(sj => sj.DateSubmitted) : result.OrderByDescending(sj => sj.DateSubmitted);

      var page = GetPaginatedResult(result, pageInfo, out totalCount);
      // CanRelease uses the same now as the filter. For example, ReadyToRelease with ReleaseCount
      // 1, MaxReleaseCount 2 and an expiry tomorrow gives true, while ReleaseCount 2 gives false.
      foreach (var item in page)
        item.CanRelease = item.SubmissionStatus == PASecureSubmissionState.ReadyToRelease && item.ReleaseCount < item.MaxReleaseCount && item.DateExpires > now;
      return page;
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListOrphansForQueue(int queueId)
    {
      // orphans are jobs that are no longer on any queue
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        // Reads the SecureQueueOrphanedJob set rather than SecureJob and marks each row as Orphan.
        var result = from sj in IncludeReferences(context.SecureQueueOrphanedJob)
          where sj.SubmittedToQueueId == queueId
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            SubmittedToQueueId = sj.SubmittedToQueueId,
            SubmittedByUserId = sj.SubmittedByUserId,
            CleanupType = SecureCleanupType.Orphan
          };

        return result.ToList();
      }
    }
    
    public void DeleteOrphanJob(int orphanJobId)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        var orpanedJob = from j in IncludeReferences(context.SecureQueueOrphanedJob)
          where j.SecureJobId == orphanJobId
          select j;

        // First throws InvalidOperationException when no orphan has this id, and then nothing is
        // removed or saved.
        context.SecureJobs.Remove(orpanedJob.First());
        context.SaveChanges();
      }
    }

    public void Delete(int secureJobId)
    {
      DeleteEntity(secureJobId);
      SaveChanges();
    }

    public void DeleteForQueue(int queueId)
    {
      // Each matched job is passed to DeleteEntity, and all of them are written by the single
      // SaveChanges after the loop.
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SubmittedToQueueId == queueId
                   select sj;

      foreach (SecureJob job in result)
      {
        DeleteEntity(job.SecureJobId);
      }

      SaveChanges();
     
    }

    public bool ExistForQueue(int queueId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SubmittedToQueueId == queueId
        select sj.SecureJobId;

      // Any single job on the queue makes the result true.
      if (result.Count() == 0)
      {
        return false;
      }

      return true;
    }

    public bool ExistForReleaseCode(string releaseCode, int excludeJobId)
    {
      IQueryable<SecureJob> result;

      // Example: if job 7 holds code "1234", ExistForReleaseCode("1234", 7) is false while
      // ExistForReleaseCode("1234", 0) is true. Ids of 0 or below take the plain check.
      if (excludeJobId > 0)
      {
        // when updating a job release code must not conflic
        result = from sj in dbSet
            where sj.ReleaseCode == releaseCode && sj.SecureJobId != excludeJobId
            select sj;
      }
      else
      {
        // when adding a job, just check to see if exists
        result = from sj in dbSet
            where sj.ReleaseCode == releaseCode
            select sj;
      }

      if (result.Count() > 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns true whether or not a job with this id exists. Only a found job is incremented and
    /// saved.
    /// </summary>
    public bool IncrementReleaseCount(int secureJobId)
    {
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SecureJobId == secureJobId
                   select sj;

      if (result.Count() > 0)
      {
        SecureJob job = result.First();
        job.ReleaseCount++;
        SaveChanges();
      }

      return true;
    }

    
    /// <summary>
    /// Same shape as IncrementReleaseCount but subtracts one. It also returns true whether or not
    /// the job was found.
    /// </summary>
    public bool DecrementReleaseCount(int secureJobId)
    {
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SecureJobId == secureJobId
                   select sj;

      if (result.Count() > 0)
      {
        SecureJob job = result.First();
        job.ReleaseCount--;
        SaveChanges();
      }

      return true;
    }

    public int CountWaitingReleaseForServer(int apiServerId)
    {
      System.DateTime now = System.DateTime.Now;
      // Counts only jobs on queues that belong to this API server, whose expiry is still in
      // the future and that are ready to be released.
      var result = from job in IncludeReferences(dbSet)
                   join queue in
                     from queue in DbContext.Queues
                  where queue.QueueServerId == apiServerId
                  select queue
                     on job.SubmittedToQueueId equals queue.QueueId
                     where
                     job.DateExpires > now &&
                     job.SubmissionStatus == PASecureSubmissionState.ReadyToRelease
                  select job.SecureJobId;

      // The inner join drops jobs whose queue id matches no queue of this server. Unlike
      // ListReleasableForUser, the release count is not compared here.
      return result.Count();
    }

    /// <summary>
    /// A held job here has no navigations to load: its user and queue are read by id.
    /// </summary>
    private IQueryable<SecureJob> IncludeReferences(IQueryable<SecureJob> query)
    {
      return query;
    }

    /// <summary>
    /// Left join: a job whose SubmittedByUserId matches no user, for example the anonymous id 0
    /// when no user has that id, is still listed, and its SubmittedBy comes back null.
    /// </summary>
    private IQueryable<SecureJobListItem> ToListItems(IQueryable<SecureJob> query)
    {
      return from sj in query
             join u in DbContext.Users on sj.SubmittedByUserId equals u.UserId into submitters
             from u in submitters.DefaultIfEmpty()
             select new SecureJobListItem
                    {
                      SecureJobId = sj.SecureJobId,
                      SubmittedBy = u.NetworkName,
                      SubmittedByUserId = sj.SubmittedByUserId,
                      SubmittedToQueueId = sj.SubmittedToQueueId,
                      DocumentName = sj.DocumentName,
                      TotalPageCount = sj.TotalPageCount,
                      ReleaseCount = sj.ReleaseCount,
                      MaxReleaseCount = sj.MaxReleaseCount,
                      DataType = sj.DataType,
                      SubmissionStatus = sj.SubmissionStatus,
                      DateSubmitted = sj.DateSubmitted,
                      DateExpires = sj.DateExpires
                    };
    }
  }
}
