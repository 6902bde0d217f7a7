#region usings

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

#endregion

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Server API services.
    /// </summary>
    public class ApiServerService : IApiServerService
    {
        /// <summary>
        /// No constructor in this class assigns these fields, so both stay null for the lifetime of
        /// an instance.
        /// </summary>
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Creates a new server API entity.
        /// </summary>
        /// <param name="toAdd"></param>
        public ValidateResult CreateServer(ApiServer toAdd)
        {
            // Returns null rather than a ValidateResult, so callers must handle null before
            // reading any validation outcome.
            return null;
        }

        /// <summary>
        /// Updates an existing API Server entity.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult UpdateServer(ApiServer toUpdate)
        {
            return null;
        }

        /// <summary>
        /// Delete a server from the database.
        /// </summary>
        /// <param name="serverId"></param>
        public ValidateResult DeleteServer(int serverId)
        {
            return null;
        }

        /// <summary>
        /// Retrieves a server by host name.
        /// </summary>
        /// <param name="hostName"></param>
        public ApiServer GetServer(string hostName)
        {
            // Returns null for any host name, including null or empty.
            return null;
        }

        /// <summary>
        /// Gets the specified server.
        /// </summary>
        /// <param name="serverId"></param>
        public ApiServer GetServer(int serverId)
        {
            return null;
        }
        /// <summary>
        /// Identifier-based overload; the compiler picks between the string, int and Guid overloads
        /// by the argument's static type.
        /// </summary>
        public ApiServer GetServer(Guid serverIdentifier)
        {
            return null;
        }

        /// <summary>
        /// Gets all servers with their queues
        /// </summary>
        /// <returns>servers</returns>
        public List<ApiServer> GetServers()
        {
            // Returns null, not an empty list, so enumerating the result without a null check
            // throws.
            return null;
        }

        /// <summary>
        /// Gets secure encrypted info
        /// </summary>
        /// <param name="apiServerId"></param>
        /// <returns></returns>
        public ApiServerSecureInfo GetSecureInfo(int apiServerId)
        {
            // Returns null for any id, so callers reading secure info must handle null.
            return null;
        }

    }
}
