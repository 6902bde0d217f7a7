/*
 * Stores and reads API server records: creating, renaming, deleting and looking up servers,
 * listing them with job counts, and fetching a server's secure-info row. Every method opens a unit
 * of work named PaRepositoryFactory.PaUnitOfWorkName and creates its repository inside that using
 * block. The write methods report their outcome through a ValidateResult that holds validation
 * errors and the affected server id, rather than throwing on duplicates. Creating a server also
 * inserts its ApiServerSecureInfo row, which GetSecureInfo later reads by ApiServerId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util.DataLayer;
using BrareTra.RALNOTEC.Util.Caching;
using System;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class ApiServerService : IApiServerService
    {
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// The factories are set only here, so every method in this class works through
        /// PaUnitOfWorkFactory and PaRepositoryFactory.
        /// </summary>
        public ApiServerService()
        {
            //if for some reason factories are not passed in use default
            _unitOfWorkFactory = new PaUnitOfWorkFactory();
            _repositoryFactory = new PaRepositoryFactory();
        }

        /// <summary>
        /// Creates the server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        public ValidateResult CreateServer(ApiServer toAdd)
        {
            // Model validation runs first, and a failure returns before any database work, so
            // invalid input never reaches the duplicate checks.
            ValidateResult validateResult = toAdd.Validate();
            if (validateResult.ValidationSucceeded == false)
            {
                return validateResult;
            }

            // A missing identifier gets a fresh Guid before the unit of work opens, so the
            // identifier duplicate check below also runs for servers that arrived without one.
            if (!toAdd.ApiServerIdentifier.HasValue)
                toAdd.ApiServerIdentifier = Guid.NewGuid();
                 
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();                

                if (toAdd.ApiServerIdentifier.HasValue)
                {
                    // Both duplicate checks run before the decision, so input that clashes on
                    // identifier and on host name gets two errors in one result.
                    if (repo.Exists(a => a.ApiServerIdentifier == toAdd.ApiServerIdentifier))
                        validateResult.AddValidationError(ValidationErrorType.SaveFailed, "MachineIdentifier", "The specified Machine Identifier already exists.");
                }

                if (repo.Exists(a => a.HostName == toAdd.HostName))
                    validateResult.AddValidationError(ValidationErrorType.SaveFailed, "MachineName", "The specified HostName already exists.");

                if (validateResult.ValidationSucceeded == false)
                {
                    return validateResult;
                }
                
                // createdServer carries the ApiServerId assigned by the insert, and both the
                // returned key and the ApiServerSecureInfo row below depend on it.
                var createdServer = repo.Insert(toAdd);

                validateResult.AddKeyIfNotExists(createdServer.ApiServerId);

                //Create the secure info for the apiserver
                repo.ExecSqlCommand("INSERT INTO ApiServerSecureInfo (ApiServerId) VALUES (" + createdServer.ApiServerId + ")");


                validateResult.AddKeyIfNotExists(createdServer.ApiServerId);
            }

            return validateResult;
        }

        /// <summary>
        /// Updates the server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        public ValidateResult UpdateServer(ApiServer toUpdate)
        {
            // Unlike create, a validation failure does not stop the lookup; it is checked only
            // after the stored server is found, and the key is added first so even failing results
            // carry the id.
            ValidateResult validateResult = toUpdate.Validate();
            
            validateResult.AddKeyIfNotExists(toUpdate.ApiServerId);

            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();

                ApiServer originalServer = repo.Find(toUpdate.ApiServerId);
                if (toUpdate.ApiServerId != originalServer.ApiServerId)
                {
                    validateResult.AddValidationError(ValidationErrorType.SaveFailed, "Server", "The Server passed in is not a valid Server.");
                    return validateResult;
                }

                if (validateResult.ValidationSucceeded == false)
                    return validateResult;

                // Only Name is copied, so HostName, the identifier and every other stored value
                // stay as they were.
                originalServer.Name = toUpdate.Name;

                repo.Update(originalServer);

                validateResult.AddKeyIfNotExists(originalServer.ApiServerId);
            }

            return validateResult;
        }

        /// <summary>
        /// Deletes the server.
        /// </summary>
        /// <param name="Serverid">The server id.</param>
        /// <returns></returns>
        public ValidateResult DeleteServer(int serverId)
        {
            // No errors are ever added here, so the result only carries serverId as its key.
            ValidateResult validateResult = new ValidateResult();
            
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();

                ApiServer originalServer = repo.Find(serverId);
                repo.Delete(originalServer);

                validateResult.AddKeyIfNotExists(serverId);
            }
            
            return validateResult;
        }

        /// <summary>
        /// Gets a specific server.
        /// </summary>
        /// <param name="hostName">The hostname.</param>
        /// <returns></returns>
        public ApiServer GetServer(string hostName)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();

                // SingleOrDefault gives null when no server has this host name and throws when
                // more than one does; CreateServer's host-name check keeps the rows it creates
                // unique.
                return repo
                    .Where(a => a.HostName == hostName)
                    .SingleOrDefault();
            }
        }

        /// <summary>
        /// Gets a specific server.
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <returns></returns>
        public ApiServer GetServer(int serverId)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();

                return repo.Find(serverId);
            }
        }

        /// <summary>
        /// Gets a specific server.
        /// </summary>
        /// <param name="serverIdentifier">The server id.</param>
        /// <returns></returns>
        public ApiServer GetServer(Guid serverIdentifier)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServer> repo = _repositoryFactory.New<ApiServer>();

                // Same null-or-one rule as the host-name lookup, keyed on the identifier that
                // CreateServer assigns or checks.
                return repo
                    .Where(a => a.ApiServerIdentifier == serverIdentifier)
                    .SingleOrDefault();
            }
        }

        /// <summary>
        /// Returns all servers.
        /// </summary>
        /// <returns></returns>
        public List<ApiServer> GetServers()
        {
            // The query is handed to MemCache.GetQuarterHourCache under the key
            // "pravg-api-servers"; nothing in this class clears that key when servers are created,
            // renamed or deleted.
            return MemCache.GetQuarterHourCache("pravg-api-servers", () =>
            {
                using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
                {
                    // Job is joined twice, which multiplies the rows for each server, hence
                    // count(distinct). Example: a server with 5 jobs, 2 of them queues, yields 5 ×
                    // 2 = 10 joined rows, and the distinct counts give JobCount 5 and QueueCount
                    // 2. A server with no jobs gets 0 and 0, because the NULLs from the left joins
                    // are not counted. The group-by names the apiserver columns so that each
                    // output row is one server.
                    var query = @"select 
	                    api.*,
	                    count(distinct j.JobId) as 'JobCount',
	                    count(distinct q.JobId) as 'QueueCount'
                    from apiserver api
	                    left join Job j
		                    on j.ApiServerId = api.ApiServerId
	                    left join job q
		                    on api.ApiServerId = q.ApiServerId and q.IsQueue = 1
                    group by api.ApiServerId, api.Name, api.HostName, api.IsActive, api.OcrMinWidth, api.OcrMaxWidth, api.ApiServerIdentifier;";
                    return _repositoryFactory
                        .New<ApiServer>()
                        .ExecSqlQuery<ApiServer>(query).ToList();
                }                
            });
        }

        public ApiServerSecureInfo GetSecureInfo(int apiServerId)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<ApiServerSecureInfo> repo = _repositoryFactory.New<ApiServerSecureInfo>();

                // FirstOrDefault returns null when the server has no secure-info row; CreateServer
                // adds one for each server it creates.
                return repo.Where(c => c.ApiServerId == apiServerId).FirstOrDefault();

            }
        }
    }

}
