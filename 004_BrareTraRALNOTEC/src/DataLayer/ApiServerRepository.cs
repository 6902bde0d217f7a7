using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
#if API_SERVER_REPOSITORY_OTHER_VERSION
    // another version of IApiServerRepository (on an IBaseRepository no part holds); 001's is built
    interface IApiServerRepository : IBaseRepository<ApiServer>
    {
        void Create(ApiServer toCreate);
        void Update(ApiServer toUpdate);
        void Delete(int serverId);

        ApiServer GetByHost(string serverName, bool queueServerOnly);
        ApiServer GetById(int serverId, bool queueServerOnly);
        ApiServer GetByIdentifier(Guid serverIdentifier, bool queueServerOnly);
        ApiServer GetByQueueId(int queueId);
        List<ApiServer> ListAll(bool queueServerOnly);
    }
#endif

    /// <summary>
    /// Each method opens its own context and disposes it before returning, so returned entities are
    /// detached; lazy navigation such as Queues cannot be loaded afterwards.
    /// </summary>
    internal class ApiServerRepository : BaseRepository<ApiServer>, IApiServerRepository
    {
        public ApiServerRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(ApiServer toCreate)
        {
            using (var _db = new BrareTraEntities())
            {
                _db.QueueServers.Add(toCreate);
                _db.SaveChanges();
            }
        }

        public void Update(ApiServer toUpdate)
        {
            using (var _db = new BrareTraEntities())
            {
                // Marking the whole entity Modified writes every mapped column, so a partly filled
                // object overwrites stored values with its defaults.
                _db.Entry(toUpdate).State = EntityState.Modified;
                _db.SaveChanges();
            }
        }

        public void Delete(int serverId)
        {
            using (var _db = new BrareTraEntities())
            {
                // Find returns null for an unknown id, and Remove then throws rather than doing
                // nothing.
                _db.QueueServers.Remove(_db.QueueServers.Find(serverId));
                _db.SaveChanges();
            }
        }

        public ApiServer GetByHost(string serverName, bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                // The IsQueueServer filter runs in the same query, so a matching non-queue server
                // yields null rather than being skipped to another record.
                if (queueServerOnly)
                    return _db.QueueServers.Where(s => s.IsQueueServer).FirstOrDefault(s => s.Host == serverName);
                // Host names are not known to be unique here; only the first match is returned.
                return _db.QueueServers.FirstOrDefault(s => s.Host == serverName);
            }
        }

        public ApiServer GetById(int serverId, bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                if (queueServerOnly)
                    return _db.QueueServers.Where(s => s.IsQueueServer).FirstOrDefault(s => s.ApiServerId == serverId);
                return _db.QueueServers.FirstOrDefault(s => s.ApiServerId == serverId);
            }
        }

        public ApiServer GetByIdentifier(Guid serverIdentifier, bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                // compared as read: the SQLite provider stores a Guid as a blob and binds it as text in a query
                if (queueServerOnly)
                    return _db.QueueServers.Where(s => s.IsQueueServer).AsEnumerable().FirstOrDefault(s => s.ServerIdentifier == serverIdentifier);
                return _db.QueueServers.AsEnumerable().FirstOrDefault(s => s.ServerIdentifier == serverIdentifier);
            }
        }

        public ApiServer GetByQueueId(int queueId)
        {
            using (var _db = new BrareTraEntities())
            {
                // Matches the server the queue is on.
                return _db.QueueServers.FirstOrDefault(s => _db.Queues.Any(q => q.QueueId == queueId && q.QueueServerId == s.ApiServerId));
            }
        }

        public List<ApiServer> ListAll(bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                // ToList runs the query before the context is disposed; returning the IQueryable
                // would fail on use.
                if (queueServerOnly)
                    return _db.QueueServers.Where(s => s.IsQueueServer).ToList();
                return _db.QueueServers.ToList();
            }
        }
    }
}
