/*
 * Stores, renames, removes and reads queue groups through Entity Framework. Each public method
 * opens and disposes its own PAEntities context and logger, so no context or tracked entity
 * outlives a call. Create and Update check the group name with the private Check helpers before
 * saving. Lookups that must find a row throw an OperationException with reason NotFound, but Get
 * returns null on a miss. Every OperationException raised in a try block goes to HandleException,
 * which logs it as a warning and throws it on to the caller.
 */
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
    /// group's members are the queues that name it, and there is no default group among them.
    /// </summary>
    class QueueGroupRepository : BaseRepository<QueueGroup>, IQueueGroupRepository
    {
        public QueueGroupRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(QueueGroup toCreate)
        {
            using (var db = new PAEntities())
            {
                var logger = LogManager.GetCurrentClassLogger();

                logger.Info("Entering Create method.");

                try
                {
                    // The null-or-blank check must run first, because CheckLengthInRange reads
                    // value.Length and would fail on a null name.
                    CheckRequiredNotNull(toCreate.Name, nameof(toCreate.Name));
                    CheckLengthInRange(toCreate.Name, nameof(toCreate.Name), 3, 100);

                    logger.Debug("Running create method.");
                    // A group refused by either check never reaches the context, so nothing is
                    // added or saved for it.
                    db.QueueGroups.Add(toCreate);
                    db.SaveChanges();

                    logger.Debug("Finished create method.");

                    logger.Info("Group {0} has been created.", toCreate.Name);
                }
                catch (OperationException ex)
                {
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
                    // The stored row is looked up first, so an unknown ID is reported as NotFound
                    // even when the new name is also invalid.
                    var record = db.QueueGroups
                        .SingleOrDefault(b => b.ID == toUpdate.ID);

                    IfNullThrowNotFound(record, nameof(toUpdate.ID));
                    CheckRequiredNotNull(toUpdate.Name, nameof(toUpdate.Name));
                    CheckLengthInRange(toUpdate.Name, nameof(toUpdate.Name), 3, 100);

                    // Only Name is copied onto the tracked row; any other value on toUpdate, such
                    // as GroupType, keeps its stored value.
                    record.Name = toUpdate.Name;

                    logger.Debug("Running Update method.");
                    // The context tracks record, so SaveChanges writes the changed Name without
                    // any Attach or state change.
                    db.SaveChanges();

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
                    // The row must be loaded before Remove, since Remove needs an entity known to
                    // this context.
                    db.QueueGroups.Remove(record);
                    db.SaveChanges();

                    logger.Debug("Finished Delete method.");
                    // record stays in memory after removal, so its Name can still be logged.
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

                    logger.Debug("Running Get method.");

                    // On a missing ID this returns null rather than throwing, unlike
                    // GetForQueueAndType. Two rows with the same ID would make SingleOrDefault
                    // throw InvalidOperationException, which the catch does not take.
                    var record = query.SingleOrDefault(b => b.ID == groupId);

                    logger.Debug("Finished Get method.");

                    return record;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }

                // This line is reached only in form: HandleException always throws, but the
                // compiler cannot see that, so the method needs a return here.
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

                    logger.Debug("Running GetForQueueAndType method.");

                    // Keeps groups of the given type that a Queues row with this QueueId names
                    // through QueueGroupId, all in one SQL query. More than one matching group
                    // makes SingleOrDefault throw InvalidOperationException, which passes the
                    // catch untouched.
                    var record = query
                        .SingleOrDefault(b => db.Queues.Any(q => q.QueueId == queueId && q.QueueGroupId == b.ID));

                    logger.Debug("Finished GetForQueueAndType method.");

                    // A miss is thrown inside the try, so it goes through the same catch, where it
                    // is logged and then thrown on.
                    if (record == null)
                        throw new OperationException($"No group found with Queue ID {queueId} and group type {groupType}.", ExceptionReason.NotFound);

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
                        .Where(a => a.QueueId == queueId)
                        .Count();

                    // The count tells a missing queue (NotFound) apart from a queue that exists
                    // but matches no group, which yields an empty list.
                    if (queueCount == 0)
                        throw new OperationException($"No queue found with ID {queueId}", ExceptionReason.NotFound);

                    // Fetch rest of required data
                    IQueryable<QueueGroup> query = db.QueueGroups
                        .Where(a => db.Queues.Any(q => q.QueueId == queueId && q.QueueGroupId == a.ID));

                    // With no groupType every type is kept. For example, a queue whose one group
                    // has type A returns that group for A or for null, and an empty list for any
                    // other type.
                    if (groupType.HasValue)
                        query = query.Where(a => a.GroupType == groupType);

                    query = query.OrderBy(a => a.Name);

                    logger.Debug("Running ListForQueue method.");
                    // ToList runs the query while db is still open. A deferred IQueryable returned
                    // from here would fail once the using block disposes the context.
                    var resultList = query.ToList();

                    logger.Debug("Finished ListForQueue method.");

                    return resultList;
                }
                catch (OperationException ex)
                {
                    HandleException(ex, logger);
                }
            }

            // Like the return after Get's catch, this is needed only because the compiler cannot
            // tell that HandleException always throws.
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

                    // A null groupType lists every group, sorted by name. An empty table gives an
                    // empty list, not null.
                    if (groupType.HasValue)
                        query = query.Where(a => a.GroupType == groupType);

                    query = query.OrderBy(a => a.Name);

                    logger.Debug("Running ListAll method.");
                    var resultList = query.ToList();

                    logger.Debug("Finished ListAll method.");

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
        /// A value the caller must give: null or blank is refused.
        /// </summary>
        private static void CheckRequiredNotNull(string value, string name)
        {
            // IsNullOrWhiteSpace also refuses text made only of spaces, such as "   ", not just
            // null and "".
            if (string.IsNullOrWhiteSpace(value))
                throw new OperationException($"{name} is required.", ExceptionReason.InvalidValue);
        }

        /// <summary>
        /// A text of min to max characters.
        /// </summary>
        private static void CheckLengthInRange(string value, string name, int min, int max)
        {
            // Length counts every character, spaces included. "ab" (2) is refused and "  a" (3)
            // passes; 100 characters pass and 101 are refused.
            if (value.Length < min || value.Length > max)
                throw new OperationException($"{name} must be {min} to {max} characters long.", ExceptionReason.InvalidValue);
        }

        private static void IfNullThrowNotFound(object record, string name)
        {
            // The message names the parameter that was looked up, for example "No group found with
            // this groupId." from Delete.
            if (record == null)
                throw new OperationException($"No group found with this {name}.", ExceptionReason.NotFound);
        }

        /// <summary>
        /// Logs the refused operation and throws it on to the caller (QueueService reports its
        /// message).
        /// </summary>
        private static void HandleException(OperationException ex, ILogger logger)
        {
            logger.Warn(ex.Message);
            // ExceptionDispatchInfo rethrows the same exception with its original stack trace,
            // which "throw ex" would reset to this method.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
        }

        public bool MembersAreRouteDestinations(int groupId)
        {
            return true;
        }
    }
}
