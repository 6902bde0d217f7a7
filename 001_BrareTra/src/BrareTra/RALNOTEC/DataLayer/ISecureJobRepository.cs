/*
 * Declares storage for SecureJob records, found by Guid identifier, int id, release code or
 * anonymous token. Alongside these it lists clean-up and orphan jobs per queue and offers a paged
 * search. It also raises and lowers a job's release count and counts the jobs waiting to be
 * released for an API server.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
   public interface ISecureJobRepository
   {

       void Create(SecureJob toCreate);

       /// <summary>
       /// Clears one PASecureSubmissionState from the job with that Guid.
       /// </summary>
       void ClearSubmissionState(Guid jobIdentifier, PASecureSubmissionState toClear);
       
       void Update(SecureJob toUpdate);

       /// <summary>
       /// Moves anonymous jobs matched by submittedFrom to userId and sets newExpiryDate on them.
       /// </summary>
       void UpdateAnonymousJobsToUser(int userId, string submittedFrom, DateTime newExpiryDate);

        void UpdateReleaseOptions(SecureJob toUpdate);

        SecureJob Get(Guid jobIdentifier);

        SecureJob Get(int jobId);

        SecureJob GetReleasable(string releaseCode);

        /// <summary>
        /// Unlike GetReleasable, takes a user id and a job id rather than a release code.
        /// </summary>
        SecureJob GetReleaseable(int userId, int jobId);

        SecureJob GetWaitingForAuthentication(string anonToken);

        List<SecureJob> ListReleasableForUser(int userId, PagingInfo pageInfo, out int totalCount);

        List<SecureJob> ListForQueue(int queueId);

        List<SecureCleanupJob> ListAllCleanupForQueue(int queueId);

        /// <summary>
        /// Only clean-up jobs older than cleanupOlderThan, whereas ListAllCleanupForQueue takes no
        /// age limit.
        /// </summary>
        List<SecureCleanupJob> ListCleanupForQueue(int queueId, DateTime cleanupOlderThan);

        List<SecureJobListItem> ListForSearch(SecureJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        List<SecureCleanupJob> ListOrphansForQueue(int queueId);

        void DeleteOrphanJob(int orphanId);

        void Delete(int secureJobId);

        void DeleteForQueue(int queueId);

        bool ExistForQueue(int queueId);

        /// <summary>
        /// excludeJobId leaves one job out of the release code check.
        /// </summary>
        bool ExistForReleaseCode(string releaseCode, int excludeJobId);

        bool IncrementReleaseCount(int secureJobId);

        bool DecrementReleaseCount(int secureJobId);


        int CountWaitingReleaseForServer(int apiServerId);
    }
}
