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
            Db.PATaskSchedules.RemoveRange(Db.PATaskSchedules.Where(s => s.PATaskDefinitionID == taskId));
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
            // The task class is matched through the definition's PATaskClassID, so only schedules
            // of that kind for the object are candidates. With no ordering, which enabled match
            // comes back first is up to the database.
            return Db.PATaskSchedules
                     .FirstOrDefault(s =>
                                     s.AssociatedObjectID == associatedObjectId &&
                                     s.Enabled &&
                                     Db.PATaskDefinitions.Any(td => td.PATaskDefinitionID == s.PATaskDefinitionID &&
                                                                    td.PATaskClassID == (int) taskClass));
        }

        public List<PATaskSchedule> List()
        {
            return Db.PATaskSchedules.ToList();
        }

        public List<PATaskSchedule> ListForTask(int taskId)
        {
            return Db.PATaskSchedules.Where(s => s.PATaskDefinitionID == taskId).ToList();
        }

        public List<TaskScheduleListItem> ListForSearch(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Joining statuses on the task definition gives one row per schedule and status pair,
            // so a schedule whose definition has several statuses appears several times and counts
            // toward totalCount for each.
            var ret = Db.PATaskSchedules
                        .Join(
                              Db.PATaskDefinitions,
                              s => s.PATaskDefinitionID,
                              d => d.PATaskDefinitionID,
                              (s, d) => new
                                        {
                                            TaskSchedule = s,
                                            TaskDefinition = d
                                        })
                        .Join(
                              Db.PATaskStatus,
                              ds => ds.TaskSchedule.PATaskDefinitionID,
                              ts => ts.PATaskDefinitionID,
                              (ds, ts) => new
                                          {
                                              ds.TaskSchedule,
                                              ds.TaskDefinition,
                                              TaskStatus = ts
                                          });

            if (!string.IsNullOrWhiteSpace(criteria.TaskName))
            {
                ret = ret.Where(s => s.TaskDefinition.Name.Contains(criteria.TaskName));
            }

            if (criteria.AssociatedObjectID != null)
            {
                ret = ret.Where(s => s.TaskSchedule.AssociatedObjectID == criteria.AssociatedObjectID);
            }

            if (!string.IsNullOrWhiteSpace(criteria.StatusMessage))
            {
                ret = ret.Where(s => s.TaskStatus.CurrentStatus.Contains(criteria.StatusMessage));
            }

            if (criteria.TaskClass != null)
            {
                ret = ret.Where(s => s.TaskDefinition.PATaskClassID == (int) criteria.TaskClass);
            }

            // A stable order is needed before Skip, since Entity Framework rejects Skip on an
            // unordered query.
            ret = ret.OrderByDescending(s => s.TaskStatus.DateCreated);

            // Counted after all filters but before paging, so totalCount is the full match count
            // while at most ten items come back.
            totalCount = ret.Count();

            // Only the rows for this page are loaded; each one's status is re-read as the newest
            // status row for its task definition, so it can differ from the joined status the
            // filter and sort used.
            return ret.Skip(pageInfo.Skip)
                      .Take(10)
                      .Select(s => new
                                   {
                                       TaskSchedule = s.TaskSchedule,
                                       TaskDefinition = s.TaskDefinition,
                                       TaskStatus = Db.PATaskStatus.OrderByDescending(r => r.DateCreated)
                                                      .FirstOrDefault(r => r.PATaskDefinitionID ==
                                                                           s.TaskDefinition.PATaskDefinitionID)
                                   })
                      .ToList()
                      .Select(t => new TaskScheduleListItem(t.TaskSchedule, t.TaskDefinition, t.TaskStatus))
                      .ToList();
        }

        public List<PATaskSchedule> ListPending(DateTime time)
        {
            // A schedule is due when it is enabled and any status row of its definition has
            // LastRun at or before NextRun. When NextRun is null, the given time is used as the
            // bound instead.
            return Db.PATaskSchedules
                     .Where(
                            taskSchedule => taskSchedule.Enabled &&
                                            Db.PATaskStatus.Any(
                                                                taskStatus => taskSchedule.PATaskDefinitionID ==
                                                                              taskStatus.PATaskDefinitionID &&
                                                                              taskStatus.LastRun <=
                                                                              (taskStatus.NextRun ?? time))).ToList();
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
