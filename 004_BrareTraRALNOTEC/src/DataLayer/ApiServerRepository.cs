using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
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

    /// <summary>
    /// Each method opens its own context and disposes it before returning, so returned entities are
    /// detached; lazy navigation such as Queues cannot be loaded afterwards.
    /// </summary>
    internal class ApiServerRepository : BaseRepository<ApiServer>, IApiServerRepository
    {
        public void Create(ApiServer toCreate)
        {
            using (var _db = new BrareTraEntities())
            {
                _db.ApiServers.Add(toCreate);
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
                _db.ApiServers.Remove(_db.ApiServers.Find(serverId));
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
                    return _db.ApiServers.Where(s => s.IsQueueServer).FirstOrDefault(s => s.ServerName == serverName);
                // Host names are not known to be unique here; only the first match is returned.
                return _db.ApiServers.FirstOrDefault(s => s.ServerName == serverName);
            }
        }

        public ApiServer GetById(int serverId, bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                if (queueServerOnly)
                    return _db.ApiServers.Where(s => s.IsQueueServer).FirstOrDefault(s => s.ServerId == serverId);
                return _db.ApiServers.FirstOrDefault(s => s.ServerId == serverId);
            }
        }

        public ApiServer GetByIdentifier(Guid serverIdentifier, bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                if (queueServerOnly)
                    return _db.ApiServers.Where(s => s.IsQueueServer).FirstOrDefault(s => s.ServerIdentifier == serverIdentifier);
                return _db.ApiServers.FirstOrDefault(s => s.ServerIdentifier == serverIdentifier);
            }
        }

        public ApiServer GetByQueueId(int queueId)
        {
            using (var _db = new BrareTraEntities())
            {
                // Matches a server through its Queues collection; if several servers list the
                // queue, whichever the database returns first wins.
                return _db.ApiServers.FirstOrDefault(s => s.Queues.Any(q => q.QueueId == queueId));
            }
        }

        public List<ApiServer> ListAll(bool queueServerOnly)
        {
            using (var _db = new BrareTraEntities())
            {
                // ToList runs the query before the context is disposed; returning the IQueryable
                // would fail on use.
                if (queueServerOnly)
                    return _db.ApiServers.Where(s => s.IsQueueServer).ToList();
                return _db.ApiServers.ToList();
            }
        }
    }
}
