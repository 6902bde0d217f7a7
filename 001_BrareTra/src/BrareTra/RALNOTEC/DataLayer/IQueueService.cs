using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
   /// <summary>
   /// Service layer for queues, queue groups, aliases, Google queues and queue servers; writes
   /// return a ValidateResult.
   /// </summary>
   public interface IQueueService
    {
        bool QueuesDefined();

        ValidateResult CreateGroup(QueueGroup toAdd);

        ValidateResult AddQueueToGroup(int queueId, int groupId);

        /// <summary>
        /// A queue is removed from a group by group type, since it belongs to only one group of
        /// each type.
        /// </summary>
        ValidateResult RemoveQueueFromGroup(int queueId, PAQueueGroupType groupType);

        ValidateResult UpdateGroup(QueueGroup toUpdate);

        /// <summary>
        /// The group of the id takes the change and is saved (UpdateGroup); the id alone finds it
        /// (its type is not checked).
        /// </summary>
        ValidateResult UpdateQueueGroup(PAQueueGroupType groupType, int groupId, Action<QueueGroup> update);

        ValidateResult DeleteGroup(int groupId);

        /// <summary>Deletes the group of the key (DeleteGroup: one that still holds queues is kept).</summary>
        ValidateResult DeleteQueueGroup(QueueGroup toDelete);

        ValidateResult AddAliasToQueue(QueueAlias alias);

        ValidateResult DeleteAlias(int printerId);

        QueueGroup GetGroup(int groupId);

        /// <summary>The group (GetGroup), as the queue groups screen asks for it.</summary>
        QueueGroup FindQueueGroup(int groupId);

        /// <summary>All groups by name, for the grid that pages them (AsPagedResultsViewModel).</summary>
        List<QueueGroup> FetchQueueGroups(PagingInfo pagingInfo);

        QueueGroup GetGroupAndMembers(int groupId);

        /// <summary>
        /// forQueueId set to 0 lists groups for all queues; a null groupType covers every type.
        /// </summary>
        List<QueueGroup> GetGroups(int forQueueId = 0, PAQueueGroupType? groupType = null);

        ValidateResult CreateQueue(Queue toAdd);

        ValidateResult UpdateQueue(Queue toUpdate);

        ValidateResult QueueValidate(Queue queue);

        ValidateResult DeleteQueue(int queueId);

        /// <summary>Deletes the queue (by its id); the queue is left as it was loaded.</summary>
        ValidateResult DeleteQueue(ref Queue queue);

        /// <summary>
        /// forServerId set to 0 clears the Google queues on every server.
        /// </summary>
        ValidateResult ClearAllGoogleQueues(int forServerId = 0);

        /// <summary>
        /// Returns the queue, or the route, for the given id.
        /// </summary>
        Queue GetQueueOrRoute(int queueId);

        Queue GetQueue(int queueId, bool deepLoad);

        Queue GetQueueByLogicalPrinterId(int logicalPrinterId, bool includeGroups);

        MobileQueue GetQueueAsMobile(int queueId);

        /// <summary>
        /// activeOnly defaults to true, so inactive Google queues are skipped.
        /// </summary>
        MobileQueue GetGoogleQueue(int serverId, string googleId, bool activeOnly = true);

        List<Queue> GetPublicActiveQueuesForUser(int userId);

        List<MobileQueue> GetGoogleQueuesWithPublicLinks();

        /// <summary>
        /// The queues registered with Google Cloud Print; with a queue id, that queue only.
        /// </summary>
        List<MobileQueue> GetGoogleQueues(int queueId = 0);

        /// <summary>
        /// Saves a mobile queue's Google registration on its queue.
        /// </summary>
        ValidateResult SaveQueue(MobileQueue queue);

        List<MobileQueue> GetGoogleQueuesForServer(int serverId, bool activeOnly = true);

        List<Queue> GetQueues(bool includeGroups = false);

        List<Queue> GetQueuesForServer(int serverId, bool includeGroups = false);

        List<Queue> GetQueuesWithReadersForServer(int serverId);

        List<Queue> SearchQueues(QueueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool includeGroups = false);

        List<QueueAliasListItem> GetQueueAliases(int queueId);

        List<Queue> GetModifiedQueues(DateTime dateModifiedStart, DateTime dateModifiedEnd);

        List<QueueRemotePrintServiceUsers> GetAllRemotePrintServiceUsers(int queueId, int userId = 0,
            DateTime? modifiedTime = null);

        List<QueueRemotePrintServiceUserItem> GetDistinctQueueRemotePrintServiceUsers(int queueId,
          PaQueueRemotePrintServiceUsersType? type = null);

        /// <summary>
        /// modifiedUser is empty by default.
        /// </summary>
        ValidateResult AddQueueRemotePrintServiceUser(List<QueueRemotePrintServiceUsers> toAdd, string modifiedUser = "");

        ValidateResult RemoveQueueRemotePrintServiceUser(List<QueueRemotePrintServiceUsers> toRemove);

        /// <summary>
        /// The remote print service accounts whose name holds the text.
        /// </summary>
        List<RemotePrintServiceUser> SearchRemotePrintServiceUsers(string text);

        /// <summary>
        /// Looks up a queue server by name, by id, or through one of its queues.
        /// </summary>
        ApiServer GetQueueServer(string serverName);

        ApiServer GetQueueServer(int serverId);

        ApiServer GetQueueServerForQueue(int queueId);

        Queue GetQueueWithStatusSupportedCapabilities(int queueId);

        /// <summary>The queue servers (IsQueueServer) the queue screens search.</summary>
        List<ApiServer> GetForViewQueueSearchServers();

        /// <summary>Saves the queue, its group change through AddQueueToGroup.</summary>
        ValidateResult SaveQueueValidate(Queue queue);

        /// <summary>Sets and saves the queue's mobile settings named in the setting.</summary>
        ValidateResult UpdateMobileQueueFromSetting(ref Queue queue, PageSetting setting);

        /// <summary>The server (GetQueueServer).</summary>
        ApiServer FindServerById(int serverId);

        /// <summary>The queue's server (GetQueueServerForQueue).</summary>
        ApiServer FindServerQueue(int queueId);

        /// <summary>The queue's checks before it is saved (QueueValidate).</summary>
        System.Threading.Tasks.Task<ValidateResult> QueueUpdateValidateAsync(Queue queue);

        /// <summary>The queue (GetQueue without its users).</summary>
        Queue FindQueueById(int queueId);

        /// <summary>How long a query of the server's spooler may take (its QueryTimeout).</summary>
        MilliSeconds GetQueryTimeout(int serverId);

        List<ApiServer> GetQueueServers();

        /// <summary>The queue servers (GetQueueServers), as the queue groups screen's filter lists them.</summary>
        List<ApiServer> FetchServers();

        /// <summary>
        /// The release jobs waiting for the queue server this service was made for.
        /// </summary>
        List<ReleaseJob> GetNewJobs();

        /// <summary>
        /// The queue's oldest sync task with the status; with includeProcessed false, only one the
        /// secure job clean-up has not flagged yet.
        /// </summary>
        CloudSyncTask GetTaskByStatus(int queueId, TaskStatus status, bool includeProcessed);

        /// <summary>
        /// The queue's oldest pending sync task, or one submitted longer than syncStartedNextRetryAt
        /// ago; except the task excludeTaskId and, with includeProcessed false, flagged ones.
        /// </summary>
        CloudSyncTask GetNextTaskReadyForSync(int queueId, TimeSpan syncStartedNextRetryAt, Guid? excludeTaskId, bool includeProcessed);

        /// <summary>
        /// Stores the status change; false when there is no such task.
        /// </summary>
        bool UpdateTaskStatus(Guid taskId, CloudSyncTaskQueueStatus status);

        ValidateResult Update(CloudSyncTask task);

        /// <summary>
        /// The print client's release list: the signed-in user's queues, one of them, and the groups.
        /// </summary>
        List<Queue> GetUserQueues();

        Queue GetUserReleaseQueue(int queueId);

        System.Threading.Tasks.Task<List<QueueGroup>> GetQueueGroups();

        /// <summary>
        /// The secure (hold) queue a mobile app submits to, named by its id or its spool name; with
        /// its server. Null when there is none.
        /// </summary>
        Models.Queue GetSecureByApiKey(string queueIdentifier);

    }
}
