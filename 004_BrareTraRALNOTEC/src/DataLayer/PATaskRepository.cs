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
            return
                from task in DbContext.PATaskDefinitions
                where task.TaskClass == taskClass
                from taskStatus in DbContext.PATaskStatuses
                    .Where(taskStatus => taskStatus.TaskId == task.TaskId && !DbContext.PATaskStatuses.Any(later => later.TaskId == task.TaskId && later.StartTimeStamp > taskStatus.StartTimeStamp))
                    .DefaultIfEmpty()
                select new PATaskDefinitionWithStatus
                {
                    Definition = task,
                    Status = taskStatus
                };
        }

        /// <summary>
        /// Hides the base Create with the same behaviour so the method is visible through
        /// IPATaskRepository.
        /// </summary>
        public new void Create(PATaskDefinition toCreate)
        {
            Insert(toCreate);
            DbContext.SaveChanges();
        }

        public void Delete(int taskDefinitionId)
        {
            PATaskDefinition toRemove = (from task in DbContext.PATaskDefinitions
                                         where task.TaskId == taskDefinitionId
                                         select task).Single();

            DbContext.PATaskDefinitions.Remove(toRemove);
            DbContext.SaveChanges();
        }

        public void DeleteByClass(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var toRemove =
                from task in DbContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            if (associatedObjectId != null)
                toRemove = toRemove.Where(task => task.AssociatedObjectId == associatedObjectId);

            // Each matching definition is marked for removal one by one and removed in a single
            // Save; when nothing matches, Save still runs with no changes.
            foreach (var task in toRemove)
                DbContext.PATaskDefinitions.Remove(task);

            DbContext.SaveChanges();
        }

        public PATaskDefinition Get(string name, PATaskClass taskClass)
        {
            return
                (from task in DbContext.PATaskDefinitions
                 where task.Name == name &&
                        task.TaskClass == taskClass
                 select task)
                .FirstOrDefault();
        }

        public PATaskDefinition Get(int taskSettingsId)
        {
            return
                (from task in DbContext.PATaskDefinitions
                 where task.TaskId == taskSettingsId
                 select task)
                 .FirstOrDefault();
        }

        public PATaskDefinition Get(PATaskClass taskClass, int associatedObjectId)
        {
            return
                (from task in DbContext.PATaskDefinitions
                 where task.TaskClass == taskClass &&
                        task.AssociatedObjectId == associatedObjectId
                 select task)
                .FirstOrDefault();
        }

        public PATaskDefinitionWithStatus GetWithNewestStatus(int taskId)
        {
            return
                (from td in DbContext.PATaskDefinitions
                 where td.TaskId == taskId
                 select new PATaskDefinitionWithStatus
                 {
                     Definition = td,
                     Status = DbContext.PATaskStatuses.Where(ts => ts.TaskId == td.TaskId).OrderByDescending(ts => ts.StartTimeStamp).FirstOrDefault()
                 }).FirstOrDefault();
        }

        public bool HasInstance(PATaskClass taskClass)
        {   // == test status completed == test not failed
            // The first definition of the class is taken with no ordering, so with several
            // definitions of one class the answer depends on whichever row the database returns
            // first.
            var result =
                DbContext.PATaskDefinitions.FirstOrDefault(task => task.TaskClass == taskClass) is PATaskDefinition foundTask &&
                (from status in DbContext.PATaskStatuses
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
                (from status in DbContext.PATaskStatuses
                 where status.TaskId == foundTask.TaskId
                 orderby status.StartTimeStamp descending
                 select status).FirstOrDefault() is PATaskStatus taskStatus &&
                        taskStatus.State == PATaskState.Running;
        }

        public bool IsRunning(PATaskClass taskClass, int? associatedObjectId = null)
        {
            // Only the first matching definition is checked, so another running task of the same
            // class or linked object is not seen.
            if (List(taskClass, associatedObjectId).FirstOrDefault() is PATaskDefinition taskToCheck)
            {
                int taskId = taskToCheck.TaskId;
                PATaskStatus taskStatus = (from taskStatuses in DbContext.PATaskStatuses
                                           where taskStatuses.TaskId == taskId
                                           orderby taskStatuses.StartTimeStamp descending
                                           select taskStatuses).FirstOrDefault();

                if (taskStatus != null)
                    return taskStatus.State == PATaskState.Running;
            }
            
            return false;
        }

        public List<PATaskDefinition> List(PATaskClass taskClass, PagingInfo pagingInfo, out int totalCount)
        {
            var query =
                from task in DbContext.PATaskDefinitions
                where task.TaskClass == taskClass
                select task;

            // The total is counted before paging so callers get the full number of matches across
            // all pages.
            totalCount = query.Count();

            return
                query
                .OrderBy(td => td.Name)
                .Skip(pagingInfo.PageIndex * pagingInfo.PageSize)
                .Take(pagingInfo.PageSize)
                .ToList();
        }

        /// <summary>
        /// A null associatedObjectId matches every task of the class, including tasks with no
        /// linked object.
        /// </summary>
        public List<PATaskDefinition> List(PATaskClass taskClass, int? associatedObjectId = null)
        {
            var taskList =
                 from taskSettings in DbContext.PATaskDefinitions
                 where taskSettings.TaskClass == taskClass
                 select taskSettings;

            if (associatedObjectId != null)
                taskList = taskList.Where(taskSettings => taskSettings.AssociatedObjectId == associatedObjectId);

            return taskList.ToList();
        }

        public List<PATaskDefinition> ListSchedulableTasks()
        {
            // A task counts as schedulable by its stored flag.
            return
                (from task in DbContext.PATaskDefinitions
                 where task.IsSchedulable
                 select task).ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems)
        {
            totalItems = FetchTasksWithStatus(taskClass).Count();

            // The query is built a second time rather than reused, so the count and the page are
            // two separate database round trips and can disagree if rows change between them.
            return 
                FetchTasksWithStatus(taskClass)
                .OrderBy(t => t.Status.State)
                .ThenBy(t => t.Definition.Name)
                .Skip(pagingInfo.PageIndex * pagingInfo.PageSize )
                .Take(pagingInfo.PageSize)
                .ToList();
        }

        public List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass)
        {
            return FetchTasksWithStatus(taskClass).OrderByDescending(t => t.Status.State)
                .ThenBy(t => t.Definition.Name).ToList();
        }

        /// <summary>
        /// Performs a search against AWEs that match all of the provided criteria.   The results are sorted with favorited AWEs first and subsorted by name.
        /// </summary>
        public List<PATaskDefinition> Search(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            var query =
                from task in DbContext.PATaskDefinitions
                where !task.IsTemporary
                select task;

            if (criteria.TaskClass is PATaskClass taskClass)
                query = query.Where(task => task.TaskClass == taskClass);

            if (!string.IsNullOrEmpty(criteria.FilterText))
                query = query.Where(task => task.Name.Contains(criteria.FilterText));

            totalCount = query.Count();

            return query.OrderBy(task => task.Name)
                        .Skip(pageInfo.PageIndex * pageInfo.PageSize)
                        .Take(pageInfo.PageSize)
                        .ToList();
        }

        public void Update(PATaskDefinition toUpdate)
        {
            Modify(toUpdate);
            DbContext.SaveChanges();
        }

        public bool SchedulableTasksExist()
        {
            return DbContext.PATaskDefinitions.Any(task => task.IsSchedulable);
        }
        #endregion IPATaskRepository
    }
}
