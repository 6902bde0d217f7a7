/*
 * Gives callers queues, queue groups, aliases, Google mobile queues, remote print service users,
 * queue servers and cloud sync tasks. Nearly every call goes through Read or Write, which hand a
 * repository to a lambda through the factory's Read and Write, so each call stands alone. Writes
 * that can be refused are checked first and return a ValidateResult whose errors name the field at
 * fault. Repository exceptions become such errors only where a method catches them. Sync tasks are
 * read and written directly on the unit of work's data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Queues, their aliases, Google queues and queue servers over the queue repository: each call
    /// opens its own unit of work. A queue server is a QueueServer row (its host and the address of
    /// its client web API).
    /// </summary>
    public partial class QueueService : BaseService, IQueueService
    {
        /// <summary>
        /// Builds its own UnitOfWorkFactory and RepositoryFactory, for callers that don't inject
        /// them.
        /// </summary>
        public QueueService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public QueueService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// A queue service for the release service of the named queue server (its host).
        /// </summary>
        public QueueService(string serverName)
            : this()
        {
            // Chains to the parameterless constructor, so the default factories are used.
            _serverName = serverName;
        }

        private readonly string _serverName;

        /// <summary>
        /// Runs the read through the factory with a queue repository and returns whatever the
        /// lambda returns.
        /// </summary>
        private T Read<T>(Func<IQueueRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        /// <summary>
        /// Always returns an empty result. A failed write is not turned into errors here; it leaves
        /// as the exception that the repository or the commit throws.
        /// </summary>
        private ValidateResult Write(Action<IQueueRepository> write)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
            return new ValidateResult();
        }

        public Models.Queue GetSecureByApiKey(string queueIdentifier)
        {
            int queueId;
            // A non-numeric identifier leaves queueId at 0, so the match then rests on the spool
            // name unless a queue has id 0.
            int.TryParse(queueIdentifier, out queueId);
            // Every queue is loaded and filtered in memory. "12" matches the SecureHold queue with
            // id 12 or one whose spool name is "12" in any case; queues of other types never
            // match.
            var queue = Read(r => r.ListAll()).FirstOrDefault(q => q.QueueType == PAQueueType.SecureHold
                && (q.QueueId == queueId || string.Equals(q.PrintSpoolName, queueIdentifier, StringComparison.OrdinalIgnoreCase)));
            if (queue == null)
                return null;
            // The mapped model gets its server attached, found by QueueServerId. Server is null if
            // no server has that id.
            var mapped = Common.SafeMapper.Map<Queue, Models.Queue>(queue);
            mapped.Server = GetQueueServer(queue.QueueServerId);
            return mapped;
        }

        public bool QueuesDefined()
        {
            return Read(r => r.ExistsAny());
        }

        /// <summary>
        /// Queue groups through their repository: rows of QueueGroup; a queue holds the id of its one
        /// group (no member lists are stored). A name the repository refuses comes
        /// back as the error.
        /// </summary>
        private ValidateResult WriteGroup(Action<IQueueGroupRepository> write)
        {
            // Only ArgumentException and its subclasses become an error, reported against Name;
            // any other exception leaves the method.
            try
            {
                _unitOfWorkFactory.Write(_repositoryFactory, write);
                return new ValidateResult();
            }
            catch (ArgumentException e)
            {
                var result = new ValidateResult();
                result.AddError(e.Message, "Name");
                return result;
            }
        }

        private T ReadGroups<T>(Func<IQueueGroupRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        public ValidateResult CreateGroup(QueueGroup toAdd)
        {
            return WriteGroup(r => r.Create(toAdd));
        }

        /// <summary>
        /// Moves the queue into the group; the repository refuses the move (PaUserException) for a
        /// queue that keeps users or isn't to be a community hub, and that comes back as the error.
        /// </summary>
        public ValidateResult AddQueueToGroup(int queueId, int groupId)
        {
            // The queue must exist, because GetQueue returns null for an unknown id. Only the
            // group id is changed on the stored copy before it is written back.
            var queue = GetQueue(queueId, false);
            queue.QueueGroupId = groupId;
            try
            {
                // A PaUserException from the write is reported against QueueGroupId; other
                // exceptions pass through.
                return Write(r => r.Update(queue));
            }
            catch (PaUserException e)
            {
                var result = new ValidateResult();
                result.AddError(e.Message, "QueueGroupId");
                return result;
            }
        }

        public ValidateResult RemoveQueueFromGroup(int queueId, PAQueueGroupType groupType) { throw new NotSupportedException("A queue always belongs to a group."); }

        public ValidateResult UpdateGroup(QueueGroup toUpdate)
        {
            return WriteGroup(r => r.Update(toUpdate));
        }

        public ValidateResult UpdateQueueGroup(PAQueueGroupType groupType, int groupId, Action<QueueGroup> update)
        {
            // The group is loaded, the caller's change is applied, and it is saved through
            // UpdateGroup, so a refused name comes back as a Name error. A missing group returns
            // an error and the change is never called.
            var group = GetGroup(groupId);
            if (group == null)
            {
                var result = new ValidateResult();
                result.AddError("There is no such group.", "QueueGroupId");
                return result;
            }
            update(group);
            return UpdateGroup(group);
        }

        /// <summary>
        /// A group that still holds queues is kept.
        /// </summary>
        public ValidateResult DeleteGroup(int groupId)
        {
            var result = new ValidateResult();
            // The queue check and the delete run in separate units of work.
            if (Read(r => r.ListForGroup(groupId)).Any())
            {
                result.AddError("The group still holds queues.", "QueueGroupId");
                return result;
            }
            return WriteGroup(r => r.Delete(groupId));
        }

        public ValidateResult DeleteQueueGroup(QueueGroup toDelete)
        {
            return DeleteGroup(toDelete.Id);
        }

        public QueueGroup GetGroup(int groupId)
        {
            return ReadGroups(r => r.Get(groupId));
        }

        public QueueGroup FindQueueGroup(int groupId)
        {
            return GetGroup(groupId);
        }

        public List<QueueGroup> FetchQueueGroups(PagingInfo pagingInfo)
        {
            // Returns every group of every type, sorted by name.
            return GetGroups().OrderBy(g => g.Name).ToList();
        }

        public QueueGroup GetGroupAndMembers(int groupId) { throw new NotSupportedException("A group's queues are listed by GetQueues (QueueGroupId)."); }

        /// <summary>
        /// All groups, or the group of the queue given; of the type given (GroupType), else of every type.
        /// </summary>
        public List<QueueGroup> GetGroups(int forQueueId = 0, PAQueueGroupType? groupType = null)
        {
            // forQueueId 0 means every group; a null groupType means groups of all types.
            if (forQueueId == 0)
                return ReadGroups(r => r.ListAll(groupType));
            return ReadGroups(r => r.ListForQueue(forQueueId, groupType));
        }

        public ValidateResult AddAliasToQueue(QueueAlias alias)
        {
            return Write(r => r.CreateAlias(alias));
        }

        public ValidateResult DeleteAlias(int printerId)
        {
            return Write(r => r.DeleteAlias(printerId));
        }

        public ValidateResult CreateQueue(Queue toAdd)
        {
            // An invalid queue returns its errors before DateModified is set or anything is
            // written.
            var result = QueueValidate(toAdd);
            if (!result.Success)
                return result;
            // DateModified is stamped with local time on the object passed in, before the write.
            toAdd.DateModified = DateTime.Now;
            return Write(r => r.Create(toAdd));
        }

        /// <summary>
        /// The checks a queue passes before it is stored: no other queue uses its card reader.
        /// No queue: an error.
        /// </summary>
        public ValidateResult QueueValidate(Queue queue)
        {
            var result = new ValidateResult();
            // The card reader check runs only for a non-null queue. A null queue gives one error
            // and no repository call.
            if (queue == null)
                result.AddError("The queue could not be found.", "QueueId");
            else if (Read(r => r.CardReaderExists(queue)))
                result.AddError("Another queue uses this card reader.", "CardReaderId");
            return result;
        }

        public ValidateResult UpdateQueue(Queue toUpdate)
        {
            var result = QueueValidate(toUpdate);
            if (!result.Success)
                return result;
            toUpdate.DateModified = DateTime.Now;
            return Write(r => r.Update(toUpdate));
        }

        public ValidateResult DeleteQueue(int queueId)
        {
            var result = new ValidateResult();
            // A queue that is the destination of a route is refused with an error and not deleted.
            if (Read(r => r.IsRouteDestination(queueId)))
                result.AddError("The queue is the destination of a route.", "QueueId");
            if (!result.Success)
                return result;
            return Write(r => r.Delete(queueId));
        }

        public ValidateResult DeleteQueue(ref Queue queue)
        {
            // A null queue goes through QueueValidate and gets its not-found error. The ref
            // argument is never reassigned.
            return queue == null ? QueueValidate(queue) : DeleteQueue(queue.QueueId);
        }

        public ValidateResult ClearAllGoogleQueues(int forServerId = 0)
        {
            // Server id 0 clears Google registration on the queues of every server; any other id
            // clears it only on that server's queues.
            if (forServerId == 0)
                return Write(r => r.UpdateAllClearGoogle());
            return Write(r => r.UpdateClearGoogleForServer(forServerId));
        }

        public Queue GetQueueOrRoute(int queueId)
        {
            // Unlike GetQueue, this attaches no ApiServer.
            return Read(r => r.Get(queueId));
        }

        public Queue GetQueue(int queueId, bool deepLoad)
        {
            // When a queue is found, its ApiServer is looked up by QueueServerId in another read
            // that lists every server.
            var queue = Read(r => r.Get(queueId, deepLoad));
            if (queue != null)
                queue.ApiServer = GetQueueServer(queue.QueueServerId);
            return queue;
        }

        public Queue GetQueueByLogicalPrinterId(int logicalPrinterId, bool includeGroups)
        {
            return Read(r => r.GetByLogicalPrinter(logicalPrinterId, includeGroups));
        }

        public MobileQueue GetQueueAsMobile(int queueId)
        {
            return Read(r => r.GetAsMobileById(queueId));
        }

        public MobileQueue GetGoogleQueue(int serverId, string googleId, bool activeOnly = true)
        {
            var queue = Read(r => r.GetMobileByGoogleId(serverId, googleId));
            // Null when not found, or when activeOnly is set and the queue is offline.
            return queue == null || (activeOnly && queue.Offline) ? null : queue;
        }

        public List<Queue> GetPublicActiveQueuesForUser(int userId)
        {
            // Offline queues are dropped in memory after the read.
            return Read(r => r.ListForUser(userId)).Where(q => !q.Offline).ToList();
        }

        public List<MobileQueue> GetGoogleQueuesWithPublicLinks()
        {
            return Read(r => r.ListMobileGoogle());
        }

        public List<MobileQueue> GetGoogleQueues(int queueId = 0)
        {
            // queueId 0 keeps all Google queues; any other id keeps only that queue.
            return Read(r => r.ListMobileGoogle()).Where(q => queueId == 0 || q.QueueId == queueId).ToList();
        }

        public ValidateResult SaveQueue(MobileQueue queue)
        {
            return Write(r => r.UpdateGoogle(queue));
        }

        public List<MobileQueue> GetGoogleQueuesForServer(int serverId, bool activeOnly = true)
        {
            // activeOnly false keeps offline queues too.
            return Read(r => r.ListMobileGoogleForServer(serverId)).Where(q => !activeOnly || !q.Offline).ToList();
        }

        public List<Queue> GetQueues(bool includeGroups = false)
        {
            return Read(r => r.ListAll(includeGroups));
        }

        public List<Queue> GetQueuesForServer(int serverId, bool includeGroups = false)
        {
            return Read(r => r.ListForServer(serverId, null, includeGroups));
        }

        public List<Queue> GetQueuesWithReadersForServer(int serverId)
        {
            // Keeps only the queues that have a release card reader address.
            return Read(r => r.ListForServer(serverId)).Where(q => !string.IsNullOrEmpty(q.ReleaseCardReaderIPAddress)).ToList();
        }

        public List<Queue> SearchQueues(QueueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool includeGroups = false)
        {
            // Opens the unit of work directly instead of using Read, because the totalCount out
            // parameter can't be assigned inside a lambda.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IQueueRepository>(unitOfWork).ListForSearch(criteria, pageInfo, out totalCount, includeGroups);
        }

        public List<QueueAliasListItem> GetQueueAliases(int queueId)
        {
            return Read(r => r.ListAliasesForQueue(queueId));
        }

        public List<Queue> GetModifiedQueues(DateTime dateModifiedStart, DateTime dateModifiedEnd)
        {
            return Read(r => r.ListModifiedQueues(dateModifiedStart, dateModifiedEnd));
        }

        public List<QueueRemotePrintServiceUsers> GetAllRemotePrintServiceUsers(int queueId, int userId = 0, DateTime? modifiedTime = null)
        {
            return Read(r => r.GetAllRemotePrintServiceUsers(queueId, userId, modifiedTime));
        }

        public List<QueueRemotePrintServiceUserItem> GetDistinctQueueRemotePrintServiceUsers(int queueId, PaQueueRemotePrintServiceUsersType? type = null)
        {
            return Read(r => r.ListDistinctRemotePrintServiceUsers(queueId, type));
        }

        public ValidateResult AddQueueRemotePrintServiceUser(List<QueueRemotePrintServiceUsers> toAdd, string modifiedUser = "")
        {
            // All additions go through one Write call, so they share one unit of work.
            return Write(r => toAdd.ForEach(r.AddRemotePrintServiceUser));
        }

        public ValidateResult RemoveQueueRemotePrintServiceUser(List<QueueRemotePrintServiceUsers> toRemove)
        {
            return Write(r => toRemove.ForEach(r.RemoveRemotePrintServiceUser));
        }

        public List<RemotePrintServiceUser> SearchRemotePrintServiceUsers(string text)
        {
            return Read(r => r.ListRemotePrintServiceUsers(text));
        }

        public ApiServer GetQueueServer(string serverName)
        {
            // Matches the host case-insensitively, or returns null when no server has it. Every
            // server is listed and searched in memory.
            return GetQueueServers().FirstOrDefault(s => string.Equals(s.Host, serverName, StringComparison.OrdinalIgnoreCase));
        }

        public ApiServer GetQueueServer(int serverId)
        {
            return GetQueueServers().FirstOrDefault(s => s.ApiServerId == serverId);
        }

        public Queue GetQueueWithStatusSupportedCapabilities(int queueId)
        {
            return GetQueue(queueId, false);
        }

        public List<ApiServer> GetForViewQueueSearchServers()
        {
            // Keeps only the servers flagged IsQueueServer.
            return GetQueueServers().Where(s => s.IsQueueServer).ToList();
        }

        /// <summary>
        /// Saves the queue's fields; a change of its group goes first through the group move, which
        /// refuses a queue that keeps users.
        /// </summary>
        public ValidateResult SaveQueueValidate(Queue queue)
        {
            // The stored queue tells whether the group changes; for an id not yet stored, the move
            // is skipped.
            var stored = GetQueue(queue.QueueId, false);
            if (stored != null && stored.QueueGroupId != queue.QueueGroupId)
            {
                // The move is written and committed on its own, before UpdateQueue validates and
                // saves the rest. A refused move returns its error, and the other fields are not
                // saved.
                var moved = AddQueueToGroup(queue.QueueId, queue.QueueGroupId);
                if (!moved.Success)
                    return moved;
            }
            return UpdateQueue(queue);
        }

        /// <summary>
        /// Sets the queue's mobile settings named in the setting (OnAnonymousOption, by name or
        /// number; RequireCustomFieldEntry) and saves the queue; another name is refused.
        /// </summary>
        public ValidateResult UpdateMobileQueueFromSetting(ref Queue queue, PageSetting setting)
        {
            var result = new ValidateResult();
            // Each entry is checked on its own, and accepted values are set on the queue at once.
            // The queue is saved only if no entry was refused.
            foreach (var entry in setting)
            {
                var value = Convert.ToString(entry.Value);
                PAQueueAnonymousOption option;
                bool required;
                // Keys compare case-sensitively. Enum.TryParse takes a name or a number, and
                // IsDefined then refuses a number with no named value, so "99" is refused unless
                // 99 is a defined option.
                if (entry.Key == "OnAnonymousOption" && Enum.TryParse(value, out option) && Enum.IsDefined(typeof(PAQueueAnonymousOption), option))
                    queue.OnAnonymousOption = option;
                else if (entry.Key == "RequireCustomFieldEntry" && bool.TryParse(value, out required))
                    queue.RequireCustomFieldEntry = required;
                else
                    result.AddError("This field can't be changed.", entry.Key);
            }
            // With an empty setting nothing is refused, and the queue is still saved through
            // UpdateQueue, which stamps DateModified.
            return result.Success ? UpdateQueue(queue) : result;
        }

        public ApiServer FindServerById(int serverId)
        {
            return GetQueueServer(serverId);
        }

        public ApiServer FindServerQueue(int queueId)
        {
            return GetQueueServerForQueue(queueId);
        }

        public System.Threading.Tasks.Task<ValidateResult> QueueUpdateValidateAsync(Queue queue)
        {
            return System.Threading.Tasks.Task.FromResult(QueueValidate(queue));
        }

        public Queue FindQueueById(int queueId)
        {
            return GetQueue(queueId, false);
        }

        public MilliSeconds GetQueryTimeout(int serverId)
        {
            // An unknown server gives a timeout of 0 milliseconds.
            return new MilliSeconds(GetQueueServer(serverId)?.QueryTimeout ?? 0);
        }

        public ApiServer GetQueueServerForQueue(int queueId)
        {
            var queue = GetQueue(queueId, false);
            // Null when the queue doesn't exist.
            return queue == null ? null : GetQueueServer(queue.QueueServerId);
        }

        public List<ApiServer> GetQueueServers()
        {
            return Read(r => r.ListServers());
        }

        public List<ApiServer> FetchServers()
        {
            return GetQueueServers();
        }

        #region Sync tasks (table CloudSyncTask)

        /// <summary>
        /// The lambda runs against the data context while the unit of work is open, and that unit
        /// of work is disposed as soon as the lambda returns. The unit of work must be a
        /// BrareTraUnitOfWork, or the cast throws.
        /// </summary>
        private T Tasks<T>(Func<BrareTraEntities, T> use)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return use(((BrareTraUnitOfWork)unitOfWork).DataContext);
        }

        public CloudSyncTask GetTaskByStatus(int queueId, TaskStatus status, bool includeProcessed)
        {
            // Returns the queue's oldest task by LastUpdateTime with the given status, compared as
            // its byte value. Processed secure jobs are left out unless includeProcessed is set.
            return Tasks(db => db.CloudSyncTasks.Where(t => t.QueueId == queueId && t.StatusId == (byte)status && (includeProcessed || !t.IsSecureJobProcessed))
                .OrderBy(t => t.LastUpdateTime).FirstOrDefault());
        }

        public CloudSyncTask GetNextTaskReadyForSync(int queueId, TimeSpan syncStartedNextRetryAt, Guid? excludeTaskId, bool includeProcessed)
        {
            // Submitted tasks count as ready again once their last update is older than the retry
            // interval. An interval of 5 minutes at 12:00 UTC makes retryBefore 11:55, so a task
            // updated at 11:50 is ready and one at 11:58 is not. The cutoff is in UTC.
            var retryBefore = DateTime.UtcNow - syncStartedNextRetryAt;
            // Pending tasks are always ready. The excluded id is compared in memory after
            // AsEnumerable, as the task id is in UpdateTaskStatus; a null excludeTaskId excludes
            // nothing.
            return Tasks(db => db.CloudSyncTasks.Where(t => t.QueueId == queueId && (includeProcessed || !t.IsSecureJobProcessed)
                    && (t.StatusId == (byte)TaskStatus.Pending || (t.StatusId == (byte)TaskStatus.Submitted && t.LastUpdateTime < retryBefore)))
                .OrderBy(t => t.LastUpdateTime).AsEnumerable().FirstOrDefault(t => t.TaskId != excludeTaskId));
        }

        public bool UpdateTaskStatus(Guid taskId, CloudSyncTaskQueueStatus status)
        {
            return Tasks(db =>
            {
                // Task ids are compared here, not in SQL: in a query the SQLite provider doesn't
                // match a Guid parameter to the stored id.
                var task = db.CloudSyncTasks.AsEnumerable().FirstOrDefault(t => t.TaskId == taskId);
                // With no task for the id, it returns false and nothing is saved.
                if (task == null)
                    return false;
                // StatusId is always set; each other field keeps its stored value when the status
                // leaves it null.
                task.StatusId = status.StatusId;
                task.ExpiresAt = status.ExpiresAt ?? task.ExpiresAt;
                task.LastUpdateTime = status.LastUpdateTime ?? task.LastUpdateTime;
                task.RetryCount = status.RetryCount ?? task.RetryCount;
                task.LogMessage = status.LogMessage ?? task.LogMessage;
                db.SaveChanges();
                return true;
            });
        }

        public ValidateResult Update(CloudSyncTask task)
        {
            return Tasks(db =>
            {
                // Marking the whole entity Modified writes every column from the object passed in,
                // not only the changed ones.
                db.Entry(task).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return new ValidateResult();
            });
        }

        #endregion
    }
}
