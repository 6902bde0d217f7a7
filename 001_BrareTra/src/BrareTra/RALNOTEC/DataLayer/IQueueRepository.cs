using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
// the queue server is the API server it runs on (table QueueServer)
using QueueServer = BrareTra.RALNOTEC.Models.ApiServer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Stores queues, their aliases, their Google mobile queues, and their remote print service
    /// users.
    /// </summary>
    public interface IQueueRepository
    {
        void Create(Queue toCreate);

        void Update(Queue toUpdate);

        /// <summary>
        /// Updates the stored release date of the queue.
        /// </summary>
        void UpdateReleaseDate(int queueId);

        void Delete(int queueId);

        void CreateAlias(QueueAlias toCreate);

        /// <summary>
        /// Aliases are deleted by printer id, not by alias id.
        /// </summary>
        void DeleteAlias(int printerId);

        Queue Get(int queueId, bool deepLoad = false);

        /// <summary>
        /// minMatchOption sets the lowest match quality that is accepted when linking a physical
        /// printer to a queue.
        /// </summary>
        Queue GetByPhysicalPrinter(int printerId, PAQueueMatchOption minMatchOption, bool deepLoad = false);

        Queue GetByLogicalPrinter(int printerId, bool deepLoad = false);

        /// <summary>
        /// A spool name is looked up within one server.
        /// </summary>
        Queue GetBySpoolName(int serverId, string printSpoolName, bool deepLoad = false);


        bool IsRouteDestination(int queueId);

        /// <summary>
        /// Checks whether two queues can be linked by a route.
        /// </summary>
        bool IsRouteCompatible(int firstQueueId, int secondQueueId);

        bool ExistsAny();

        /// <summary>
        /// Checks whether a card reader that collides with the edited queue already exists.
        /// </summary>
        bool CardReaderExists(Queue editQueue);

        List<Queue> ListForUser(int userId, bool deepLoad = false);

        /// <summary>
        /// changedSince limits the list to queues changed since that time; null returns all of
        /// them.
        /// </summary>
        List<Queue> ListForServer(int queueServerId, DateTime? changedSince = null, bool includeGroups = false, bool deepLoad = false);

        /// <summary>
        /// Returns a list of Route Source queues that belong to the specified group.
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        List<Queue> ListForGroup(int groupId, bool deepLoad = false);


        List<Queue> ListAll(bool includeGroups = false, bool deepLoad = false);

        /// <summary>
        /// totalCount is the full number of matches, not the size of the returned page.
        /// </summary>
        List<Queue> ListForSearch(QueueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool includeGroups = false);

        /// <summary>
        /// Lists queues modified between the start and end times.
        /// </summary>
        List<Queue> ListModifiedQueues(DateTime dateModifiedStart, DateTime dateModifiedEnd);

        List<QueueAliasListItem> ListAliasesForQueue(int queueId);

        /// <summary>
        /// Returns the total number of queues that belong specifically to a Queue Server. This
        /// number does not include the Server Cluster Queue group that the server belonged to.
        /// </summary>
        /// <returns></returns>
        int CountForServer(int queueServerId);

        List<QueueServer> ListServers();


        List<MobileQueue> ListMobileGoogleForServer(int queueServerId);

        List<MobileQueue> ListMobileGoogle();

        /// <summary>
        /// Writes a mobile queue's Google registration on its queue (by id, else by spool name).
        /// </summary>
        void UpdateGoogle(MobileQueue mobile);

        /// <summary>
        /// A Google id is looked up within one server.
        /// </summary>
        MobileQueue GetMobileByGoogleId(int queueServerId, string googleId);

        MobileQueue GetAsMobileById(int queueId);

        /// <summary>
        /// Clears the Google data on every queue; UpdateClearGoogleForServer does the same for one
        /// server.
        /// </summary>
        void UpdateAllClearGoogle();

        void UpdateClearGoogleForServer(int serverId);

        /// <summary>
        /// A userId of 0 and a null modifiedTime leave the list without that filter.
        /// </summary>
        List<QueueRemotePrintServiceUsers> GetAllRemotePrintServiceUsers(int queueId, int userId = 0,
            DateTime? modifiedTime = null);

        /// <summary>
        /// A null type lists the distinct users of every type.
        /// </summary>
        List<QueueRemotePrintServiceUserItem> ListDistinctRemotePrintServiceUsers(int queueId,
           PaQueueRemotePrintServiceUsersType? type = null);

        void AddRemotePrintServiceUser(QueueRemotePrintServiceUsers toAdd);

        void RemoveRemotePrintServiceUser(QueueRemotePrintServiceUsers toRemove);

        /// <summary>
        /// The remote print service accounts whose name holds the text (any case).
        /// </summary>
        List<RemotePrintServiceUser> ListRemotePrintServiceUsers(string text);
    }
}
