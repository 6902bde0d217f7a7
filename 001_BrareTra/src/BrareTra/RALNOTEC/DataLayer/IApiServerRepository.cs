using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Every lookup here returns null when nothing is found; ListAll returns an empty list instead.
    /// </summary>
    public interface IApiServerRepository
    {
        /// <summary>
        /// creates a server object in the database
        /// </summary>
        /// <param name="toCreate">the server object to create</param>
        void Create(ApiServer toCreate);

        /// <summary>
        /// updates a server object in the database
        /// </summary>
        /// <param name="toUpdate">the server object to update</param>
        void Update(ApiServer toUpdate);

        /// <summary>
        /// deletes a server from the database
        /// </summary>
        /// <param name="serverId">ID of the server to delete</param>
        void Delete(int serverId);

        /// <summary>
        /// gets the ApiServer by its host string
        /// </summary>
        /// <param name="serverName">the server</param>
        /// <param name="queueServerOnly">whether or not we should return the server only if it is a queue server</param>
        /// <returns>the ApiServer object or null if the host is not found</returns>
        ApiServer GetByHost(string serverName, bool queueServerOnly);

        /// <summary>
        /// gets the ApiServer by its unique ID
        /// </summary>
        /// <param name="serverId">ID of the server to get</param>
        /// <param name="queueServerOnly">whether or not we should return the server only if it is a queue server</param>
        /// <returns>the ApiServer object or null if the ID is not found</returns>
        ApiServer GetById(int serverId, bool queueServerOnly);

        /// <summary>
        /// gets the ApiServer by its unique guid
        /// </summary>
        /// <param name="serverIdentifier">Guid of the server</param>
        /// <param name="queueServerOnly">whether or not we should return the server only if it is a queue server</param>
        /// <returns>the ApiServer object or null if the identifier is not found</returns>
        ApiServer GetByIdentifier(Guid serverIdentifier, bool queueServerOnly);

        /// <summary>
        /// gets the ApiServer managing a queue
        /// </summary>
        /// <param name="queueId">ID of the queue managed by the server to find</param>
        /// <returns>the ApiServer object or null if there is not a server managing the queue</returns>
        ApiServer GetByQueueId(int queueId);

        /// <summary>
        /// gets a list of all api servers
        /// </summary>
        /// <param name="queueServerOnly">whether or not we should return the server only if it is a queue server</param>
        /// <returns>the List of ApiServer objects or an empty list if there are no servers</returns>
        List<ApiServer> ListAll(bool queueServerOnly);
    }
}
