using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Stores finished report runs and marks or removes them; each query goes through Entities and
    /// the shared Context.
    /// </summary>
    class ReportBuildRepository : BaseRepository<ReportBuild>, IReportBuildRepository
    {
        public void Create(ReportBuild toCreate)
        {
            base.Create(toCreate);
        }

        public void MarkForDelete(int reportRunId)
        {
            ReportBuild toMark = (from rb in Entities
                                  where rb.ReportRunId == reportRunId
                                  select rb).SingleOrDefault();

            toMark.MarkedForDelete = true;
            Entities.Update(toMark);
        }

        /// <summary>
        /// Marks every run whose schedule has a task in the Deleted status; runs already marked are
        /// set again.
        /// </summary>
        public void MarkForDeleteForDeletedTaskState()
        {
            // Deleted status is found by its Description text, so renaming that status row stops
            // any run from being marked here.
            var deletedState = from s in Context.TaskStatuses
                               where s.Description == "Deleted"
                               select s.TaskStatus;

            // These queries are deferred, so nothing runs until the foreach below enumerates the
            // run ids.
            IEnumerable<int> deletedScheduleIds = from t in Context.Tasks
                                                  where deletedState.Contains(t.TaskStatus)
                                                  select t.ScheduleId;

            IEnumerable<int> deletedReportRunIds = from rb in Entities
                                                   where deletedScheduleIds.Contains(rb.ScheduleId)
                                                   select rb.ReportRunId;

            foreach (int id in deletedReportRunIds)
            {
                // Each run is fetched again by id; Single throws if no row or more than one row
                // has that ReportRunId.
                ReportBuild toMark = (from rb in Entities
                                      where rb.ReportRunId == id
                                      select rb).Single();

                toMark.MarkedForDelete = true;

                Entities.Update(toMark);
            }
        }

        public void DeleteMarked()
        {
            // The marked runs are loaded into a list first, so the deletes below do not change the
            // set being enumerated.
            var markedForDelete = ListMarkedForDelete();
            
            foreach (ReportBuild item in markedForDelete)
                Delete(item.ReportRunId);

        }

        public void Delete(int reportRunId)
        {
            ReportBuild delete = (from rb in Entities
                                  where rb.ReportRunId == reportRunId
                                  select rb).SingleOrDefault();

            Entities.Delete(delete);
        }

        public ReportBuild Get(int reportRunId)
        {
            return GetById(reportRunId);
        }

        public List<ReportBuild> ListAll(PagingInfo pagingInfo, out int count)
        {
            IQueryable<ReportBuild> builds = from rb in Entities
                                             select rb;

            // The count covers every stored run, as the query has no filter.
            count = builds.Count();

            return builds.ToList();
        }

        public List<ReportBuild> ListForReport(int reportId, EvnoNiaType reportType)
        {
            // Takes runs from every schedule with this report id and type; gives an empty list
            // when no schedule matches.
            IQueryable<ReportBuild> builds = from sched in Context.Schedules
                                             where sched.ReportType == reportType &&
                                                sched.ReportId == reportId
                                             from rb in Entities
                                             where rb.ScheduleId == sched.ScheduleId
                                             select rb;

            return builds.ToList();
        }

        /// <summary>
        /// Only runs whose MarkedForDelete flag is set; these are what DeleteMarked removes.
        /// </summary>
        public List<ReportBuild> ListMarkedForDelete()
        {
            return (from rb in Entities
                    where rb.MarkedForDelete
                    select rb).ToList();
        }

        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatus(PagingInfo pagingInfo, out int count)
        {
            var states = Context.TaskStatuses;

            // These are inner joins: a run with no task for its schedule, or a task whose status
            // has no TaskStatuses row, is left out, and a schedule with several tasks gives one
            // row per task for the same run.
            var builds = from rb in Entities
                         join task in Context.Tasks on rb.ScheduleId equals task.ScheduleId
                         join status in states on task.TaskStatus equals status.TaskStatus
                         select new ReportBuildWithDeliveryStatus
                         {
                             ReportRunId = rb.ReportRunId,
                             ReportId = rb.ReportId,
                             OwnerName = rb.OwnerName,
                             WebReportName = rb.WebReportName,
                             ReportServer = rb.ReportServer,
                             CompletedTime = rb.CompletedTime,
                             Success = rb.Success,
                             Message = rb.Message,
                             Format = rb.Format,
                             PermanentFile = rb.PermanentFile,
                             ScheduleId = rb.ScheduleId,
                             ReportBuildCount = rb.ReportBuildCount,
                             FileSizeKB = rb.FileSizeKB,
                             Progress = rb.Progress,
                             RunTimeID = rb.RunTimeID,
                             MarkedForDelete = rb.MarkedForDelete,
                             ManualRun = rb.ManualRun,
                             ScheduleName = rb.ScheduleName,
                             FileDeleted = rb.FileDeleted,
                             ReportType_Id = rb.ReportType_Id,
                             FriendlyStatus = status.FriendlyStatus
                         };


            // Count and ToList run as two separate queries, so the count can differ from the list
            // length if rows change in between.
            count = builds.Count();

            return builds.ToList();
        }

        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatusForUser(int userId, PagingInfo pagingInfo, out int count)
        {
            var states = Context.TaskStatuses;

            // Same inner joins as the unfiltered listing, plus the schedule join that keeps only
            // runs whose schedule belongs to userId.
            var builds = from rb in Entities
                         join task in Context.Tasks on rb.ScheduleId equals task.ScheduleId
                         join status in states on task.TaskStatus equals status.TaskStatus
                         join sched in Context.Schedules on rb.ScheduleId equals sched.ScheduleId
                         where sched.UserId == userId
                         select new ReportBuildWithDeliveryStatus
                         {
                             ReportRunId = rb.ReportRunId,
                             ReportId = rb.ReportId,
                             OwnerName = rb.OwnerName,
                             WebReportName = rb.WebReportName,
                             ReportServer = rb.ReportServer,
                             CompletedTime = rb.CompletedTime,
                             Success = rb.Success,
                             Message = rb.Message,
                             Format = rb.Format,
                             PermanentFile = rb.PermanentFile,
                             ScheduleId = rb.ScheduleId,
                             ReportBuildCount = rb.ReportBuildCount,
                             FileSizeKB = rb.FileSizeKB,
                             Progress = rb.Progress,
                             RunTimeID = rb.RunTimeID,
                             MarkedForDelete = rb.MarkedForDelete,
                             ManualRun = rb.ManualRun,
                             ScheduleName = rb.ScheduleName,
                             FileDeleted = rb.FileDeleted,
                             ReportType_Id = rb.ReportType_Id,
                             FriendlyStatus = status.FriendlyStatus
                         };

            // Count and ToList run as two separate queries, so the count can differ from the list
            // length if rows change in between.
            count = builds.Count();

            return builds.ToList();
        }
    }
}
