using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
  internal class SecureJobRepository : BaseRepository<SecureJob>, ISecureJobRepository
  {
    public void Create(SecureJob toCreate)
    {
      AddEntity(toCreate, CreateUpdateMode.All);
      SaveChanges();
    }
    
    public void ClearSubmissionState(System.Guid jobIdentifier, PASecureSubmissionState toClear)
    {
      SecureJob originalToUpdate = Get(jobIdentifier);
      if (originalToUpdate != null)
      {
        // The state moves to Processed only when it still equals the expected value, so a job
        // already moved to another state is left alone.
        if (originalToUpdate.SubmissionState == toClear)
        {
          // The Processed state and its UTC timestamp are written together so the last-update time
          // always matches the state change.
          originalToUpdate.SubmissionState = PASecureSubmissionState.Processed;
          originalToUpdate.SubmissionStateLastUpdate = System.DateTime.UtcNow;
          SaveChanges();
        }
      }
    }

    public void Update(SecureJob toUpdate)
    {
      // Only the listed fields are copied onto the loaded entity; anything else on toUpdate, such
      // as the queue, user or submission state, is ignored here.
      SecureJob originalToUpdate = Get(toUpdate.SecureJobId);
      if (originalToUpdate != null)
      {
        originalToUpdate.ComputerName = toUpdate.ComputerName;
        originalToUpdate.FriendlyName = toUpdate.FriendlyName;
        //MUST NOT UPDATE THIS SO WE DON"T SWITCH ON APIKEYS ON WHO CAN RELEASE
        originalToUpdate.HoldForRelease = toUpdate.HoldForRelease;
        originalToUpdate.ReleaseCode = toUpdate.ReleaseCode;
        //MUST NOT UPDATE THIS SO WE DON"T INCREASE IT
        originalToUpdate.PurgeAfterTime = toUpdate.PurgeAfterTime;
        originalToUpdate.AlternateAllowRelease = toUpdate.AlternateAllowRelease;
        originalToUpdate.AlternateAllowRecall = toUpdate.AlternateAllowRecall;
        originalToUpdate.AlternateAllowRetain = toUpdate.AlternateAllowRetain;
        originalToUpdate.LastReleased = toUpdate.LastReleased;
        originalToUpdate.RecallRetrieveCount = toUpdate.RecallRetrieveCount;
        originalToUpdate.HightlightColour = toUpdate.HightlightColour;

        SaveChanges();
      }
    }

    public void UpdateReleaseOptions(SecureJob toUpdate)
    {
      // Unlike Update, this copies the queue id too, so it can move a job to another queue;
      // computer and friendly names are left unchanged.
      SecureJob originalToUpdate = Get(toUpdate.SecureJobId);
      if (originalToUpdate != null)
      {
        originalToUpdate.SecureQueueId = toUpdate.SecureQueueId;
        originalToUpdate.HoldForRelease = toUpdate.HoldForRelease;
        originalToUpdate.ReleaseCode = toUpdate.ReleaseCode;
        originalToUpdate.PurgeAfterTime = toUpdate.PurgeAfterTime;
        originalToUpdate.AlternateAllowRelease = toUpdate.AlternateAllowRelease;
        originalToUpdate.AlternateAllowRecall = toUpdate.AlternateAllowRecall;
        originalToUpdate.AlternateAllowRetain = toUpdate.AlternateAllowRetain;

        SaveChanges();
      }
    }

    public void UpdateAnonymousJobsToUser(int userId, string submittedFrom, System.DateTime newExpiryDate)
    {
      // Only jobs with no user account that came from exactly this machine are handed over; jobs
      // already owned by a user are never reassigned.
      var result = from sj in dbSet
        where sj.UserAccount == null &&
              sj.SubmittedFrom == submittedFrom
        select sj;

      foreach (SecureJob job in result)
      {
        job.UserAccount_UserId = userId;
        job.PurgeAfterTime = newExpiryDate;
      }
      // One save covers every reassigned job, so they are all committed together; with no matching
      // jobs the save has nothing to write.
      SaveChanges();
    }

    public SecureJob Get(System.Guid jobIdentifier)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.JobIdentifier == jobIdentifier
        select sj;

      return result.FirstOrDefault();

    }

    public SecureJob Get(int jobId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SecureJobId == jobId
        select sj;

      return result.FirstOrDefault();

    }

    /// <summary>
    /// Returns the first job with this release code; it relies on ExistForReleaseCode being used to
    /// keep codes distinct, otherwise which job is returned is not defined.
    /// </summary>
    public SecureJob GetReleasable(string releaseCode)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.ReleaseCode == releaseCode              
        select sj;

      return result.FirstOrDefault();
    }

    public SecureJob GetReleaseable(int userId, int jobId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SecureJobId == jobId && sj.UserAccount_UserId == userId
        select sj;

      return result.FirstOrDefault();
    }

    public SecureJob GetWaitingForAuthentication(string anonToken)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.AnonymousToken == anonToken
        select sj;

      return result.FirstOrDefault();
    }

    public System.Collections.Generic.List<SecureJob> ListReleasableForUser(int userId, PagingInfo pageInfo, out int totalCount)
    {
      var result = from sj in IncludeReferences(dbSet)
                   where sj.UserAccount_UserId == userId
        select sj;

      return GetPaginatedResult(result, pageInfo, out totalCount);
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListAllCleanupForQueue(int queueId)
    {
      // Uses a separate context disposed at the end, so the returned cleanup items are plain
      // projections not tracked by the repository's own context.
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SecureQueueId == queueId
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            FileLocation = sj.FileLocation,
            FenvoVo = sj.FenvoVo,
            ReleaseCode = sj.ReleaseCode,
            ReleaseCount = sj.ReleaseCount,
            HoldForRelease = sj.HoldForRelease,
            PurgeAfterTime = sj.PurgeAfterTime,
            SecureJobData =  sj.SecureJobData
          };


        return result.ToList();
      }
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListCleanupForQueue(int queueId, System.DateTime cleanupOlderThan)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SecureQueueId == queueId && sj.PurgeAfterTime <= cleanupOlderThan
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            FileLocation = sj.FileLocation,
            FenvoVo = sj.FenvoVo,
            ReleaseCode = sj.ReleaseCode,
            ReleaseCount = sj.ReleaseCount,
            HoldForRelease = sj.HoldForRelease,
            PurgeAfterTime = sj.PurgeAfterTime,
            SecureJobData = sj.SecureJobData 
          };

        return result.ToList();
      }
    }

    /// <summary>
    /// These entities come from a context disposed before return; only the included user and queue
    /// references are loaded, and other lazy navigations cannot be reached afterwards.
    /// </summary>
    public System.Collections.Generic.List<SecureJob> ListForQueue(int queueId)
    {
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        var result = from sj in IncludeReferences(context.SecureJob)
          where sj.SecureQueueId == queueId
          select sj;

        return result.ToList();
      }
    }

    public System.Collections.Generic.List<SecureJobListItem> ListForSearch(SecureJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
    {
      var result = from sj in ToListItems(dbSet)
                   select sj;
                        
      result = result.Where(
        j =>
          (criteria.SecureQueueId == 0 || j.SecureQueue.SecureQueueId == criteria.SecureQueueId)
                    
          && (criteria.SubmittedFrom == null || j.SubmittedFrom == criteria.SubmittedFrom)

          && (criteria.SubmittedTo == null || j.SubmittedTo == criteria.SubmittedTo)

          && (criteria.UserId == 0 || j.UserId == criteria.UserId)

          && (criteria.DocumentName == null || j.DocumentFile == criteria.DocumentName)
          
          && (criteria.DateSubmittedFrom == null || j.SubmittedDateTime >= criteria.DateSubmittedFrom.Value)

          && (criteria.DateSubmittedTo == null || j.SubmittedDateTime <= criteria.DateSubmittedTo.Value)

          && (criteria.DateReleasedFrom == null || (j.LastReleased != null && j.LastReleased >= criteria.DateReleasedFrom.Value))

          && (criteria.DateReleasedTo == null || (j.LastReleased != null && j.LastReleased <= criteria.DateReleasedTo.Value))

          && (criteria.DateLastReleaseAttemptFrom == null || (j.LastReleaseAttempt != null && j.LastReleaseAttempt >= criteria.DateLastReleaseAttemptFrom.Value))

          && (criteria.DateLastReleaseAttemptTo == null || (j.LastReleaseAttempt != null && j.LastReleaseAttempt <= criteria.DateLastReleaseAttemptTo.Value))
      );

      return GetPaginatedResult(result, pageInfo, out totalCount);
    }

    public System.Collections.Generic.List<SecureCleanupJob> ListOrphansForQueue(int queueId)
    {
      // orphans are jobs that are no longer on any queue
      using (var context = new BrirotoContext(DataLayerStatics.ApplicationSecurityContext))
      {
        // Orphans are read from their own SecureQueueOrphanedJob set, not from SecureJob, yet are
        // projected into the same SecureCleanupJob shape.
        var result = from sj in IncludeReferences(context.SecureQueueOrphanedJob)
          where sj.SecureQueueId == queueId
          select new SecureCleanupJob
          {
            SecureJobId = sj.SecureJobId,
            JobIdentifier = sj.JobIdentifier,
            FileLocation = sj.FileLocation,
            FenvoVo = sj.FenvoVo,
            ReleaseCode = sj.ReleaseCode,
            ReleaseCount = sj.ReleaseCount,
            HoldForRelease = sj.HoldForRelease,
            PurgeAfterTime = sj.PurgeAfterTime,
            SecureJobData = sj.SecureJobData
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

        // First throws when no orphan has this id, so callers must pass an id returned by
        // ListOrphansForQueue.
        context.SecureQueueOrphanedJob.Remove(orpanedJob.First());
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
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SecureQueueId == queueId
                   select sj;

      // Every matching job is marked for delete first and saved once at the end, so nothing is
      // removed unless the final save runs.
      foreach (SecureJob job in result)
      {
        DeleteEntity(job.SecureJobId);
      }

      SaveChanges();
     
    }

    public bool ExistForQueue(int queueId)
    {
      var result = from sj in IncludeReferences(dbSet)
        where sj.SecureQueueId == queueId
        select sj.SecureJobId;

      if (result.Count() == 0)
      {
        return false;
      }

      return true;
    }

    public bool ExistForReleaseCode(string releaseCode, int excludeJobId)
    {
      System.IQueryable<SecureJob> result;

      // A positive excludeJobId skips that job so an unchanged code on the job being updated does
      // not count as a clash; zero or less checks every job.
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

    public bool IncrementReleaseCount(int secureJobId)
    {
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SecureJobId == secureJobId
                   select sj;

      if (result.Count() > 0)
      {
        // When no job has this id nothing changes, yet true is still returned, so the result does
        // not tell whether a job was found.
        SecureJob job = result.First();
        job.ReleaseCount++;
        SaveChanges();
      }

      return true;
    }

    
    public bool DecrementReleaseCount(int secureJobId)
    {
      var result = from sj in IncludeReferences(dbSet)
                   where sj.SecureJobId == secureJobId
                   select sj;

      if (result.Count() > 0)
      {
        SecureJob job = result.First();
        // The count is lowered with no check, so repeated calls can take it below zero.
        job.ReleaseCount--;
        SaveChanges();
      }

      return true;
    }

    public int CountWaitingReleaseForServer(int apiServerId)
    {
      // Now is read once so every row is compared against the same instant.
      System.DateTime now = System.DateTime.UtcNow;
      // Counts only jobs on queues that belong to this API server, whose purge time is still in
      // the future and that are still being verified.
      var result = from job in IncludeReferences(dbSet)
                   join queue in
                     from queue in IncludeReferences(DataLayerStatics.ApplicationSecurityContext.SecureQueue)
                  where queue.APIServerId == apiServerId
                  select queue
                     on job.SecureQueueId equals queue.SecureQueueId
                     where
                     job.PurgeAfterTime > now &&
                     job.SubmissionState == PASecureSubmissionState.Verifying
                  select job.SecureJobId;

      return result.Count();
    }

    /// <summary>
    /// Loads the user, queue and queue type along with each job so callers can read them without
    /// further queries.
    /// </summary>
    private IQueryable<SecureJob> IncludeReferences(IQueryable<SecureJob> query)
    {
      return query.Include("UserAccount")
              .Include("SecureQueue")
              .Include("SecureQueue.SecureQueueType");
    }

    private IQueryable<SecureJobListItem> ToListItems(IQueryable<SecureJob> query)
    {
      return from sj in query
             select new SecureJobListItem
                    {
                      SecureJobId = sj.SecureJobId,
                      ComputerName = sj.ComputerName,
                      JobIdentifier = sj.JobIdentifier,
                      FriendlyName = sj.FriendlyName,
                      SecureQueueId = sj.SecureQueueId,
                      SecureQueueName = sj.SecureQueue.QueueName,
                      HoldForRelease = sj.HoldForRelease,
                      ReleaseCode = sj.ReleaseCode,
                      AnonymousToken = sj.AnonymousToken,
                      SubmittedFrom = sj.SubmittedFrom,
                      SubmittedTo = sj.SubmittedTo,
                      DocumentFile = sj.DocumentFile,
                      FileLocation = sj.FileLocation,
                      DocumentSizeBytes = sj.DocumentSizeBytes,
                      PagesSubmitted = sj.PagesSubmitted,
                      ReleaseCount = sj.ReleaseCount,
                      MinimumReleaseQuantity = sj.MinimumReleaseQuantity,
                      AlternateAllowRetain = sj.AlternateAllowRetain,
                      AlternateAllowRecall = sj.AlternateAllowRecall,
                      AlternateAllowRelease = sj.AlternateAllowRelease,
                      UserId = (sj.UserAccount == null? 0 : sj.UserAccount.UserId),
                      UserName = (sj.UserAccount == null ? "Anonymous" : sj.UserAccount.UserName),
                      SubmittedDateTime = sj.SubmittedDateTime,
                      LastReleaseAttempt = sj.LastReleaseAttempt,
                      LastReleased = sj.LastReleased,
                      RecallRetrieveCount = sj.RecallRetrieveCount,
                      HightlightColour = sj.HightlightColour,
                      FenvoVo = sj.FenvoVo
                    };
    }
  }
}
