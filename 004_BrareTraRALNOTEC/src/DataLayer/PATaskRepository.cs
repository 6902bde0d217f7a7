/*
 * Reads and changes task definitions and their run statuses through a context and save method that
 * this class inherits from its base repository. Definitions are found by class, id, name or
 * associated object. Every status question looks at a task's newest status, the one with the
 * latest StartTimeStamp. The paged list and search methods count the whole filtered query first
 * and then fetch one ordered page, so each call runs two queries. Delete and DeleteByClass save
 * the context themselves; Create and Update hand their work to the base class.
 */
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
        /// <summary>
        /// Hands the unit of work to the base class, which supplies the contextProvider and
        /// DbContext members used below.
        /// </summary>
        public PATaskRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region IPATaskRepository implementation

        /// <summary>
        /// Pairs each definition of the class with its newest status (null when it never ran), as a
        /// left join on the status no other of the task's statuses started after: the SQLite
        /// provider cannot translate a per-task subquery that takes the first row (an OUTER APPLY).
        /// </summary>
        private IQueryable<PATaskDefinitionWithStatus> FetchTasksWithStatus(PATaskClass taskClass)
        {
            // Example: a task with statuses started at 09:00 and 10:00 keeps only the 10:00 row,
            // because a later status exists for the 09:00 one. A task with no status still gives
            // one row with a null TaskStatus. Two statuses sharing the latest timestamp both
            // survive and give the task two rows.
            return
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                from taskStatus in DbContext.PATaskStatuses
                    .Where(taskStatus => taskStatus.TaskId == task.TaskId && !DbContext.PATaskStatuses.Any(later => later.TaskId == task.TaskId && later.StartTimeStamp > taskStatus.StartTimeStamp))
                    .DefaultIfEmpty()
                select new PATaskDefinitionWithStatus
                {
                    TaskDefinition = task,
                    TaskStatus = taskStatus
                };
        }

        /// <summary>
        /// Hides the base Create with new and only forwards to it.
        /// </summary>
        public new void Create(PATaskDefinition toCreate)
        {
            base.Create(toCreate);
        }

        public void Delete(int taskDefinitionId)
        {
            // Single throws when no definition has this id, so deleting an unknown id fails before
            // anything is removed.
            PATaskDefinition toRemove = (from task in contextProvider.PAContext.PATaskDefinitions
                                         where task.TaskId == taskDefinitionId
                                         select task).Single();

            contextProvider.PAContext.PATaskDefinitions.Remove(toRemove);
            // Saves at once, so the removal is persisted when Delete returns.
            contextProvider.Save();
        }

        public void DeleteByClass(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var toRemove =
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            // A null associatedObjectId skips this filter, so every definition of the class is
            // removed.
            if (associatedObjectId != null)
                toRemove = toRemove.Where(task => task.AssociatedObjectId == associatedObjectId);

            foreach (var task in toRemove)
                contextProvider.PAContext.PATaskDefinitions.Remove(task);

            // One save covers all removals, so the whole set is written together.
            contextProvider.Save();
        }

        public PATaskDefinition Get(string name, PATaskClass taskClass)
        {
            // Returns null when nothing matches. With several matches, which one comes back is not
            // fixed, because the query has no ordering.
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
                 where task.TaskId == taskSettingsId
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
                 where td.TaskId == taskId
                 select new PATaskDefinitionWithStatus
                 {
                     TaskDefinition = td,
                     TaskStatus = DbContext.PATaskStatuses.Where(ts => ts.TaskId == td.TaskId).OrderByDescending(ts => ts.StartTimeStamp).FirstOrDefault()
                 }).FirstOrDefault();
        }

        public bool HasInstance(PATaskClass taskClass)
        {   // == test status completed == test not failed
            // Only the first definition of the class is checked, taken without ordering. The
            // result is false when the class has no definition, or its newest status is missing or
            // not Successful.
            var result =
                contextProvider.PAContext.PATaskDefinitions.FirstOrDefault(task => task.TaskClass == taskClass) is PATaskDefinition foundTask &&
                (from status in contextProvider.PAContext.PATaskStatuses
                 where status.TaskId == foundTask.TaskId
                 orderby status.StartTimeStamp descending
                 select status).FirstOrDefault() is PATaskStatus taskStatus &&
                        taskStatus.State == PATaskState.Successful && 
                        taskStatus.State != PATaskState.Unsuccessful;
            return result;
        }

        public bool IsRunning(int taskId)
        {
            return
                Get(taskId) is PATaskDefinition foundTask &&
                (from status in contextProvider.PAContext.PATaskStatuses
                 where status.TaskId == foundTask.TaskId
                 orderby status.StartTimeStamp descending
                 select status).FirstOrDefault() is PATaskStatus taskStatus &&
                        taskStatus.State == PATaskState.Running;
        }

        public bool IsRunning(PATaskClass taskClass, int? associatedObjectId = null)
        {
            // List loads every matching definition into memory, and only the first of them is
            // checked.
            if (List(taskClass, associatedObjectId).FirstOrDefault() is PATaskDefinition taskToCheck)
            {
                int taskId = taskToCheck.TaskId;
                PATaskStatus taskStatus = (from taskStatuses in contextProvider.PAContext.PATaskStatuses
                                           where taskStatuses.TaskId == taskId
                                           orderby taskStatuses.StartTimeStamp descending
                                           select taskStatuses).FirstOrDefault();

                // A task with no status counts as not running.
                if (taskStatus != null)
                    return taskStatus.State == PATaskState.Running;
            }
            
            return false;
        }

        public List<PATaskDefinition> List(PATaskClass taskClass, PagingInfo pagingInfo, out int totalCount)
        {
            var query =
                from task in contextProvider.PAContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            totalCount = query.Count();

            // Pages start at 1. For example, page 3 with 10 items per page skips 20 rows and takes
            // rows 21 to 30 in name order.
            return
                query
                .OrderBy(td => td.Name)
                .Skip((pagingInfo.RequestedPage - 1) * pagingInfo.ItemsPerPage)
                .Take(pagingInfo.ItemsPerPage)
                .ToList();
        }

        public List<PATaskDefinition> List(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var taskList =
                 from taskSettings in contextProvider.PAContext.PATaskDefinitions
                 where taskSettings.TaskClass == taskClass
                 select taskSettings;

            // As in DeleteByClass, a null associatedObjectId returns the whole class.
            if (associatedObjectId != null)
                taskList = taskList.Where(taskSettings => taskSettings.AssociatedObjectId == associatedObjectId);

            return taskList.ToList();
        }

        public List<PATaskDefinition> ListSchedulableTasks()
        {
            // A task counts as schedulable by its stored flag.
            return
                (from task in contextProvider.PAContext.PATaskDefinitions
                 where task.IsSchedulable
                 select task).ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems)
        {
            // The count runs over every joined row before paging, so a tie on the newest timestamp
            // adds to totalItems.
            totalItems = FetchTasksWithStatus(taskClass).Count();

            return 
                FetchTasksWithStatus(taskClass)
                .OrderBy(t => t.TaskStatus.State)
                .ThenBy(t => t.TaskDefinition.Name)
                .Skip((pagingInfo.RequestedPage - 1) * pagingInfo.ItemsPerPage )
                .Take(pagingInfo.ItemsPerPage)
                .ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass)
        {
            // Unlike the paged overload, this sorts state descending and returns every row.
            return FetchTasksWithStatus(taskClass).OrderByDescending(t => t.TaskStatus.State)
                .ThenBy(t => t.TaskDefinition.Name).ToList();
        }

        /// <summary>
        /// Performs a search against AWEs that match all of the provided criteria.   The results are sorted with favorited AWEs first and subsorted by name.
        /// </summary>
        public List<PATaskDefinition> Search(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Temporary definitions never appear in search results.
            var query =
                from task in contextProvider.PAContext.PATaskDefinitions
                where !task.IsTemporary
                select task;

            // A null TaskClass in the criteria leaves every class in the search.
            if (criteria.TaskClass is PATaskClass taskClass)
                query = query.Where(task => task.TaskClass == taskClass);

            // A null or empty filter text skips the name filter. Otherwise only names containing
            // the text match.
            if (!string.IsNullOrEmpty(criteria.FilterText))
                query = query.Where(task => task.Name.Contains(criteria.FilterText));

            // Counted after both filters and before paging, so totalCount is the size of the whole
            // result set.
            totalCount = query.Count();

            return query.OrderBy(task => task.Name)
                        .Skip((pageInfo.RequestedPage - 1) * pageInfo.ItemsPerPage)
                        .Take(pageInfo.ItemsPerPage)
                        .ToList();
        }

        public void Update(PATaskDefinition toUpdate)
        {
            // Hides the base Update with new and only forwards to it.
            base.Update(toUpdate);
        }

        public bool SchedulableTasksExist()
        {
            // Uses the same IsSchedulable flag as ListSchedulableTasks, but only asks whether any
            // row matches, without loading one.
            return contextProvider.PAContext.PATaskDefinitions.Any(task => task.IsSchedulable);
        }
        #endregion IPATaskRepository
    }
}
