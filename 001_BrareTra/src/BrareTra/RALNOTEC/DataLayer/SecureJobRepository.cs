/*
 * Reads and writes secure print jobs and their cleanup records through the Entity Framework
 * context inherited from BaseRepository. Every read goes through ApplyJoin, which copies each job
 * into a new SecureJob and derives CalculatedStatus along the way. Release checks combine
 * ownership, public access, user and group lists and virtual groups. The cleanup queries set
 * secure jobs against ReleaseJob rows matched on the pair ApiServerId and ApiJobId, and they
 * produce SecureCleanupJob records that DeleteOrphanJob and Delete act on. Writes either go
 * through the base Insert and Update or change tracked entities and call SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Uses _context and _set from BaseRepository. Most writes save at once, so callers get no unit
    /// of work spanning several calls.
    /// </summary>
    internal class SecureJobRepository : BaseRepository<SecureJob>, ISecureJobRepository
    {
        public void Create(SecureJob toCreate)
        {
            // A null job is ignored silently rather than rejected, so callers get no signal that
            // nothing was inserted.
            if (toCreate == null)
                return;

            this.Insert(toCreate);
        }

        public void ClearSubmissionState(Guid jobIdentifier, PASecureSubmissionState toClear)
        {
            // SingleOrDefault throws if more than one job carries the same submit token, so the
            // token is expected to be unique.
            var job = _context.SecureJobs.SingleOrDefault(sj => sj.SubmitTokenGuid == jobIdentifier);
            if (job != null)
            {
                //new release code required, but we remove the guid token for subsequent validation
                job.GenerateReleaseCode = true;
                job.SubmitTokenGuid = null;
                // The stored state overrides SubmissionStatus in CalculatedStatus, because
                // ApplyJoin uses WaitingSubmissionState whenever it is not null.
                job.WaitingSubmissionState = toClear;
                _context.SaveChanges();
            }
        }

        public void Update(SecureJob toUpdate)
        {
            if (toUpdate == null)
                return;

            // Delegates to the base Update overload that takes the entity and its key, keyed here
            // by SecureJobId.
            this.Update(toUpdate, toUpdate.SecureJobId);
        }

        public void UpdateReleaseOptions(SecureJob toUpdate)
        {
            if (toUpdate == null)
                return;

            // Get returns a job rebuilt by ApplyJoin, not the tracked entity, so the changes below
            // reach the database only through Update rather than through SaveChanges on tracked
            // state.
            var existing = this.Get(toUpdate.SecureJobId);
            if (existing != null)
            {
                // Only these four release-option fields are copied from the argument; all other
                // fields keep their stored values.
                existing.WaitingForAuthentication = toUpdate.WaitingForAuthentication;
                existing.WaitAuthenticationUntil = toUpdate.WaitAuthenticationUntil;
                existing.RequireAuthentication = toUpdate.RequireAuthentication;
                existing.WaitingSubmissionState = toUpdate.WaitingSubmissionState;
                // Resolves to Update(SecureJob) above, which passes the job on to the base Update
                // with its SecureJobId.
                Update(existing);
            }
        }

        public void UpdateAnonymousJobsToUser(int userId, string submittedFrom, DateTime newExpiryDate)
        {
            // The session id column is a string, so the numeric user id is compared as text; for
            // example, userId 42 matches only the exact value "42".
            var userIdText = userId.ToString();
            // The ExpiryDate filter limits the update to jobs that would expire before the new
            // date, so the new expiry never shortens a job's life.
            var jobList = _context.SecureJobs.Where(sj => sj.AnonymousUserId == submittedFrom
                                                            && sj.AnonymousUserSessionId == userIdText
                                                            && sj.ExpiryDate < newExpiryDate).ToList();
            if (jobList != null)
            {
                foreach (var job in jobList)
                {
                    job.AnonymousTakeOwnershipToken = null;
                    // One day is added to the given date, and it is then converted to UTC.
                    // ToUniversalTime treats a DateTime of Unspecified kind as local time, so the
                    // caller's Kind changes the stored value.
                    job.ExpiryDate = newExpiryDate.AddDays(1).ToUniversalTime();
                    job.OwnerId = userId;
                    // Each changed column is marked modified explicitly, and the two anonymous
                    // identity columns are marked unmodified. This keeps the columns used to find
                    // these jobs out of the UPDATE statement.
                    _context.Entry(job).Property(j => j.ExpiryDate).IsModified = true;
                    _context.Entry(job).Property(j => j.AnonymousTakeOwnershipToken).IsModified = true;
                    _context.Entry(job).Property(j => j.OwnerId).IsModified = true;
                    _context.Entry(job).Property(j => j.AnonymousUserId).IsModified = false;
                    _context.Entry(job).Property(j => j.AnonymousUserSessionId).IsModified = false;
                }
                // One SaveChanges writes every job in the batch; if the list is empty, nothing is
                // written.
                _context.SaveChanges();
            }
        }

        public SecureJob Get(Guid jobIdentifier)
        {
            // Matches on the submit token, which ClearSubmissionState sets to null. After that
            // call, this lookup returns null for the old token.
            return this.ApplyJoin(_set).Where(sj => sj.SubmitTokenGuid == jobIdentifier).FirstOrDefault();
        }

        public SecureJob Get(int jobId)
        {
            return this.ApplyJoin(_set).Where(sj => sj.SecureJobId == jobId).FirstOrDefault();
        }

        public SecureJob GetReleasable(string releaseCode)
        {
            DateTime time = DateTime.UtcNow;
            // The expiry check is strict and uses UTC now, so a job whose ExpiryDate equals the
            // current instant is not releasable. If more than one job shares the code, the first
            // row in store order is returned.
            return this.ApplyJoin(_set).Where(sj => sj.ReleaseCode == releaseCode && sj.ExpiryDate > time).FirstOrDefault();
        }

        public SecureJob GetReleaseable(int userId, int jobId)
        {
            // If the user is not found, the permission checks run against the user named
            // AdminRepository.NewUserName. Single throws if that user is missing or not unique.
            // Ownership is still tested against the original userId.
            var user = _context.Users.SingleOrDefault(u => u.UserId == userId);

            if (user == null)//first login
                user = _context.Users.Single(u => u.Name == AdminRepository.NewUserName);

            // Collects the ids of the ordinary groups the user belongs to, for the comparison
            // against GivenGroupIds below.
            var inGroups = _context.Memberships
                                        .Where(m => m.UserId == userId)
                                        .Select(m => m.GroupId).ToList();

            // Yields the virtual group id of each membership row for this user whose virtual group
            // exists. The inner Join drops memberships without a matching VirtualGroup. The
            // GroupJoin keeps one row per membership, so it neither filters nor duplicates.
            var vGroups = _context.VirtualGroupMemberships.Join(_context.VirtualGroups, vgm => vgm.VirtualGroupId, vg => vg.VirtualGroupId, (vgm, vg) => new { vgm, vg })
                                                            .GroupJoin(_context.VirtualGroups.Join(_context.SecureJobsVirtualGroups, vg => vg.VirtualGroupId, sjvg => sjvg.VirtualGroupId, (vg, sjvg) =>
                                                            new { vg, sjvg }),
                                                                vgm => vgm.vg.VirtualGroupId,
                                                                sjvg => sjvg.vg.VirtualGroupId, (x, y) => new { x.vg, x.vgm, y })
                                                            .Where(vg => vg.vgm.UserId == userId)
                                                            .Select(vg => vg.vgm.VirtualGroupId).ToList();

            // revised for unicode issue. Need to parse permission lists as comma-delimited to find these
            var releasableJob = this.ApplyJoin(_set)
                 .Where(sj => sj.SecureJobId == jobId)
                 .ToList().FirstOrDefault(sj => sj.OwnerId == userId /*i am the owner*/
                                                || ((sj.GivePublicAccess) && sj.Server.PublicAccess) /*it's a public job and their Queue allows anonymous*/
                                                || (user.UserTypeEnum == UserType.PAAdmin) /*PA admins have rights to all jobs*/
                                                || ( ( sj.GivenUserIds != null &&  sj.GivenUserIds != "" ) && sj.GivenUserIds.Replace(" ","").Split(',').Contains(user.EmailAddress)) /*it's given to this user through the user list*/
                                                || ((sj.GivenGroupIds != null && sj.GivenGroupIds != "") && inGroups.Any() && inGroups.Any(g => sj.GivenGroupIds.Replace(" ", "").Split(',').Contains(g.ToString()))) /*it's given to this user via groups and they are in one*/
                                                || ( vGroups.Any() && vGroups.Any(g => sj.SecureJobsVirtualGroups.Select(sjvg => sjvg.VirtualGroupId).Contains(g) )));
            // For the virtual group rule, any overlap between the user's virtual groups and the
            // job's SecureJobsVirtualGroups grants access.
            return releasableJob;
        }

        public SecureJob GetWaitingForAuthentication(string anonToken)
        {
            DateTime time = DateTime.UtcNow;
            // Only jobs that are still waiting for authentication, within their deadline, holding
            // the given token and with OwnerId 0 are returned. A job already assigned to an owner
            // is excluded.
            return this.ApplyJoin(_set).Where(sj => sj.WaitingForAuthentication && sj.WaitAuthenticationUntil > time && sj.AnonymousTakeOwnershipToken == anonToken && sj.OwnerId == 0).FirstOrDefault();
        }

        public List<SecureJob> ListReleasableForUser(int userId, PagingInfo pageInfo, out int totalCount)
        {
            // The fallback to the NewUserName user mirrors GetReleaseable, and Single throws the
            // same way if that user is missing. The query below filters only by userId.
            var user = _context.Users.SingleOrDefault(u => u.UserId == userId);

            DateTime time = DateTime.UtcNow;

            if(user == null)//first login
                user = _context.Users.Single(u => u.Name == AdminRepository.NewUserName);
                
            // Keeps jobs that have not expired, are not waiting for authentication, have
            // SubmissionStatus 0 and belong to this user.
            var query = this.ApplyJoin(_set)
                            .Where(sj => sj.WaitingForAuthentication == false) // keep secure jobs submitted anonymously from showing in the main web view
                            .Where(sj => sj.ExpiryDate > time && sj.WaitingForAuthentication == false)
                            .Where(sj => (sj.SubmissionStatus == 0)
                                   && sj.OwnerId == userId
                            );;
            
            // The count is taken before paging, so it reports every matching job, not just the
            // ones on the returned page.
            totalCount = query.Count();

            // Newest submissions come first. SkipCount and PageSize from pageInfo choose the page.
            return query
                    .OrderByDescending(sj => sj.SubmittedTime)
                    .Skip(pageInfo.SkipCount)
                    .Take(pageInfo.PageSize)
                    .ToList();
        }

        public List<SecureCleanupJob> ListAllCleanupForQueue(int queueId)
        {
            // Limits the set to this queue's secure jobs, with every field run through ApplyJoin
            // before projection.
            var query = this.ApplyJoin(_context.SecureJobs).Where(sj => sj.ApiSseQueueId == queueId);

            // GiveGroupAccess is filled from GivePublicAccess, and SubmittedByUserName from
            // AnonymousUserId.
            var priJobs = query.Select(sj => new SecureCleanupJob()
            {
                SecureJobId = sj.SecureJobId,
                Microversion = sj.Microversion,
                SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                JobName = sj.JobName,
                OwnerId = sj.OwnerId,
                SubmittedByUserName = sj.AnonymousUserId,
                SubmittedTime = sj.SubmittedTime,
                ExpiryDate = sj.ExpiryDate,
                ReleasePagesCode = sj.ReleasePagesCode,
                ReleaseCode = sj.ReleaseCode,
                SubmissionStatus = sj.SubmissionStatus,
                SubmissionError = sj.SubmissionError,
                ReleaseCount = sj.ReleaseCount,
                UseReleaseCode = sj.UseReleaseCode,
                ApiSseQueueId = sj.ApiSseQueueId,
                ApiSseQueueName = sj.ApiSseQueueName,
                ApiServerId = sj.ApiServerId,
                ApiSessionId = sj.ApiSessionId,
                ApiJobId = sj.ApiJobId,
                JobDataFilename = sj.JobDataFilename,
                JobCreatorFilename = sj.JobCreatorFilename,
                SubmitTokenGuid = sj.SubmitTokenGuid,
                OfflineUntil = sj.OfflineUntil,
                ApiUser = sj.ApiUser,
                AnonymousTakeOwnershipToken = sj.AnonymousTakeOwnershipToken,
                GiveGroupAccess = sj.GivePublicAccess,
                GivenGroupIds = sj.GivenGroupIds,
                GiveUserAccess = sj.GiveUserAccess,
                GivenUserIds = sj.GivenUserIds,
                WaitingForAuthentication = sj.WaitingForAuthentication
            }); 

            // Keeps jobs that have no ReleaseJob with the same server and job id, plus jobs that
            // have at least one completed ReleaseJob. A job whose only ReleaseJob rows are not
            // completed is left out. Union removes duplicates, and the result is ordered by
            // SecureJobId.
            return priJobs.Where(sj => !_context.ReleaseJobs.Any(rj => rj.ApiServerId == sj.ApiServerId && rj.ApiJobId == sj.ApiJobId))
                .Union(priJobs.Where(sj => _context.ReleaseJobs.Any(rj => rj.ApiServerId == sj.ApiServerId && rj.ApiJobId == sj.ApiJobId && rj.Status == ReleaseJobStatus.Completed)))
                .OrderBy(sj => sj.SecureJobId)
                .ToList();
        }

        public List<SecureCleanupJob> ListCleanupForQueue(int queueId, DateTime cleanupOlderThan)
        {
            // Unlike ListAllCleanupForQueue, only jobs whose ExpiryDate is strictly before the
            // cutoff are considered.
            var query = this.ApplyJoin(_context.SecureJobs).Where(sj => sj.ApiSseQueueId == queueId
                                                      && sj.ExpiryDate < cleanupOlderThan);

            // Uses the same field mapping as ListAllCleanupForQueue, including GiveGroupAccess
            // taken from GivePublicAccess.
            var priJobs = query.Select(sj => new SecureCleanupJob()
            {
                SecureJobId = sj.SecureJobId,
                Microversion = sj.Microversion,
                SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                JobName = sj.JobName,
                OwnerId = sj.OwnerId,
                SubmittedByUserName = sj.AnonymousUserId,
                SubmittedTime = sj.SubmittedTime,
                ExpiryDate = sj.ExpiryDate,
                ReleasePagesCode = sj.ReleasePagesCode,
                ReleaseCode = sj.ReleaseCode,
                SubmissionStatus = sj.SubmissionStatus,
                SubmissionError = sj.SubmissionError,
                ReleaseCount = sj.ReleaseCount,
                UseReleaseCode = sj.UseReleaseCode,
                ApiSseQueueId = sj.ApiSseQueueId,
                ApiSseQueueName = sj.ApiSseQueueName,
                ApiServerId = sj.ApiServerId,
                ApiSessionId = sj.ApiSessionId,
                ApiJobId = sj.ApiJobId,
                JobDataFilename = sj.JobDataFilename,
                JobCreatorFilename = sj.JobCreatorFilename,
                SubmitTokenGuid = sj.SubmitTokenGuid,
                OfflineUntil = sj.OfflineUntil,
                ApiUser = sj.ApiUser,
                AnonymousTakeOwnershipToken = sj.AnonymousTakeOwnershipToken,
                GiveGroupAccess = sj.GivePublicAccess,
                GivenGroupIds = sj.GivenGroupIds,
                GiveUserAccess = sj.GiveUserAccess,
                GivenUserIds = sj.GivenUserIds,
                WaitingForAuthentication = sj.WaitingForAuthentication
            });

            // A job that has a ReleaseJob qualifies only if some completed ReleaseJob for it also
            // ended before the cutoff. For example, with a cutoff one hour ago, a completed
            // release that ended ten minutes ago keeps its job out of this list.
            return priJobs.Where(sj => !_context.ReleaseJobs.Any(rj => rj.ApiServerId == sj.ApiServerId && rj.ApiJobId == sj.ApiJobId))
                .Union(priJobs.Where(sj => _context.ReleaseJobs.Any(rj => rj.ApiServerId == sj.ApiServerId
                                                                            && rj.ApiJobId == sj.ApiJobId
                                                                            && rj.Status == ReleaseJobStatus.Completed
                                                                            && rj.EndTime < cleanupOlderThan)))
                .OrderBy(sj => sj.SecureJobId)
                .ToList();
        }

        public List<SecureJob> ListForQueue(int queueId)
        {
            // Returns every job on the queue regardless of expiry or status, ordered by
            // SecureJobId.
            var query = this.ApplyJoin(_set).Where(sj => sj.ApiSseQueueId == queueId);

            return query.OrderBy(sj => sj.SecureJobId).ToList();
        }

        public List<SecureJobListItem> ListForSearch(SecureJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {

            // Filters are stacked on one query, and each filter that is applied narrows the result
            // further.
            var query = this.ApplyJoin(_context.SecureJobs);

            #region Filters

            // DateTime.MinValue and DateTime.MaxValue act as "no bound", so a range end left at
            // its default adds no filter.
            if (criteria.SubmittedRangeStart != DateTime.MinValue)
                query = query.Where(x => x.SubmittedTime >= criteria.SubmittedRangeStart);

            if (criteria.SubmittedRangeEnd != DateTime.MaxValue)
                query = query.Where(x => x.SubmittedTime <= criteria.SubmittedRangeEnd);

            // The From range is applied to ExpiryDate, not to SubmittedTime.
            if (criteria.FromRangeStart != DateTime.MinValue)
                query = query.Where(x => x.ExpiryDate >= criteria.FromRangeStart);

            if (criteria.FromRangeEnd != DateTime.MaxValue)
                query = query.Where(x => x.ExpiryDate <= criteria.FromRangeEnd);

            // An id of zero or less leaves that field unfiltered; the same applies to QueueId,
            // ServerId and SecureJobId below.
            if (criteria.UserId > 0)
                query = query.Where(x => x.OwnerId == criteria.UserId);

            if (criteria.QueueId > 0)
                query = query.Where(x => x.ApiSseQueueId == criteria.QueueId);

            if (criteria.ServerId > 0)
                query = query.Where(x => x.ApiServerId == criteria.ServerId);

            if (criteria.SecureJobId > 0)
                query = query.Where(x => x.SecureJobId == criteria.SecureJobId);

            // The submitter text is matched as a substring against the anonymous user id, the API
            // user or the submitting IP address. A match in any one of them is enough.
            if (!String.IsNullOrWhiteSpace(criteria.Submitter))
                query = query.Where(x => x.AnonymousUserId.Contains(criteria.Submitter) || x.ApiUser.Contains(criteria.Submitter) || x.SubmittedFromIpAddress.Contains(criteria.Submitter));
            #endregion

            // CalculatedStatus is computed in ApplyListItemJoin, so the status filters below must
            // come after this projection.
            var typedQuery = this.ApplyListItemJoin(query);

            // A StatusFilter value with no case here applies no status filter.
            switch (criteria.StatusFilter)
            {
                case SecureJobSearchCriteria.SecureJobStatusOptions.Pending:
                    // The status filter is applied before paging, and totalCount includes it.
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.Pending);
                    break;
                case SecureJobSearchCriteria.SecureJobStatusOptions.NoMatch:
                    // NoMatchReleased is grouped with NoMatch, so this option also returns
                    // no-match jobs that were released.
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.NoMatch 
                                                        || x.CalculatedStatus == PASecureSubmissionState.NoMatchReleased);
                    break;
                case SecureJobSearchCriteria.SecureJobStatusOptions.Matched:
                    // Matched covers both MatchFound and Released, while the Released and
                    // NotReleased options below split them apart.
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.MatchFound 
                                                        || x.CalculatedStatus == PASecureSubmissionState.Released);
                    break;
                case SecureJobSearchCriteria.SecureJobStatusOptions.Released:
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.Released);
                    break;
                case SecureJobSearchCriteria.SecureJobStatusOptions.NotReleased:
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.MatchFound);
                    break;
                case SecureJobSearchCriteria.SecureJobStatusOptions.Misc:
                    // Misc gathers the terminal and exceptional states not covered by the other
                    // options.
                    typedQuery = typedQuery.Where(x => x.CalculatedStatus == PASecureSubmissionState.MeteringNotFound 
                                                        || x.CalculatedStatus == PASecureSubmissionState.MultipleMatch 
                                                        || x.CalculatedStatus == PASecureSubmissionState.Cancelled 
                                                        || x.CalculatedStatus == PASecureSubmissionState.NoUser 
                                                        || x.CalculatedStatus == PASecureSubmissionState.Skipped);
                    break;
            }

            // The count includes every filter, status included, but not paging.
            totalCount = typedQuery.Count();

            return typedQuery
                .OrderByDescending(sj => sj.SubmittedTime)
                .Skip(pageInfo.SkipCount)
                .Take(pageInfo.PageSize)
                .ToList();
        }

        /// <summary>
        /// The result mixes two sets. The first holds ReleaseJob rows for which neither this
        /// queue's secure jobs nor its completed, past-DeleteOn release jobs have a matching server
        /// and job id. The second holds completed release jobs on other queues whose server and job
        /// id do appear in that combined set.
        /// </summary>
        public List<SecureCleanupJob> ListOrphansForQueue(int queueId)
            //Orphan meaning - it has a corresponding ReleaseJob, but no SecureJob.
            //Because this instance has run the cleanup job before the instance that downloaded and
            //released the job has had a chance to insert the completed releasejob.
        {
            DateTime now = DateTime.UtcNow;
            // Only completed release jobs on this queue whose DeleteOn has passed in UTC
            // contribute keys.
            var releaseJobsForQueue = _context.ReleaseJobs.Where(r => r.ApiQueueId == queueId && r.DeleteOn < now && r.Status == ReleaseJobStatus.Completed)
                .Select(r => new { ApiServerId = r.ApiServerId, ApiJobId = r.ApiJobId });

            // Keys are the pair of ApiServerId and ApiJobId; the job id alone is not enough,
            // because ids can repeat across servers.
            var secureJobsForQueue = _context.SecureJobs.Where(sj => sj.ApiSseQueueId == queueId)
                .Select(sj => new { ApiServerId = sj.ApiServerId, ApiJobId = sj.ApiJobId });
            //now that the join picks up multiple jobs from the same queue, we need to make sure that we are using the api server id
            //in our join later on.

            var joined = secureJobsForQueue.Union(releaseJobsForQueue);

            // The search covers every ReleaseJob, not only this queue's, and keeps those whose key
            // pair is absent from the union. Distinct is applied before the list is loaded.
            var orphanReleaseJobs = _context.ReleaseJobs
                .Where(rj => (from j in joined
                              where j.ApiServerId == rj.ApiServerId && j.ApiJobId == rj.ApiJobId
                              select new { ApiServerId = j.ApiServerId, ApiJobId = j.ApiJobId }).Any() == false)
                .Distinct()
                .ToList();
            //orphan = not found

            var replicatedReleaseJobs = _context.ReleaseJobs.Where(rj => rj.ApiQueueId != queueId && rj.Status == ReleaseJobStatus.Completed &&
                                                            (from j in joined where j.ApiServerId == rj.ApiServerId && j.ApiJobId == rj.ApiJobId select new { ApiServerId = j.ApiServerId, ApiJobId = j.ApiJobId }).Any() == true).ToList();

            //repl jobs are in other queues.
            //BUT
            //if they are the only repl job in the other queue, and the queue has no matching secure job, then
            //it won't have been picked up previously

            orphanReleaseJobs.AddRange(replicatedReleaseJobs);

            // Only the orphan id, version and dates are filled; the secure job fields stay at
            // their defaults.
            return orphanReleaseJobs.Select(orp => new SecureCleanupJob()
                {
                    OrphanJobId = orp.ReleaseJobId,
                    Microversion = orp.Microversion,
                    OrphanCreatedOn = orp.CreatedOn,
                    OrphanExpiresOn = orp.DeleteOn
                })
                .ToList();
        }

        public void DeleteOrphanJob(int orphanJobId)
        {
            // OrphanJobId is a ReleaseJobId from ListOrphansForQueue; an unknown id is ignored.
            var current = _context.ReleaseJobs.SingleOrDefault(x => x.ReleaseJobId == orphanJobId);
            if (current != null)
            {
                _context.ReleaseJobs.Remove(current);
                _context.SaveChanges();
            }
        }

        public void Delete(int secureJobId)
        {
            // The job is loaded by id and then removed, which takes two round trips; a missing id
            // is ignored.
            var current = _set.SingleOrDefault(x => x.SecureJobId == secureJobId);
            if (current != null)
            {
                _context.SecureJobs.Remove(current);
                _context.SaveChanges();
            }
        }

        public void DeleteForQueue(int queueId)
        {
            // Loads every job on the queue and removes them all in one SaveChanges.
            var jobs = _context.SecureJobs.Where(sj => sj.ApiSseQueueId == queueId).ToList();
            if(jobs != null && jobs.Count > 0)
            {
                jobs.ForEach(j => _context.SecureJobs.Remove(j));
                _context.SaveChanges();
            }
        }

        public bool ExistForQueue(int queueId)
        {
            // Only checks whether at least one row exists; expiry and status are ignored.
            var job = _context.SecureJobs.FirstOrDefault(sj => sj.ApiSseQueueId == queueId);
            return job != null;
        }

        public bool ExistForReleaseCode(string releaseCode, int excludeJobId)
        {
            DateTime now = DateTime.UtcNow;
            // Only unexpired jobs count. The excluded id lets a job's own code be checked against
            // every other unexpired job; passing 0 (assuming real ids start at 1) checks against
            // all.
            return _context.SecureJobs.Any(rj => rj.ExpiryDate > now && rj.ReleaseCode == releaseCode && rj.SecureJobId != excludeJobId);
        }
        
        public bool IncrementReleaseCount(int secureJobId)
        {
            // Reads the tracked entity directly, not through ApplyJoin, so the change is saved by
            // SaveChanges.
            var existing = _context.SecureJobs.SingleOrDefault(sj => sj.SecureJobId == secureJobId);
            if (existing != null)
            {
                ++existing.ReleaseCount;
                _context.SaveChanges();
            }
            // Returns true whether or not a job with this id exists.
            return true;
        }

        public bool DecrementReleaseCount(int secureJobId)
        {
            var existing = _context.SecureJobs.SingleOrDefault(sj => sj.SecureJobId == secureJobId);
            if (existing != null)
            {
                // No lower bound is enforced, so the count can go below zero.
                --existing.ReleaseCount;
                _context.SaveChanges();
            }
            // Returns true whether or not a job with this id exists.
            return true;
        }

        public int CountWaitingReleaseForServer(int apiServerId)
        {
            // Uses the stored SubmissionStatus, not CalculatedStatus, so a non-null
            // WaitingSubmissionState does not affect this count.
            return _context.SecureJobs.Where(x => x.SubmissionStatus == PASecureSubmissionState.MatchFound && x.ApiServerId == apiServerId).Count();
        }

        /// <summary>
        /// Builds every SecureJob returned by the read methods in two steps: a projection into an
        /// anonymous type, then a copy into a new SecureJob. The first step derives
        /// CalculatedStatus.
        /// </summary>
        private IQueryable<SecureJob> ApplyJoin(IQueryable<SecureJob> foo)
        {
            return foo
                    .Select(sj => new
                    {
                        AnonymousTakeOwnershipToken = sj.AnonymousTakeOwnershipToken,
                        AnonymousUserId = sj.AnonymousUserId,
                        AnonymousUserSessionId = sj.AnonymousUserSessionId,
                        ApiJobId = sj.ApiJobId,
                        ApiServerId = sj.ApiServerId,
                        ApiSessionId = sj.ApiSessionId,
                        ApiSseQueueId = sj.ApiSseQueueId,
                        ApiSseQueueName = sj.ApiSseQueueName,
                        ApiUser = sj.ApiUser,
                        CalculatedStatus = sj.WaitingSubmissionState == null ? sj.SubmissionStatus : sj.WaitingSubmissionState,
                        EnhancedMetaData = sj.EnhancedMetaData,
                        ExpiryDate = sj.ExpiryDate,
                        GenerateReleaseCode = sj.GenerateReleaseCode,
                        GiveGroupAccess = sj.GivePublicAccess,
                        GivePublicAccess = sj.GivePublicAccess,
                        GivenGroupIds = sj.GivenGroupIds,
                        GiveUserAccess = sj.GiveUserAccess,
                        GivenUserIds = sj.GivenUserIds,
                        JobCreatorFilename = sj.JobCreatorFilename,
                        JobDataFilename = sj.JobDataFilename,
                        JobName = sj.JobName,
                        Microversion = sj.Microversion,
                        OfflineUntil = sj.OfflineUntil,
                        OwnerId = sj.OwnerId,
                        ReleaseCode = sj.ReleaseCode,
                        ReleaseCount = sj.ReleaseCount,
                        ReleasePagesCode = sj.ReleasePagesCode,
                        RequireAuthentication = sj.RequireAuthentication,
                        SecureJobId = sj.SecureJobId,
                        SecureJobsVirtualGroups = sj.SecureJobsVirtualGroups,
                        Server = sj.Server,
                        SubmissionError = sj.SubmissionError,
                        SubmissionStatus = sj.SubmissionStatus,
                        SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                        SubmittedJobDescriptionFile = sj.SubmittedJobDescriptionFile,
                        SubmittedJobFile = sj.SubmittedJobFile,
                        SubmittedTime = sj.SubmittedTime,
                        SubmitTokenGuid = sj.SubmitTokenGuid,
                        UseReleaseCode = sj.UseReleaseCode,
                        WaitingForAuthentication = sj.WaitingForAuthentication,
                        WaitingSubmissionState = sj.WaitingSubmissionState,
                        WaitAuthenticationUntil = sj.WaitAuthenticationUntil
                    })
                    .Select(sj => new SecureJob()
                    {
                        AnonymousTakeOwnershipToken = sj.AnonymousTakeOwnershipToken,
                        AnonymousUserId = sj.AnonymousUserId,
                        AnonymousUserSessionId = sj.AnonymousUserSessionId,
                        ApiJobId = sj.ApiJobId,
                        ApiServerId = sj.ApiServerId,
                        ApiSessionId = sj.ApiSessionId,
                        ApiSseQueueId = sj.ApiSseQueueId,
                        ApiSseQueueName = sj.ApiSseQueueName,
                        ApiUser = sj.ApiUser,
                        CalculatedStatus = sj.CalculatedStatus,
                        EnhancedMetaData = sj.EnhancedMetaData,
                        ExpiryDate = sj.ExpiryDate,
                        GenerateReleaseCode = sj.GenerateReleaseCode,
                        GiveGroupAccess = sj.GiveGroupAccess,
                        GivePublicAccess = sj.GivePublicAccess,
                        GivenGroupIds = sj.GivenGroupIds,
                        GiveUserAccess = sj.GiveUserAccess,
                        GivenUserIds = sj.GivenUserIds,
                        JobCreatorFilename = sj.JobCreatorFilename,
                        JobDataFilename = sj.JobDataFilename,
                        JobName = sj.JobName,
                        Microversion = sj.Microversion,
                        OfflineUntil = sj.OfflineUntil,
                        OwnerId = sj.OwnerId,
                        ReleaseCode = sj.ReleaseCode,
                        ReleaseCount = sj.ReleaseCount,
                        ReleasePagesCode = sj.ReleasePagesCode,
                        RequireAuthentication = sj.RequireAuthentication,
                        SecureJobId = sj.SecureJobId,
                        SecureJobsVirtualGroups = sj.SecureJobsVirtualGroups,
                        Server = sj.Server,
                        SubmissionError = sj.SubmissionError,
                        SubmissionStatus = sj.SubmissionStatus,
                        SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                        SubmittedJobDescriptionFile = sj.SubmittedJobDescriptionFile,
                        SubmittedJobFile = sj.SubmittedJobFile,
                        SubmittedTime = sj.SubmittedTime,
                        SubmitTokenGuid = sj.SubmitTokenGuid,
                        UseReleaseCode = sj.UseReleaseCode,
                        WaitingForAuthentication = sj.WaitingForAuthentication,
                        WaitingSubmissionState = sj.WaitingSubmissionState,
                        WaitAuthenticationUntil = sj.WaitAuthenticationUntil
                    });
        }
       
        /// <summary>
        /// A narrower version of ApplyJoin for search results. It carries only the list columns
        /// plus CalculatedStatus, derived by the same rule, so ListForSearch can filter and sort on
        /// them in the query.
        /// </summary>
        private IQueryable<SecureJobListItem> ApplyListItemJoin(IQueryable<SecureJob> foo)
        {
            return foo
                    .Select(sj => new
                    {
                        AnonymousUserId = sj.AnonymousUserId,
                        ApiJobId = sj.ApiJobId,
                        ApiServerId = sj.ApiServerId,
                        ApiSseQueueId = sj.ApiSseQueueId,
                        ApiSseQueueName = sj.ApiSseQueueName,
                        ApiUser = sj.ApiUser,
                        CalculatedStatus = sj.WaitingSubmissionState == null ? sj.SubmissionStatus : sj.WaitingSubmissionState,
                        ExpiryDate = sj.ExpiryDate,
                        OwnerId = sj.OwnerId,
                        ReleaseCount = sj.ReleaseCount,
                        SecureJobId = sj.SecureJobId,
                        SecureJobsVirtualGroups = sj.SecureJobsVirtualGroups,
                        SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                        SubmittedTime = sj.SubmittedTime,
                        WaitingForAuthentication = sj.WaitingForAuthentication
                    })
                    .Select(sj => new SecureJobListItem()
                    {
                        AnonymousUserId = sj.AnonymousUserId,
                        ApiJobId = sj.ApiJobId,
                        ApiServerId = sj.ApiServerId,
                        ApiSseQueueId = sj.ApiSseQueueId,
                        ApiSseQueueName = sj.ApiSseQueueName,
                        ApiUser = sj.ApiUser,
                        CalculatedStatus = sj.CalculatedStatus,
                        ExpiryDate = sj.ExpiryDate,
                        OwnerId = sj.OwnerId,
                        ReleaseCount = sj.ReleaseCount,
                        SecureJobId = sj.SecureJobId,
                        SecureJobsVirtualGroups = sj.SecureJobsVirtualGroups,
                        SubmittedFromIpAddress = sj.SubmittedFromIpAddress,
                        SubmittedTime = sj.SubmittedTime,
                        WaitingForAuthentication = sj.WaitingForAuthentication
                    });
        }
    }
}
