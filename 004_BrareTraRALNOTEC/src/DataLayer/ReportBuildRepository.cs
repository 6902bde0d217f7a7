/*
 * Stores and queries report builds through an Entity Framework set shared with a base repository,
 * and links them to task status rows in the same context. Builds are removed in two steps: the
 * mark methods set MarkedForDelete and save, and DeleteMarked later deletes each flagged row by
 * id. A status's GeneratedObjectId names the build its task produced, while a delivery status's
 * AssociatedObjectId names the build it delivered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class ReportBuildRepository : BaseRepository<ReportBuild>, IReportBuildRepository
    {
        public ReportBuildRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Typed view of the base repository's root set; every query here starts from it.
        /// </summary>
        private System.Data.Entity.DbSet<ReportBuild> Entities
        {
            get { return _rootSet; }
        }

        public void Create(ReportBuild toCreate)
        {
            base.Create(toCreate);
        }

        public void MarkForDelete(int reportRunId)
        {
            ReportBuild toMark = (from rb in Entities
                                  where rb.ReportBuildId == reportRunId
                                  select rb).SingleOrDefault();

            toMark.MarkedForDelete = true;
            DbContext.SaveChanges();
        }

        /// <summary>
        /// Marks the builds whose report task status was deleted.
        /// </summary>
        public void MarkForDeleteForDeletedTaskState()
        {
            // Kept as an IQueryable, so the Contains below is composed into the build query
            // instead of loading these ids first; statuses with a null GeneratedObjectId match no
            // build.
            IQueryable<int?> deletedBuildIds = from s in DbContext.PATaskStatuses
                                               where s.State == PATaskState.Deleted
                                               select s.GeneratedObjectId;

            // Deferred: the query runs when the loop enumerates it.
            IEnumerable<int> deletedReportRunIds = from rb in Entities
                                                   where deletedBuildIds.Contains(rb.ReportBuildId)
                                                   select rb.ReportBuildId;

            foreach (int id in deletedReportRunIds)
            {
                // The id was just read from this set, so exactly one row is expected; loading it
                // yields a tracked entity whose flag change SaveChanges writes.
                ReportBuild toMark = (from rb in Entities
                                      where rb.ReportBuildId == id
                                      select rb).Single();

                toMark.MarkedForDelete = true;
            }
            // One save after the loop writes every flag together; with no deleted statuses nothing
            // changes.
            DbContext.SaveChanges();
        }

        public void DeleteMarked()
        {
            // The list is loaded fully before deleting, so each Delete's own SaveChanges runs
            // outside any open query; builds are removed one save at a time, so a failure partway
            // leaves the earlier ones deleted.
            var markedForDelete = ListMarkedForDelete();
            
            foreach (ReportBuild item in markedForDelete)
                Delete(item.ReportBuildId);

        }

        public void Delete(int reportRunId)
        {
            ReportBuild delete = (from rb in Entities
                                  where rb.ReportBuildId == reportRunId
                                  select rb).SingleOrDefault();

            Entities.Delete(delete);
            DbContext.SaveChanges();
        }

        public ReportBuild Get(int reportRunId)
        {
            return GetById(reportRunId);
        }

        public List<ReportBuild> ListAll(PagingInfo pagingInfo, out int count)
        {
            // Ordering by ReportBuildId gives the pages a fixed order.
            IQueryable<ReportBuild> builds = from rb in Entities
                                             select rb;

            // The count covers every stored run, as the query has no filter; with no paging info
            // (or no page size), every run is returned.
            return GetPaginatedResult(builds.OrderBy(rb => rb.ReportBuildId), pagingInfo, out count);
        }

        public List<ReportBuild> ListForReport(int reportId, ReportType reportType)
        {
            IQueryable<ReportBuild> builds = from rb in Entities
                                             where rb.ReportType == reportType &&
                                                rb.ReportId == reportId
                                             select rb;

            return builds.ToList();
        }

        public List<ReportBuild> ListMarkedForDelete()
        {
            return (from rb in Entities
                    where rb.MarkedForDelete
                    select rb).ToList();
        }

        /// <summary>
        /// Issues one status query per build: among ReportDelivery statuses pointing at it, the
        /// latest StartTimeStamp wins, e.g. runs started 10:00 and 11:00 give the 11:00 one; with
        /// none, DeliveryStatus is null.
        /// </summary>
        private ReportBuildWithDeliveryStatus WithDeliveryStatus(ReportBuild build)
        {
            return new ReportBuildWithDeliveryStatus
            {
                ReportBuild = build,
                DeliveryStatus = DbContext.PATaskStatuses
                    .Where(s => s.TaskClass == PATaskClass.ReportDelivery && s.AssociatedObjectId == build.ReportBuildId)
                    .OrderByDescending(s => s.StartTimeStamp)
                    .FirstOrDefault()
            };
        }

        /// <summary>
        /// Each build with the newest status of its delivery task, if it has one.
        /// </summary>
        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatus(PagingInfo pagingInfo, out int count)
        {
            // All builds are loaded, so count equals the number of rows returned.
            var builds = Entities.ToList();
            count = builds.Count();

            return builds.Select(WithDeliveryStatus).ToList();
        }

        /// <summary>
        /// As <see cref="ListWithDeliveryStatus"/>, for the builds whose report task the user ran.
        /// </summary>
        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatusForUser(int userId, PagingInfo pagingInfo, out int count)
        {
            // A build is the user's when a status started by a User initiator with this id lists
            // it as its GeneratedObjectId.
            IQueryable<int?> usersBuildIds = from s in DbContext.PATaskStatuses
                                             where s.InitiatorType == PATaskInitiatorType.User && s.InitiatorId == userId
                                             select s.GeneratedObjectId;
            // Count is taken from the loaded list, so it matches the rows returned.
            var builds = Entities.Where(rb => usersBuildIds.Contains(rb.ReportBuildId)).ToList();
            count = builds.Count();

            return builds.Select(WithDeliveryStatus).ToList();
        }
    }
}
