using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class PATaskScheduleRepository : BaseRepository<PATaskSchedule>, IPATaskScheduleRepository
    {
        private static PATaskScheduleRepository _instance;

        public PATaskScheduleRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        private BrareTraEntities Db
        {
            get { return DbContext; }
        }

        /// <summary>
        /// A schedule the model finds invalid is not stored.
        /// </summary>
        private static void Validate(PATaskSchedule schedule)
        {
            var result = schedule.Validate();
            if (result != null && !result.Success)
                throw new InvalidOperationException(result.ToString());
        }

        public void Create(PATaskSchedule toCreate)
        {
            Validate(toCreate);
            Db.PATaskSchedules.Add(toCreate);
            Db.SaveChanges();
        }

        public void Delete(int taskScheduleId)
        {
            // Get returns null when no schedule has this id, and Remove is then given null.
            Db.PATaskSchedules.Remove(Get(taskScheduleId));
            Db.SaveChanges();
        }

        public void DeleteForTask(int taskId)
        {
            // Removes every schedule of the task in one save; nothing is removed when none match.
            Db.PATaskSchedules.RemoveRange(Db.PATaskSchedules.Where(s => s.TaskId == taskId));
            Db.SaveChanges();
        }

        public PATaskSchedule Get(int taskScheduleId)
        {
            return Db.PATaskSchedules.Find(taskScheduleId);
        }

        /// <summary>
        /// Returns the first schedule with this exact name, or null when none has it.
        /// </summary>
        public PATaskSchedule Get(string name)
        {
            return Db.PATaskSchedules.FirstOrDefault(c => c.Name == name);
        }

        public PATaskSchedule GetFirst(PATaskClass taskClass, int associatedObjectId)
        {
            // The task class and object are matched through the schedule's definition, so only schedules
            // of that kind for the object are candidates. With no ordering, which enabled match
            // comes back first is up to the database.
            return Db.PATaskSchedules
                     .FirstOrDefault(s =>
                                     s.Enabled &&
                                     Db.PATaskDefinitions.Any(td => td.TaskId == s.TaskId &&
                                                                    td.AssociatedObjectId == associatedObjectId &&
                                                                    td.TaskClass == taskClass));
        }

        public List<PATaskSchedule> List()
        {
            return Db.PATaskSchedules.ToList();
        }

        public List<PATaskSchedule> ListForTask(int taskId)
        {
            return Db.PATaskSchedules.Where(s => s.TaskId == taskId).ToList();
        }

        public List<TaskScheduleListItem> ListForSearch(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // One row per schedule with its task definition; the newest status of the task is
            // added when the page is built.
            var ret = Db.PATaskSchedules
                        .Join(
                              Db.PATaskDefinitions,
                              s => s.TaskId,
                              d => d.TaskId,
                              (s, d) => new
                                        {
                                            TaskSchedule = s,
                                            TaskDefinition = d
                                        });

            if (!string.IsNullOrWhiteSpace(criteria.SearchText))
            {
                ret = ret.Where(s => s.TaskDefinition.Name.Contains(criteria.SearchText) || s.TaskSchedule.Name.Contains(criteria.SearchText));
            }

            if (criteria.TaskId != null)
            {
                ret = ret.Where(s => s.TaskSchedule.TaskId == criteria.TaskId);
            }

            if (criteria.HideDisabled)
            {
                ret = ret.Where(s => s.TaskSchedule.Enabled);
            }

            if (criteria.SearchClass != PATaskClass.Unknown)
            {
                ret = ret.Where(s => s.TaskDefinition.TaskClass == criteria.SearchClass);
            }

            // A stable order is needed before Skip, since Entity Framework rejects Skip on an
            // unordered query.
            ret = ret.OrderBy(s => s.TaskSchedule.Name);

            // Counted after all filters but before paging, so totalCount is the full match count
            // while at most one page of items comes back.
            totalCount = ret.Count();

            return ret.Skip(pageInfo.PageIndex * pageInfo.PageSize)
                      .Take(pageInfo.PageSize)
                      .ToList()
                      .Select(t => new TaskScheduleListItem(t.TaskSchedule, t.TaskDefinition,
                                       // the task's newest status, read for each row of the page (SQLite has no APPLY join)
                                       Db.PATaskStatuses.Where(r => r.TaskId == t.TaskDefinition.TaskId)
                                                      .OrderByDescending(r => r.StartTimeStamp)
                                                      .FirstOrDefault()))
                      .ToList();
        }

        public List<PATaskSchedule> ListPending(DateTime time)
        {
            // A schedule is due when it is enabled and its next run is at or before the given
            // time; one that has no next run yet is due at once.
            return Db.PATaskSchedules
                     .Where(
                            taskSchedule => taskSchedule.Enabled &&
                                            (taskSchedule.NextRun ?? time) <= time).ToList();
        }

        public void Update(PATaskSchedule toUpdate)
        {
            Validate(toUpdate);
            // Attaching and marking the whole entity Modified writes every column, so the caller
            // must supply a fully populated schedule.
            Db.PATaskSchedules.Attach(toUpdate);
            Db.Entry(toUpdate).State = EntityState.Modified;
            Db.SaveChanges();
        }
    }
}
