using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using NLog;

namespace BrareTra.RALNOTEC.DataLayer
{
    class QueueGroupRepository : BaseRepository<QueueGroup>, IQueueGroupRepository
    {
        public void Create(QueueGroup toCreate)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering Create method.");

                try
                {
                    // Check parent queue exists
                    if (toCreate.Queue == null)
                        toCreate.QueueID = GetKnownValue(toCreate.QueueID, nameof(toCreate.QueueID), "DefaultQueue");
                    else if (toCreate.Queue.QueueID != 0)
                    {
                        // Only the key is kept and the navigation is cleared so that Add does not
                        // also insert or attach the queue object. When the queue's ID is 0, the
                        // queue stays attached and Add inserts it together with the group.
                        toCreate.QueueID = toCreate.Queue.QueueID;
                        toCreate.Queue = null;

                        if (!db.Queues.Any(b => b.QueueID == toCreate.QueueID))
                            throw new OperationException($"Parent queue with ID {toCreate.QueueID} not found.");

                    }

                    CheckRequiredNotNull(toCreate.Name, nameof(toCreate.Name));
                    CheckLengthInRange(toCreate.Name, nameof(toCreate.Name), 3, 100);

                    // Counted before the Add, so zero means this is the first group for its queue
                    // and type.
                    var count = db
                        .QueueGroups
                        .Where(b => b.QueueID == toCreate.QueueID && b.GroupType == toCreate.GroupType)
                        .Count();

                    logger.Debug("Running create method.");
                    db.QueueGroups.Add(toCreate);
                    db.SaveChanges();

                    logger.Debug("Finished create method.");

                    // If it's the first one, make it the default one automatically
                    if (count == 0)
                    {
                        // This has to run after SaveChanges, because the group's ID is only
                        // assigned when the insert is saved.
                        SetDefaultGroup(toCreate.ID, toCreate.QueueID);
                    }

                    logger.Info("Group {0} has been created.", toCreate.Name);
                }
                catch (OperationException ex)
                {
                    // Only OperationException is handled here. Any other exception, such as a
                    // database failure, passes to the caller.
                    HandleException(ex, logger);
                }
            }
        }

        public void Update(QueueGroup toUpdate)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering Update method.");

                try
                {
                    var record = db.QueueGroups
                        .SingleOrDefault(b => b.ID == toUpdate.ID);

                    // A record that does not exist is turned into a not-found OperationException
                    // instead of an update of nothing.
                    IfNullThrowNotFound(record, nameof(toUpdate.ID));

                    record.Name = toUpdate.Name;
                    record.IsDefault = toUpdate.IsDefault;

                    logger.Debug("Running Update method.");
                    // Saved before counting so that the query below sees this record's new
                    // IsDefault value.
                    db.SaveChanges();
                    
                    // If new one is marked as default, reset old one
                    var count = db
                        .QueueGroups
                        .Where(b => b.IsDefault && b.QueueID == record.QueueID && b.GroupType == record.GroupType)
                        .Count();

                    // More than one default means this record was just marked default while
                    // another default already existed. SetDefaultGroup is then called with this
                    // record's ID.
                    if (count > 1)
                    {
                        SetDefaultGroup(toUpdate.ID, record.QueueID);
                    }

                    logger.Debug("Finished update method.");
                    logger.Info("Queue {0} has been updated.", toUpdate.Name);
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }
            }
        }

        public void Delete(int groupId)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering Delete method.");

                try
                {
                    var record = db.QueueGroups.SingleOrDefault(b => b.ID == groupId);

                    IfNullThrowNotFound(record, nameof(groupId));

                    logger.Debug("Running Delete method.");
                    db.QueueGroups.Remove(record);
                    db.SaveChanges();

                    logger.Debug("Finished Delete method.");
                    // The record's Name is still readable after removal because the tracked object
                    // stays in memory.
                    logger.Info("Queue {0} has been deleted.", record.Name);
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }
            }
        }

        public QueueGroup Get(int groupId, bool deepLoad = false)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering Get method.");

                try
                {
                    IQueryable<QueueGroup> query = db.QueueGroups;

                    if (deepLoad)
                    {
                        logger.Debug("Performing deep update.");
                        query = query.Include(IncludesToJoin.NAME_QUEUE_GROUP_MEMBERS_PRINTERS);
                    }

                    logger.Debug("Running Get method.");

                    // An unknown ID gives null rather than an exception, unlike
                    // GetForQueueAndType.
                    var record = query.SingleOrDefault(b => b.ID == groupId);

                    logger.Debug("Finished Get method.");

                    // The navigation properties are detached so the returned entity carries no
                    // references to the queue, printers or routes.
                    RemoveRelations(record);
                    return record;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }

                // This is reached only when HandleException returns instead of rethrowing.
                return null;
            }
        }

        public QueueGroup GetForQueueAndType(int queueId, PAQueueGroupType groupType, bool deepLoad = false)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering GetForQueueAndType method.");

                try
                {
                    IQueryable<QueueGroup> query = db
                     .QueueGroups
                     .Where(b => b.GroupType == groupType);

                    if (deepLoad)
                    {
                        logger.Debug("Performing deep load.");
                        query = query.Include(IncludesToJoin.NAME_QUEUE_GROUP_MEMBERS_PRINTERS);
                    }

                    logger.Debug("Running GetForQueueAndType method.");

                    // SingleOrDefault expects at most one group per queue and type. A second match
                    // throws InvalidOperationException, which the catch below does not handle.
                    var record = query
                        .SingleOrDefault(b => b.QueueID == queueId);

                    logger.Debug("Finished GetForQueueAndType method.");

                    // A missing group is reported as NotFound rather than returned as null.
                    if (record == null)
                        throw new OperationException($"No group found with Queue ID {queueId} and group type {groupType}.", ExceptionReason.NotFound);

                    RemoveRelations(record);
                    return record;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }

                return null;
            }
        }

        // Security: do not load navigation properties
        public List<QueueGroup> ListForQueue(int queueId, PAQueueGroupType? groupType = null)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering ListForQueue method.");

                try
                {
                    // Check if queue exists
                    var queueCount = db.Queues
                        .Where(a => a.QueueID == queueId)
                        .Count();

                    // An unknown queue gives NotFound, so an empty list always means the queue
                    // exists but has no matching groups.
                    if (queueCount == 0)
                        throw new OperationException($"No queue found with ID {queueId}", ExceptionReason.NotFound);

                    // Fetch rest of required data
                    IQueryable<QueueGroup> query = db.QueueGroups
                        .Where(a => a.QueueID == queueId);

                    // When groupType is null, groups of every type for the queue are returned.
                    if (groupType.HasValue)
                        query = query.Where(a => a.GroupType == groupType);

                    // Sorted by name so callers get a stable order, for example "Alpha" before
                    // "Beta".
                    query = query.OrderBy(a => a.Name);

                    logger.Debug("Running ListForQueue method.");
                    var resultList = query.ToList();

                    logger.Debug("Finished ListForQueue method.");
                    // No Include is used here, so only relations that are already loaded are
                    // cleared.
                    resultList.ForEach(b => RemoveRelations(b));

                    return resultList;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }
            }

            return null;
        }

        public List<QueueGroup> ListAll(PAQueueGroupType? groupType = null)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering ListAll method.");

                try
                {

                    // Fetch rest of required data
                    IQueryable<QueueGroup> query = db.QueueGroups;

                    if (groupType.HasValue)
                        query = query.Where(a => a.GroupType == groupType);

                    query = query.OrderBy(a => a.Name);

                    logger.Debug("Running ListAll method.");
                    var resultList = query.ToList();

                    logger.Debug("Finished ListAll method.");
                    resultList.ForEach(b => RemoveRelations(b));

                    return resultList;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the references from a group to its queue and from each member back to its group,
        /// printer or route. A null group is ignored.
        /// </summary>
        private void RemoveRelations(QueueGroup a)
        {
            if (a == null) return;

            a.Queue = null;
            // The member collections may be null, and then they are skipped.
            a.QueueGroup_Member_Printers?.ForEach(b =>
            {
                b.QueueGroup = null;
                b.Printer = null;
            });

            a.QueueGroup_Member_Routes?.ForEach(b =>
            {
                b.QueueGroup = null;
                b.Route = null;
            });
        }

        public bool MembersAreRouteDestinations(int groupId)
        {
            return true;
        }
    }
}
