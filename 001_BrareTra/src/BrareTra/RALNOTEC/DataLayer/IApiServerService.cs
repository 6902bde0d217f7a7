using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Write methods report validation failure through ValidateResult; lookups return null when
    /// nothing is found.
    /// </summary>
    public interface IApiServerService
    {
        /// <summary>
        /// creates a server object in the database
        /// </summary>
        /// <param name="toAdd">the validated server object to create</param>
        /// <returns>ValidateResult that indicates success or failure</returns>
        ValidateResult CreateServer(ApiServer toAdd);

        /// <summary>
        /// updates a server object in the database
        /// </summary>
        /// <param name="toUpdate">the validated server object to update</param>
        /// <returns>ValidateResult that indicates success or failure</returns>
        ValidateResult UpdateServer(ApiServer toUpdate);

        /// <summary>
        /// deletes a server from the database
        /// </summary>
        /// <param name="serverId">ID of the server to delete</param>
        /// <returns>ValidateResult that indicates success or failure</returns>
        ValidateResult DeleteServer(int serverId);

        /// <summary>
        /// gets the ApiServer by its unique ID
        /// </summary>
        /// <param name="serverId">ID of the server to get</param>
        /// <returns>the ApiServer object or null if the ID is not found</returns>
        ApiServer GetServer(int serverId);

        /// <summary>
        /// gets the ApiServer by its unique guid
        /// </summary>
        /// <param name="serverIdentifier">Guid of the server</param>
        /// <returns>the ApiServer object or null if the identifier is not found</returns>
        ApiServer GetServer(Guid serverIdentifier);

        /// <summary>
        /// gets the ApiServer by its host string
        /// </summary>
        /// <param name="hostName">the server</param>
        /// <returns>the ApiServer object or null if the host is not found</returns>
        ApiServer GetServer(string hostName);

        /// <summary>
        /// gets a list of all api servers
        /// </summary>
        /// <returns>the List of ApiServer objects or an empty list if there are no servers</returns>
        List<ApiServer> GetServers();

        /// <summary>
        /// every api server, as an answer whose Data is a list of its own (the caller may sort it)
        /// </summary>
        APIResult<List<ApiServer>> GetAll();
        
        /// <summary>
        /// gets a ApiServerSecureInfo structure containing more secure information about a server than ApiServer.
        /// For use between servers.
        /// </summary>
        /// <param name="serverId">ID of the server to get</param>
        /// <returns>the ApiServerSecureInfo object or null if the ID is not found</returns>
        ApiServerSecureInfo GetSecureInfo(int serverId);
    }
}
