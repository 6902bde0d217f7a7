using BrareTra.RALNOTEC.Models;
// the queue server is the API server it runs on (table QueueServer)
using QueueServer = BrareTra.RALNOTEC.Models.ApiServer;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System;
using System.Security.Cryptography;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal partial class QueueRepository : BaseRepository<Queue>, IQueueRepository
    {
        public QueueRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Create/Update/Delete

        /// <summary>
        /// Create a new queue.
        /// </summary>
        /// <param name="toCreate">Queue to add, updated with new ID.</param>
        public void Create(Queue toCreate)
        {
            DbContext.Queues.Add(toCreate);
            DbContext.SaveChanges();
        }

        public bool ExistsAny()
        {
            return DbContext.Queues.Any();
        }

        /// <summary>
        /// Returns true when another queue already uses the same card reader. A queue never
        /// conflicts with itself because its own QueueId is excluded.
        /// </summary>
        public bool CardReaderExists(Queue editQueue)
        {
            bool result;
            if (editQueue.CardReaderId != null)
            {
                result = DbContext.Queues.Any(q => q.CardReaderId == editQueue.CardReaderId && q.QueueId != editQueue.QueueId);
            }
            else
            {
                // With no card reader, a conflict means another queue that also has none and
                // shares the same PC login and password, so two reader-less queues are told apart
                // only by their credentials.
                result = DbContext.Queues.Any(q => q.CardReaderId == editQueue.CardReaderId &&
                    q.QueueId != editQueue.QueueId &&
                    q.PcLogin == editQueue.PcLogin &&
                    q.PcPassword == editQueue.PcPassword);
            }
            return result;
        }
        /// <summary>
        /// Update a queue, but do not save the change if the user lacks rights.
        /// </summary>
        /// <param name="toUpdate">Queue to update.</param>
        /// <exception cref="PaUserException">Thrown if the user lacks rights to change communities.</exception>
        public void Update(Queue toUpdate)
        {
            var existing = DbContext.Queues.Find(toUpdate.QueueId);
            if (null == existing) return;
            // A change of queue group is allowed only for a queue that will be a community hub and
            // has no assigned users; every other group change throws before anything is saved.
            if (toUpdate.QueueGroupId != existing.QueueGroupId)
            {
                // Moving a queue that still has users is refused whatever its hub setting, because
                // this check runs before the hub checks.
                if (existing.Users.Count > 0)
                {
                    throw new PaUserException(PaUserExceptionCode.CantMigrateCommunityWithAssignedUsers);
                }
                // The empty branch is the one permitted path: the group change falls through to
                // the save below.
                if (toUpdate.IsCommunityHub)
                {
                }
                else if (existing.IsCommunityHub)
                {
                    // The caller's object is reset to the stored group before the throw, so a
                    // caller that catches the exception holds the old group again.
                    toUpdate.QueueGroupId = existing.QueueGroupId;
                    throw new PaUserException(PaUserExceptionCode.CantMigrateHubToCommunity);
                }
                else
                {
                    throw new PaUserException(PaUserExceptionCode.CantChangeQueueGroup);
                }
            }
            // SetValues copies scalar properties from toUpdate onto the tracked entity, so only
            // changed columns are written and navigation collections stay as loaded.
            var current = DbContext.Entry(existing).CurrentValues;
            current.SetValues(toUpdate);
            DbContext.SaveChanges();
        }

        public void UpdateReleaseDate(int queueId)
        {
            var toUpdate = DbContext.Queues.Find(queueId);
            // When no queue has this ID, nothing is added, but SaveChanges still runs and saves
            // any other pending changes in the context.
            toUpdate?.BrareTras.Add(new QueueReleaseDate { QueueId = toUpdate.QueueId });
            DbContext.SaveChanges();
        }
        /// <summary>
        /// Delete a queue.
        /// </summary>
        /// <param name="queueId">ID of queue to delete.</param>
        public void Delete(int queueId)
        {
            var toRemove = DbContext.Queues.Find(queueId);
            if (null == toRemove) return;
            DbContext.QueueAliases.RemoveRange(DbContext.QueueAliases.Where(a => a.QueueId == queueId));
            DbContext.Queues.Remove(toRemove);
            DbContext.SaveChanges();
        }
        /// <summary>
        /// Create a queue alias.
        /// </summary>
        /// <param name="alias">Queue alias to save.</param>
        public void CreateAlias(QueueAlias alias)
        {
            DbContext.QueueAliases.Add(alias);
            DbContext.SaveChanges();
        }
        /// <summary>
        /// Delete a queue alias.
        /// </summary>
        /// <param name="printerId">ID of queue alias to delete.</param>
        public void DeleteAlias(int printerId)
        {
            var toRemove = DbContext.QueueAliases.Find(printerId);
            if (null == toRemove) return;
            DbContext.QueueAliases.Remove(toRemove);
            DbContext.SaveChanges();
        }
        #endregion

        #region Determining Route validity.

        /// <summary>
        /// Determine if the targeted queue is the target of any route.
        /// </summary>
        /// <param name="queueId">ID of target queue to investigate.</param>
        /// <returns>True if the indicated queue is the target of any route, false otherwise.</returns>
        public bool IsRouteDestination(int queueId)
        {
            return DbContext.QueueRoutes.Any(qrt => qrt.TargetQueueId == queueId);
        }

        /// <summary>
        /// Two queues are route compatible when they are the same queue, or when the first routes
        /// directly to the second and the second is not already the target of any route.
        /// </summary>
        public bool IsRouteCompatible(int firstQueueId, int secondQueueId)
        {
            if (firstQueueId == secondQueueId)
            {
                return true;
            }
            // The destination check runs first, so a second queue that is a route target gives
            // false even if the first queue itself routes to it.
            if (IsRouteDestination(secondQueueId))
            {
                return false;
            }
            // Only direct routes from the first queue are read; a chain of routes through a third
            // queue does not count.
            var destinationPaths = DbContext.QueueRoutes.Where(qrt => qrt.PhysicalQueueId == firstQueueId)
                    .Select(qrt => qrt.TargetQueueId).ToList();
            // Any returns false on an empty list, so the Count test changes nothing in the result.
            return destinationPaths.Count != 0 && destinationPaths.Any(id => id == secondQueueId);
        }
        #endregion

        #region Queue getters
        /// <summary>
        /// Find the queue for a given physical printer and minimum queue preferences.
        /// </summary>
        /// <param name="printerId">Physical printer ID.</param>
        /// <param name="minMatchOption">Minimum match option to search for.</param>
        /// <param name="deepLoad">Load navigation properties.</param>
        /// <returns></returns>
        public Queue GetByPhysicalPrinter(int printerId, PAQueueMatchOption minMatchOption, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues;
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            // The match option is compared as an int, so any option at or above the minimum enum
            // value qualifies. With several matches, the first row returned wins, since no
            // ordering is applied.
            return query.FirstOrDefault(queue => queue.PrinterId == printerId && queue.MatchOption >= (int)minMatchOption);
        }
        /// <summary>
        /// Find the queue for a given logical printer.
        /// </summary>
        /// <param name="printerId">Logical printer ID.</param>
        /// <param name="deepLoad">Load navigation properties.</param>
        /// <returns></returns>
        public Queue GetByLogicalPrinter(int printerId, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues;
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.FirstOrDefault(queue => queue.LogicalQueueId == printerId);
        }

        /// <summary>
        /// Search for a queue matching the spool name given, within the queues for the given queue server.
        /// </summary>
        /// <param name="serverId">ID of queue server holding queues that will be matched against spool name.</param>
        /// <param name="printSpoolName">Spool name to match against queues that match server.</param>
        /// <param name="deepLoad">Load navigation properties.</param>
        /// <returns></returns>
        public Queue GetBySpoolName(int serverId, string printSpoolName, bool deepLoad = false)
        {
            // Only the first queue matching both server and spool name is returned, so a duplicate
            // spool name on one server yields whichever row the database hands back first.
            IQueryable<Queue> query = DbContext.Queues;
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.FirstOrDefault(queue => queue.QueueServerId == serverId && queue.PrintSpoolName == printSpoolName);
        }

        public Queue Get(int queueId, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues;
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.FirstOrDefault(queue => queue.QueueId == queueId);
        }
        /// <summary>
        /// List queues accessible by a user.
        /// </summary>
        /// <param name="userId">User ID to retrieve queues for.</param>
        /// <param name="deepLoad">Load navigation properties.</param>
        /// <returns></returns>
        public List<Queue> ListForUser(int userId, bool deepLoad = false)
        {
            // Queues are reached through the user's QueueUsers rows, so a user with no assignments
            // gets an empty list, never null.
            IQueryable<Queue> query = DbContext.QueueUsers.Where(qu => qu.QmId == userId).Select(qu => qu.Queue);
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.ToList();
        }
        /// <summary>
        /// List queues belonging to a group.
        /// </summary>
        /// <param name="groupId">Group ID to look for.</param>
        /// <param name="deepLoad">Load navigation properties.</param>
        /// <returns></returns>
        public List<Queue> ListForGroup(int groupId, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues.Where(q => q.QueueGroupId == groupId);
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.ToList();
        }
        /// <summary>
        /// List Queues belonging to a server.
        /// </summary>
        /// <param name="queueServerId">Queue server ID to match.</param>
        /// <param name="changedSince">Time point after which queues must have been changed.</param>
        /// <param name="includeGroups">Whether or not to include resultant queue groups.</param>
        /// <param name="deepLoad">Whether or not to load navigation properties.</param>
        /// <returns></returns>
        public List<Queue> ListForServer(int queueServerId, DateTime? changedSince = null, bool includeGroups = false, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues.Where(q => q.QueueServerId == queueServerId);
            if (changedSince.HasValue)
            {
                // Queues with no modification date are always included, so a changed-since sync
                // also picks up rows that were never stamped.
                query = query.Where(q => !q.DateModified.HasValue || q.DateModified.Value >= changedSince);
            }
            if (includeGroups)
            {
                query = query.Include(q => q.QueueGroup);
            }
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.ToList();
        }
        /// <summary>
        /// List all queues in the database.
        /// </summary>
        /// <param name="includeGroups">Whether or not queue groups will be included.</param>
        /// <param name="deepLoad">Whether or not to load nav properties.</param>
        /// <returns></returns>
        public List<Queue> ListAll(bool includeGroups = false, bool deepLoad = false)
        {
            IQueryable<Queue> query = DbContext.Queues;
            if (includeGroups)
            {
                query = query.Include(q => q.QueueGroup);
            }
            if (deepLoad)
            {
                query = LoadAll(query);
            }
            return query.ToList();
        }
        /// <summary>
        /// List queues using a filter and paging clause.
        /// </summary>
        /// <param name="criteria">Search criteria for specifying a queue.</param>
        /// <param name="pageInfo">Paging options.</param>
        /// <param name="totalCount">Total number of items list of queues is filtered upon.</param>
        /// <param name="includeGroups">Whether or not queue groups should be retrieved.</param>
        /// <returns>Matching queues.</returns>
        public List<Queue> ListForSearch(QueueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool includeGroups = false)
        {
            IQueryable<Queue> queues = DbContext.Queues;
            if (includeGroups)
            {
                queues = queues.Include(q => q.QueueGroup);
            }
            queues = SearchQueues(queues, criteria);
            // The total is counted on the filtered query before paging, so it reports every match,
            // not just the current page; this costs a second round trip.
            var queueList = ListWithPaging(queues, pageInfo);
            totalCount = queues.Count();
            return queueList.ToList();
        }

        /// <summary>
        /// List queues that have been modified within a date range.
        /// </summary>
        /// <param name="dateModifiedStart">Earliest acceptable modification date.</param>
        /// <param name="dateModifiedEnd">Latest acceptable modification date.</param>
        /// <returns></returns>
        public List<Queue> ListModifiedQueues(DateTime dateModifiedStart, DateTime dateModifiedEnd)
        {
            // Both bounds are exclusive, so a queue modified exactly at the start or end time is
            // left out.
            IQueryable<Queue> queues = DbContext.Queues.Where(q => q.DateModified != null && q.DateModified > dateModifiedStart && q.DateModified < dateModifiedEnd);
            return queues.ToList();
        }
        /// <summary>
        /// List the aliases a queue responds to.
        /// </summary>
        /// <param name="queueId">ID of queue to list aliases for.</param>
        /// <returns></returns>
        public List<QueueAliasListItem> ListAliasesForQueue(int queueId)
        {
            IQueryable<QueueAliasListItem> items = DbContext.QueueAliases.Where(a => a.QueueId == queueId)
                .Select(a => new QueueAliasListItem { PhysicalPrinterId = a.PrinterId });
            return items.ToList();
        }
        /// <summary>
        /// Get counts of queues on an API Server.
        /// </summary>
        /// <param name="apiServerId">ID of queue server to get counts for.</param>
        /// <returns>Count of queues that are on the API Server.</returns>
        public List<QueueServer> ListServers()
        {
            return DbContext.QueueServers.ToList();
        }

        public int CountForServer(int apiServerId)
        {
            IQueryable<Queue> queues = DbContext.Queues;
            var result = 0;
            var server = DbContext.QueueServers.Find(apiServerId);
            if (null == server)
            {
                return result;
            }
            // Counts only queues on this server that send to an API queue and whose PrintReleases
            // value differs from the server's API server type. A missing server yields 0, not an
            // exception.
            queues =
                queues.Where(
                    q =>
                    q.QueueServerId == apiServerId && q.PrintReleases != (int)server.ApiServerType &&
                    q.SendTo == (int)PaQueueSendType.ApiQueue);
            result = queues.Count();
            return result;
        }

        public MobileQueue GetAsMobileById(int queueId)
        {
            IQueryable<Queue> query = DbContext.Queues.Where(queue => queue.QueueId == queueId);
            var queue = query.FirstOrDefault();
            var mobile = queue?.ToMobileQueue();
            return mobile;
        }

        public MobileQueue GetMobileByGoogleId(int serverId, string googleId)
        {
            IQueryable<Queue> query = DbContext.Queues
                .Where(queue => queue.GoogleId == googleId && queue.QueueServerId == serverId);
            var queue = query.FirstOrDefault();
            var mobile = queue?.ToMobileQueue();
            return mobile;
        }
        
        public List<MobileQueue> ListMobileGoogleForServer(int queueServerId)
        {
            IQueryable<Queue> query = DbContext.Queues.Where(queue => queue.QueueServerId == queueServerId && queue.GoogleId != null);
            var queues = query.ToList();
            var mobileQueues = queues.Select(q => q.ToMobileQueue()).ToList();
            return mobileQueues;
        }
        

        public List<MobileQueue> ListMobileGoogle()
        {
            IQueryable<Queue> query = DbContext.Queues.Where(queue => queue.GoogleId != null);
            var queues = query.ToList();
            var mobileQueues = queues.Select(q => q.ToMobileQueue()).ToList();
            return mobileQueues;
        }

        /// <summary>
        /// Clears the cloud-print registration on every queue and saves all of them in one
        /// SaveChanges.
        /// </summary>
        public void UpdateAllClearGoogle()
        {
            var existing =
                DbContext.Queues.ToList();
            foreach (var queue in existing)
            {
                ClearGoogle(queue);
            }
            DbContext.SaveChanges();
        }

        /// <summary>
        /// A queue the cloud registration reply names has no id yet: it is found by the spool name
        /// it was registered under. No queue is made for a name no queue has.
        /// </summary>
        public void UpdateGoogle(MobileQueue mobile)
        {
            var queue = mobile.QueueId > 0
                ? DbContext.Queues.FirstOrDefault(q => q.QueueId == mobile.QueueId)
                : DbContext.Queues.FirstOrDefault(q => q.PrintSpoolName == mobile.PrinterSpoolName);
            if (queue == null)
                return;
            queue.GoogleId = mobile.GoogleCloudPrinterId;
            queue.GoogleAdded = mobile.SupportsGoogleCloudPrint;
            queue.GoogleAutoCreated = mobile.GoogleCloudAutoCreated;
            queue.GoogleDeleteInProgress = mobile.GoogleCloudDeleteInProgress;
            queue.GoogleEula = mobile.GoogleCloudEula;
            queue.GoogleQueueName = mobile.GoogleCloudQueueName;
            DbContext.SaveChanges();
        }

        public void UpdateClearGoogleForServer(int serverId)
        {
            var existing =
                DbContext.Queues.Where(queue => queue.QueueServerId == serverId).ToList();
            foreach (var queue in existing)
            {
                ClearGoogle(queue);
            }
            DbContext.SaveChanges();
        }

        /// <summary>
        /// Resets every cloud-print field together, so a queue is never left half registered; the
        /// caller must save.
        /// </summary>
        private void ClearGoogle(Queue queue)
        {
            queue.GoogleAdded = false;
            queue.GoogleAuthToken = null;
            queue.GoogleId = null;
            queue.GoogleOwner = null;
            queue.GoogleToken = null;
            queue.GoogleAutoCreated = false;
            queue.GoogleDeleteInProgress = false;
            queue.GoogleEula = null;
            queue.GoogleQueueName = null;
        }

        /// <summary>
        /// Eager-loads the navigation properties used by deep loads. Each Include widens the
        /// generated join, so only callers that pass deepLoad pay for it.
        /// </summary>
        private IQueryable<Queue> LoadAll(IQueryable<Queue> queues)
        {
            queues = queues.Include(q => q.VdRelease)
                .Include(q => q.QueueOwner)
                .Include(q => q.QueueGroup)
                .Include(q => q.QueueServer)
                .Include(q => q.Logical2Physical)
                .Include(q => q.QueueAssignments)
                .Include(q => q.GooglePrintPdfSubmitters)
                .Include(q => q.QueueAliases)
                .Include(q => q.QueueRoutes)
                .Include(q => q.QueueRouteSources)
                .Include(q => q.QueueSecurity);
            return queues;
        }
        #endregion

        #region Remote PrintService Users

        public List<QueueRemotePrintServiceUsers> GetAllRemotePrintServiceUsers(int queueId, int userId = 0, DateTime? modifiedTime = null)
        {
            IQueryable<QueueRemotePrintServiceUsers> query = DbContext.QueueRemotePrintServiceUsers;
            query = query.Where(queueRps => queueRps.QueueId == queueId);
            // A userId of 0 or less means no user filter. A null modifiedTime means no date
            // filter, and a non-null time is an inclusive lower bound.
            if (userId > 0)
            {
                query = query.Where(queueRps => queueRps.RemotePrintServiceUser.UserId == userId);
            }
            if (modifiedTime.HasValue)
            {
                query = query.Where(queueRps => queueRps.Date >= modifiedTime);
            }
            return query.ToList();
        }

        public List<QueueRemotePrintServiceUserItem> ListDistinctRemotePrintServiceUsers(int queueId, PaQueueRemotePrintServiceUsersType? type = null)
        {
            IQueryable<QueueRemotePrintServiceUsers> query = DbContext.QueueRemotePrintServiceUsers.Where(n => n.QueueId == queueId);
            if (type.HasValue)
            {
                query = query.Where(n => n.Type == type.Value);
            }
            // The user row is included so that grouping and the projection below can read it
            // without further lazy queries.
            var all = query.Include(n => n.RemotePrintServiceUser).ToList();
            // Grouping by the user entity collapses several assignment rows, such as one per type,
            // into one item per user. The first row of each group supplies the IDs.
            var reduced = all.GroupBy(rps => rps.RemotePrintServiceUser).Select(grp => grp.First()).ToList();
            return reduced.Select(rps => new QueueRemotePrintServiceUserItem
            {
                RemotePrintServiceUserId = rps.RemotePrintServiceUserId,
                RemotePrintServiceId = rps.RemotePrintServiceUser.RemotePrintServiceType.RemotePrintServiceTypeId,
                RemotePrintServiceName = rps.RemotePrintServiceUser.RemotePrintServiceType.Name,
                AccountName = rps.RemotePrintServiceUser.Name,
            }).ToList();
        }

        public void AddRemotePrintServiceUser(QueueRemotePrintServiceUsers toAdd)
        {
            DbContext.QueueRemotePrintServiceUsers.Add(toAdd);
            DbContext.SaveChanges();
        }

        public void RemoveRemotePrintServiceUser(QueueRemotePrintServiceUsers user)
        {
            // The entity is the stored row of the same key (a row read by another context is
            // not tracked by this one); a row already gone is left.
            var stored = DbContext.QueueRemotePrintServiceUsers.Find(user.QueueRemotePrintServiceUsersId);
            if (stored == null) return;
            DbContext.QueueRemotePrintServiceUsers.Remove(stored);
            DbContext.SaveChanges();
        }

        public List<RemotePrintServiceUser> ListRemotePrintServiceUsers(string text)
        {
            var lower = (text ?? "").ToLower();
            IQueryable<RemotePrintServiceUser> query = DbContext.Set<RemotePrintServiceUser>().Include(u => u.RemotePrintServiceType);
            if (lower != "")
                query = query.Where(u => u.Name.ToLower().Contains(lower));
            return query.OrderBy(u => u.Name).ToList();
        }

        #endregion
    }
}
