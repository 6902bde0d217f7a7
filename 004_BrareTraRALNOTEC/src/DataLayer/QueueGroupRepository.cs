using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using NLog;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Queue groups (table QueueGroup): a queue belongs to one group through its QueueGroupId, so a
    /// group's members are the queues that name it and there is one kind of group.
    /// </summary>
    class QueueGroupRepository : BaseRepository<QueueGroup>, IQueueGroupRepository
    {
        public QueueGroupRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(QueueGroup toCreate)
        {
            var db = DbContext;
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering Create method.");
            CheckName(toCreate.Name);
            logger.Debug("Running create method.");
            db.Set<QueueGroup>().Add(toCreate);
            db.SaveChanges();
            logger.Debug("Finished create method.");
            logger.Info("Group {0} has been created.", toCreate.Name);
        }

        public void Update(QueueGroup toUpdate)
        {
            var db = DbContext;
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering Update method.");
            var record = db.Set<QueueGroup>()
                .SingleOrDefault(b => b.QueueGroupId == toUpdate.QueueGroupId);
            // A record that does not exist is reported instead of an update of nothing.
            if (record == null)
                throw new ArgumentException($"No group found with ID {toUpdate.QueueGroupId}.", nameof(toUpdate.QueueGroupId));
            CheckName(toUpdate.Name);
            record.Name = toUpdate.Name;
            logger.Debug("Running Update method.");
            db.SaveChanges();
            logger.Debug("Finished update method.");
            logger.Info("Queue {0} has been updated.", toUpdate.Name);
        }

        public void Delete(int groupId)
        {
            var db = DbContext;
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering Delete method.");
            var record = db.Set<QueueGroup>().SingleOrDefault(b => b.QueueGroupId == groupId);
            if (record == null)
                throw new ArgumentException($"No group found with ID {groupId}.", nameof(groupId));
            logger.Debug("Running Delete method.");
            db.Set<QueueGroup>().Remove(record);
            db.SaveChanges();
            logger.Debug("Finished Delete method.");
            // The record's Name is still readable after removal because the tracked object
            // stays in memory.
            logger.Info("Queue {0} has been deleted.", record.Name);
        }

        public QueueGroup Get(int groupId, bool deepLoad = false)
        {
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering Get method.");
            // An unknown ID gives null rather than an exception, unlike GetForQueueAndType.
            return DbContext.Set<QueueGroup>().AsNoTracking().SingleOrDefault(b => b.QueueGroupId == groupId);
        }

        /// <summary>
        /// The group the queue belongs to (groups are of one type here); a queue that is not
        /// stored is reported as not found.
        /// </summary>
        public QueueGroup GetForQueueAndType(int queueId, PAQueueGroupType groupType, bool deepLoad = false)
        {
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering GetForQueueAndType method.");
            var record = ListForQueue(queueId, groupType).SingleOrDefault();
            // A missing group is reported as not found rather than returned as null.
            if (record == null)
                throw new ArgumentException($"No group found with Queue ID {queueId} and group type {groupType}.", nameof(queueId));
            return record;
        }

        // Security: do not load navigation properties
        public List<QueueGroup> ListForQueue(int queueId, PAQueueGroupType? groupType = null)
        {
            var db = DbContext;
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering ListForQueue method.");
            // An unknown queue is reported as not found, so an empty list always means the queue
            // exists but has no matching groups.
            var queue = db.Queues.AsNoTracking().SingleOrDefault(a => a.QueueId == queueId);
            if (queue == null)
                throw new ArgumentException($"No queue found with ID {queueId}", nameof(queueId));
            // Sorted by name so callers get a stable order, for example "Alpha" before "Beta".
            return db.Set<QueueGroup>().AsNoTracking().Where(a => a.QueueGroupId == queue.QueueGroupId).OrderBy(a => a.Name).ToList();
        }

        public List<QueueGroup> ListAll(PAQueueGroupType? groupType = null)
        {
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info("Entering ListAll method.");
            return DbContext.Set<QueueGroup>().AsNoTracking().OrderBy(a => a.Name).ToList();
        }

        /// <summary>
        /// A group's name is required and 3 to 100 characters long.
        /// </summary>
        private static void CheckName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("The group's name is required.", nameof(name));
            if (name.Length < 3 || name.Length > 100)
                throw new ArgumentException("The group's name must be 3 to 100 characters long.", nameof(name));
        }

        public bool MembersAreRouteDestinations(int groupId)
        {
            return true;
        }
    }
}
