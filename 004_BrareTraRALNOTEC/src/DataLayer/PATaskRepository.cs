using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class PATaskRepository : BaseRepository<PATaskDefinition>, IPATaskRepository
    {
        #region IPATaskRepository implementation

        /// <summary>
        /// Pairs each definition with the status row its TaskStatusId points to, not the newest
        /// status; TaskStatus is null when no such row exists.
        /// </summary>
        private IQueryable<PATaskDefinitionWithStatus> FetchTasksWithStatus(PATaskClass taskClass)
        {
            return
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select new PATaskDefinitionWithStatus
                {
                    TaskDefinition = task,
                    TaskStatus = (from taskStatus in contextProvider.PAContext.PATaskStatuses
                        where taskStatus.Id == task.TaskStatusId
                        select taskStatus)
                    .FirstOrDefault()
                };
        }

        /// <summary>
        /// Hides the base Create with the same behaviour so the method is visible through
        /// IPATaskRepository.
        /// </summary>
        public new void Create(PATaskDefinition toCreate)
        {
            base.Create(toCreate);
        }

        public void Delete(int taskDefinitionId)
        {
            PATaskDefinition toRemove = (from task in contextProvider.PAContext.PATaskDefinitions
                                         where task.Id == taskDefinitionId
                                         select task).Single();

            contextProvider.PAContext.PATaskDefinitions.Remove(toRemove);
            contextProvider.Save();
        }

        public void DeleteByClass(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var toRemove =
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            if (associatedObjectId != null)
                toRemove = toRemove.Where(task => task.AssociatedObjectId == associatedObjectId);

            // Each matching definition is marked for removal one by one and removed in a single
            // Save; when nothing matches, Save still runs with no changes.
            foreach (var task in toRemove)
                contextProvider.PAContext.PATaskDefinitions.Remove(task);

            contextProvider.Save();
        }

        public PATaskDefinition Get(string name, PATaskClass taskClass)
        {
            return
                (from task in contextProvider.PAContext.PATaskDefinitions
                 where task.Name == name &&
                        task.TaskClass == taskClass
                 select task)
                .FirstOrDefault();
        }

        public PATaskDefinition Get(int taskSettingsId)
        {
            return
                (from task in contextProvider.PAContext.PATaskDefinitions
                 where task.Id == taskSettingsId
                 select task)
                 .FirstOrDefault();
        }

        public PATaskDefinition Get(PATaskClass taskClass, int associatedObjectId)
        {
            return
                (from task in contextProvider.PAContext.PATaskDefinitions
                 where task.TaskClass == taskClass &&
                        task.AssociatedObjectId == associatedObjectId
                 select task)
                .FirstOrDefault();
        }

        public PATaskDefinitionWithStatus GetWithNewestStatus(int taskId)
        {
            return
                (from td in contextProvider.PAContext.PATaskDefinitions
                 where td.Id == taskId
                 select new PATaskDefinitionWithStatus
                 {
                     TaskDefinition = td,
                     TaskStatus = td.TaskStatuses.OrderByDescending(ts => ts.Timestamp).FirstOrDefault()
                 }).FirstOrDefault();
        }

        public bool HasInstance(PATaskClass taskClass)
        {   // == test status completed == test not failed
            // The first definition of the class is taken with no ordering, so with several
            // definitions of one class the answer depends on whichever row the database returns
            // first.
            var result =
                contextProvider.PAContext.PATaskDefinitions.FirstOrDefault(task => task.TaskClass == taskClass) is PATaskDefinition foundTask &&
                (from status in contextProvider.PAContext.PATaskStatuses
                 where status.Id == foundTask.TaskStatusId
                 select status).FirstOrDefault() is PATaskStatus taskStatus &&
                        taskStatus.Status == PATaskStatus.TaskStatuses.Completed && 
                        taskStatus.Status != PATaskStatus.TaskStatuses.Failed;
            return result;
        }

        public bool IsRunning(int taskId)
        {
            return
                Get(taskId) is PATaskDefinition foundTask &&
                (from status in contextProvider.PAContext.PATaskStatuses
                 where status.Id == foundTask.TaskStatusId
                 select status).FirstOrDefault() is PATaskStatus taskStatus &&
                        taskStatus.Status == PATaskStatus.TaskStatuses.Running;
        }

        public bool IsRunning(PATaskClass taskClass, int? associatedObjectId = null)
        {
            // Only the first matching definition is checked, so another running task of the same
            // class or linked object is not seen.
            if (List(taskClass, associatedObjectId).FirstOrDefault() is PATaskDefinition taskToCheck)
            {
                int taskStatusId = taskToCheck.TaskStatusId;
                PATaskStatus taskStatus = (from taskStatuses in contextProvider.PAContext.PATaskStatuses
                                           where taskStatuses.Id == taskStatusId
                                           select taskStatuses).SingleOrDefault();

                if (taskStatus != null)
                    return taskStatus.Status == PATaskStatus.TaskStatuses.Running;
            }
            
            return false;
        }

        public List<PATaskDefinition> List(PATaskClass taskClass, PagingInfo pagingInfo, out int totalCount)
        {
            var query =
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            // The total is counted before paging so callers get the full number of matches across
            // all pages.
            totalCount = query.Count();

            return
                query
                .OrderBy(td => td.Name)
                .Skip((pagingInfo.RequestedPage - 1) * pagingInfo.ItemsPerPage)
                .Take(pagingInfo.ItemsPerPage)
                .ToList();
        }

        /// <summary>
        /// A null associatedObjectId matches every task of the class, including tasks with no
        /// linked object.
        /// </summary>
        public List<PATaskDefinition> List(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var taskList =
                 from taskSettings in contextProvider.PAContext.PATaskDefinitions
                 where taskSettings.TaskClass == taskClass
                 select taskSettings;

            if (associatedObjectId != null)
                taskList = taskList.Where(taskSettings => taskSettings.AssociatedObjectId == associatedObjectId);

            return taskList.ToList();
        }

        public List<PATaskDefinition> ListSchedulableTasks()
        {
            // Any task with a non-null CronSchedule counts as schedulable, even one with an empty
            // schedule string.
            return
                (from task in contextProvider.PAContext.PATaskDefinitions
                 where task.CronSchedule != null
                 select task).ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems)
        {
            totalItems = FetchTasksWithStatus(taskClass).Count();

            // The query is built a second time rather than reused, so the count and the page are
            // two separate database round trips and can disagree if rows change between them.
            return 
                FetchTasksWithStatus(taskClass)
                .OrderByDescending(t => t.TaskDefinition.Favorited)
                .ThenBy(t => t.TaskStatus.Status)
                .ThenBy(t => t.TaskDefinition.Name)
                .Skip((pagingInfo.RequestedPage - 1) * pagingInfo.ItemsPerPage )
                .Take(pagingInfo.ItemsPerPage)
                .ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass)
        {
            return FetchTasksWithStatus(taskClass).OrderByDescending(t => t.TaskStatus.Status)
                .ThenBy(t => t.TaskDefinition.Name).ToList();
        }

        /// <summary>
        /// Performs a search against AWEs that match all of the provided criteria.   The results are sorted with favorited AWEs first and subsorted by name.
        /// </summary>
        public List<PATaskDefinition> Search(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            var query =
                from task in contextProvider.PAContext.PATaskDefinitions
                where (int)task.TaskClass >= (int)PATaskClass.BaseTaskClassId * 100000 && 
                        (int)task.TaskClass < ((int)PATaskClass.BaseTaskClassId + 1) * 100000 
                select task;

            if (criteria.Favorited is bool favorited)
                query = query.Where(task => task.Favorited == favorited);

            if (criteria.LastRunStart is DateTime lastRunStart)
                query = query.Where(task => DbFunctions.TruncateTime(task.LastRun) >= lastRunStart.Date);

            if (criteria.LastRunEnd is DateTime lastRunEnd)
                query = query.Where(task => DbFunctions.TruncateTime(task.LastRun) <= lastRunEnd.Date);

            if (criteria.NextRunStart is DateTime nextRunStart)
                query = query.Where(task => DbFunctions.TruncateTime(task.NextRun) >= nextRunStart.Date);

            if (criteria.NextRunEnd is DateTime nextRunEnd)
                query = query.Where(task => DbFunctions.TruncateTime(task.NextRun) <= nextRunEnd.Date);

            if (!string.IsNullOrEmpty(criteria.Name))
                query = query.Where(task => task.Name.Contains(criteria.Name));

            if (!string.IsNullOrEmpty(criteria.Description))
                query = query.Where(task => task.Description.Contains(criteria.Description));

            totalCount = query.Count();

            return query.OrderByDescending(task => task.Favorited).ThenBy(task => task.Name)
                        .Skip((pageInfo.RequestedPage - 1) * pageInfo.ItemsPerPage)
                        .Take(pageInfo.ItemsPerPage)
                        .ToList();
        }

        public void Update(PATaskDefinition toUpdate)
        {
            base.Update(toUpdate);
        }

        public bool SchedulableTasksExist()
        {
            return contextProvider.PAContext.PATaskDefinitions.Any(task => task.CronSchedule != null);
        }
        #endregion IPATaskRepository
    }
}
