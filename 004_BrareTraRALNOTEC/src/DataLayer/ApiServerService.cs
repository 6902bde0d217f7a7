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
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        public ApiServerService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public ApiServerService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        private T Read<T>(Func<IApiServerRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        /// <summary>
        /// Stores the server when it passed its checks.
        /// </summary>
        private ValidateResult Save(ValidateResult validateResult, ApiServer server, Action<IApiServerRepository> write)
        {
            if (!validateResult.Success)
                return validateResult;
            server.DateModified = DateTime.Now;
            _unitOfWorkFactory.Write(_repositoryFactory, write);
            validateResult.SavedId = server.ApiServerId;
            return validateResult;
        }

        /// <summary>
        /// Creates a new server API entity.
        /// </summary>
        /// <param name="toAdd"></param>
        public ValidateResult CreateServer(ApiServer toAdd)
        {
            // A new server gets an identifier of its own; a taken identifier or host is refused.
            var validateResult = toAdd.Validate() ?? new ValidateResult();
            if (toAdd.ServerIdentifier == Guid.Empty)
                toAdd.ServerIdentifier = Guid.NewGuid();
            if (Read(repo => repo.GetByIdentifier(toAdd.ServerIdentifier, false)) != null)
                validateResult.AddError("The specified Machine Identifier already exists.", "MachineIdentifier");
            if (Read(repo => repo.GetByHost(toAdd.Host, false)) != null)
                validateResult.AddError("The specified HostName already exists.", "MachineName");
            return Save(validateResult, toAdd, repo => repo.Create(toAdd));
        }

        /// <summary>
        /// Updates an existing API Server entity.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult UpdateServer(ApiServer toUpdate)
        {
            var validateResult = toUpdate.Validate() ?? new ValidateResult();
            if (Read(repo => repo.GetById(toUpdate.ApiServerId, false)) == null)
                validateResult.AddError("The Server passed in is not a valid Server.", "Server");
            return Save(validateResult, toUpdate, repo => repo.Update(toUpdate));
        }

        /// <summary>
        /// Delete a server from the database.
        /// </summary>
        /// <param name="serverId"></param>
        public ValidateResult DeleteServer(int serverId)
        {
            _unitOfWorkFactory.Write<IApiServerRepository>(_repositoryFactory, repo => repo.Delete(serverId));
            return new ValidateResult { SavedId = serverId };
        }

        /// <summary>
        /// Retrieves a server by host name.
        /// </summary>
        /// <param name="hostName"></param>
        public ApiServer GetServer(string hostName)
        {
            return Read(repo => repo.GetByHost(hostName, false));
        }

        /// <summary>
        /// Gets the specified server.
        /// </summary>
        /// <param name="serverId"></param>
        public ApiServer GetServer(int serverId)
        {
            return Read(repo => repo.GetById(serverId, false));
        }
        /// <summary>
        /// Identifier-based overload; the compiler picks between the string, int and Guid overloads
        /// by the argument's static type.
        /// </summary>
        public ApiServer GetServer(Guid serverIdentifier)
        {
            return Read(repo => repo.GetByIdentifier(serverIdentifier, false));
        }

        /// <summary>
        /// Gets all servers with their queues
        /// </summary>
        /// <returns>servers</returns>
        public List<ApiServer> GetServers()
        {
            return Read(repo => repo.ListAll(false));
        }

        /// <summary>
        /// Gets all servers as an answer holding a list of its own
        /// </summary>
        public APIResult<List<ApiServer>> GetAll()
        {
            return new APIResult<List<ApiServer>>(System.Net.HttpStatusCode.OK, data: new List<ApiServer>(GetServers()));
        }

        /// <summary>
        /// Gets secure encrypted info
        /// </summary>
        /// <param name="apiServerId"></param>
        /// <returns></returns>
        public ApiServerSecureInfo GetSecureInfo(int apiServerId)
        {
            // How many queues the server holds and how many held jobs wait on them for release.
            return new ApiServerSecureInfo
            {
                NumQueues = _unitOfWorkFactory.Read(_repositoryFactory, (IQueueRepository repo) => repo.ListForServer(apiServerId).Count),
                NumUnreleasedSecureJobs = _unitOfWorkFactory.Read(_repositoryFactory, (ISecureJobRepository repo) => repo.CountWaitingReleaseForServer(apiServerId))
            };
        }

    }
}
