using System;
using System.Linq;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Provides operations for the creation and execution of PATasks: the stored task
    /// definitions, their schedules and their run statuses, each through its repository.
    /// </summary>
    public partial class PATaskService : BaseService, IPATaskService
    {
        /// <summary>
        /// Simple constructor.
        /// </summary>
        /// <remarks>The default constructor uses the default <see cref="IUnitOfWorkFactory"/>.</remarks>
        public PATaskService() : base(new UnitOfWorkFactory(), new RepositoryFactory()) { }

        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="unitOfWorkFactory">UnitOfWorkFactory to be used for unit of work operations.</param>
        /// <param name="repositoryFactory">RepositoryFactory to be used for repository operations.</param>
        public PATaskService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }

        /// <summary>
        /// Runs one operation on a repository of a fresh unit of work.
        /// </summary>
        private TResult Use<TRepository, TResult>(Func<TRepository, TResult> operation) where TRepository : class
        {
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return operation(_repositoryFactory.Create<TRepository>(uow));
            }
        }

        private void Use<TRepository>(Action<TRepository> operation) where TRepository : class
        {
            Use<TRepository, bool>(repo => { operation(repo); return true; });
        }

        /// <summary>
        /// The task a stored definition holds, with the definition's stored fields.
        /// </summary>
        internal static PATask FromDefinition(PATaskDefinition definition)
        {
            PATask task = PATask.FromDefinition(definition);
            if (task != null)
            {
                task.TaskId = definition.TaskId;
                task.Name = definition.Name;
                task.CreatorId = definition.CreatorId;
                task.CreatorName = definition.CreatorName;
                task.IsTemporary = definition.IsTemporary;
                task.SendEmailNotification = definition.SendEmailNotification;
            }
            return task;
        }

        #region Task data operations

        /// <summary>
        /// Deletes the task (and its associated statuses and schedules).
        /// </summary>
        public ValidateResult DeleteTask(int taskId)
        {
            ValidateResult result = new ValidateResult();
            if (Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId)) == null)
            {
                result.AddError("The task was not found.", "TaskId");
                return result;
            }
            // Schedules go before the task, so no rows still refer to it.
            Use<IPATaskScheduleRepository>(repo => repo.DeleteForTask(taskId));
            Use<IPATaskRepository>(repo => repo.Delete(taskId));
            return result;
        }

        /// <summary>
        /// Get a <see cref="PATask"/> by id; null when no task has the id.
        /// </summary>
        public PATask GetTask(int taskId)
        {
            return FromDefinition(Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId)));
        }

        public List<PATask> ListSchedulableTasks()
        {
            return Use<IPATaskRepository, List<PATaskDefinition>>(repo => repo.ListSchedulableTasks())
                .Select(FromDefinition).Where(t => t != null).ToList();
        }

        public List<PATask> SearchTasks(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            var found = Use<IPATaskRepository, List<PATaskDefinition>>(repo => repo.Search(criteria, pageInfo, out count));
            totalCount = count;
            return found.Select(FromDefinition).Where(t => t != null).ToList();
        }

        /// <summary>
        /// True when the task (or with -1 any task) has a status in the Running state.
        /// </summary>
        public bool IsTaskRunning(int taskId)
        {
            if (taskId == -1)
                return Use<IPATaskStatusRepository, bool>(repo => repo.ListForState(PATaskState.Running).Any());
            return Use<IPATaskRepository, bool>(repo => repo.IsRunning(taskId));
        }

        public bool SchedulableTasksExist()
        {
            return Use<IPATaskRepository, bool>(repo => repo.SchedulableTasksExist());
        }

        /// <summary>
        /// Stores the task as a temporary definition, which a schedule and statuses can then
        /// refer to; the task gets its new id.
        /// </summary>
        public ValidateResult CreateTemporaryTask(PATask toCreate)
        {
            if (toCreate == null)
                throw new ArgumentNullException("toCreate");
            ValidateResult result = Store(toCreate, true);
            if (result.Success)
                toCreate.IsTemporary = true;
            return result;
        }

        /// <summary>
        /// Every stored task of the class with its latest run (Status null when it never ran).
        /// </summary>
        internal List<PATaskWithStatus> ListWithStatus(PATaskClass taskClass)
        {
            return Use<IPATaskRepository, List<PATaskDefinitionWithStatus>>(repo => repo.ListWithStatus(taskClass))
                .Select(t => new PATaskWithStatus(t)).ToList();
        }

        /// <summary>
        /// Stores a validated task as a definition, temporary or kept; the task gets its new id.
        /// </summary>
        internal ValidateResult Store(PATask toCreate, bool temporary)
        {
            ValidateResult result = toCreate.Validate();
            if (!result.Success)
                return result;
            PATaskDefinition definition = toCreate.ToDefinition();
            definition.Name = toCreate.Name;
            definition.IsSchedulable = toCreate.IsSchedulable;
            definition.SendEmailNotification = toCreate.SendEmailNotification;
            definition.CreatorId = toCreate.CreatorId;
            definition.CreatorName = toCreate.CreatorName;
            definition.IsTemporary = temporary;
            Use<IPATaskRepository>(repo => repo.Create(definition));
            toCreate.TaskId = definition.TaskId;
            return result;
        }

        /// <summary>
        /// Stores a validated task's settings and name on its definition, which must be of the
        /// task's own class.
        /// </summary>
        internal ValidateResult Update(PATask toUpdate, string notFound)
        {
            ValidateResult result = toUpdate.Validate();
            if (!result.Success)
                return result;
            Use<IPATaskRepository>(repo =>
            {
                PATaskDefinition definition = repo.Get(toUpdate.TaskId);
                if (definition == null || definition.TaskClass != toUpdate.TaskClass)
                {
                    result.AddError(notFound, "TaskId");
                    return;
                }
                definition.TaskDefinitionBlob = toUpdate.ToDefinition().TaskDefinitionBlob;
                definition.Name = toUpdate.Name;
                definition.SendEmailNotification = toUpdate.SendEmailNotification;
                repo.Update(definition);
            });
            return result;
        }

        #endregion

        #region Schedule

        public ValidateResult CreateSchedule(PATaskSchedule toCreate)
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskScheduleRepository>(repo => repo.Create(toCreate));
            return result;
        }

        public ValidateResult UpdateSchedule(PATaskSchedule toUpdate)
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskScheduleRepository>(repo => repo.Update(toUpdate));
            return result;
        }

        public ValidateResult DeleteSchedule(int taskScheduleId)
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskScheduleRepository>(repo => repo.Delete(taskScheduleId));
            return result;
        }

        public PATaskSchedule GetSchedule(int taskScheduleId)
        {
            return Use<IPATaskScheduleRepository, PATaskSchedule>(repo => repo.Get(taskScheduleId));
        }

        public List<PATaskSchedule> GetPendingSchedules(DateTime time)
        {
            return Use<IPATaskScheduleRepository, List<PATaskSchedule>>(repo => repo.ListPending(time));
        }

        public List<PATaskSchedule> GetSchedulesForTask(int taskId)
        {
            return Use<IPATaskScheduleRepository, List<PATaskSchedule>>(repo => repo.ListForTask(taskId));
        }

        public List<TaskScheduleListItem> SearchSchedules(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            var found = Use<IPATaskScheduleRepository, List<TaskScheduleListItem>>(repo => repo.ListForSearch(criteria, pageInfo, out count));
            totalCount = count;
            return found;
        }

        /// <summary>
        /// Runs a stored task now: a one-off schedule due now, which the task runner starts; 0
        /// when no task has the id.
        /// </summary>
        public int Schedule(int taskId)
        {
            PATaskDefinition task = Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId));
            if (task == null)
                return 0;
            var schedule = new PATaskSchedule
            {
                TaskId = taskId,
                Name = task.Name,
                RepeatType = PADateTimeRepeatType.Never,
                Enabled = true,
                NextRun = DateTime.Now,
                OwnsTask = false
            };
            CreateSchedule(schedule);
            return schedule.TaskScheduleId;
        }

        public int Schedule(int taskId, System.IO.Stream upload)
        {
            string folder = ImportExport.FileImportSourceUpload.UploadFolder(new SettingsRetrieveService(_unitOfWorkFactory, _repositoryFactory).GetTaskSettings().PayloadDirectoryPath, taskId);
            System.IO.Directory.CreateDirectory(folder);
            using (var file = System.IO.File.Create(System.IO.Path.Combine(folder, "upload.csv")))
                upload.CopyTo(file);
            return Schedule(taskId);
        }

        #endregion

        #region Status

        /// <summary>
        /// Stores a new status; it gets its new id.
        /// </summary>
        public ValidateResult CreateStatus(PATaskStatus toCreate)
        {
            if (toCreate == null)
                throw new ArgumentNullException("toCreate");
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.Create(toCreate));
            return result;
        }

        public ValidateResult UpdateStatus(PATaskStatus toUpdate)
        {
            if (toUpdate == null)
                throw new ArgumentNullException("toUpdate");
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.Update(toUpdate));
            return result;
        }

        /// <summary>
        /// Every status left in Cancelling becomes Cancelled.
        /// </summary>
        public void UpdateCancellingStatusToCancelled()
        {
            Use<IPATaskStatusRepository>(repo =>
            {
                foreach (PATaskStatus status in repo.ListForState(PATaskState.Cancelling))
                    repo.UpdateState(status.TaskStatusId, PATaskState.Cancelled);
            });
        }

        /// <summary>
        /// Marks for deletion every finished status that started before <paramref name="olderThan"/>.
        /// </summary>
        public ValidateResult MarkStatusForDelete(DateTime olderThan)
        {
            ValidateResult result = new ValidateResult();
            var finished = new[] { PATaskState.Cancelled, PATaskState.Successful, PATaskState.SuccessfulWithErrors, PATaskState.Unsuccessful };
            Use<IPATaskStatusRepository>(repo =>
            {
                foreach (PATaskState state in finished)
                    foreach (PATaskStatus status in repo.ListForState(state).Where(s => s.StartTimeStamp < olderThan))
                        repo.UpdateState(status.TaskStatusId, PATaskState.Deleted);
            });
            return result;
        }

        public ValidateResult MarkStatusForDelete(int taskStatusId)
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.UpdateState(taskStatusId, PATaskState.Deleted));
            return result;
        }

        public ValidateResult DeleteMarkedStatuses()
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.DeleteAllWithState(PATaskState.Deleted));
            return result;
        }

        /// <summary>
        /// The status with the id; null when there is none.
        /// </summary>
        public PATaskStatus GetStatusById(int taskStatusId)
        {
            // The repository's Get throws when no status has the id.
            try
            {
                return Use<IPATaskStatusRepository, PATaskStatus>(repo => repo.Get(taskStatusId));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public List<PATaskStatus> GetAllWithState(PATaskState state)
        {
            return Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForState(state));
        }

        /// <summary>
        /// Statuses whose task was asked to stop and has not yet.
        /// </summary>
        public List<PATaskStatus> GetCancelPending()
        {
            return Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForState(PATaskState.CancelPending));
        }

        /// <summary>
        /// Asks a running task to stop: its status moves to CancelPending, which the task runner
        /// passes on to the task.
        /// </summary>
        public ValidateResult CancelStatus(int taskStatusId)
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.UpdateState(taskStatusId, PATaskState.CancelPending));
            return result;
        }

        /// <summary>
        /// The stored task (null when none has the id), its newest status's id (0 when it never
        /// ran) and whether one of its schedules repeats.
        /// </summary>
        public PATaskDefinition GetStatus(int taskId, out int taskStatusId, out bool repeatJob)
        {
            PATaskStatus newest = Use<IPATaskStatusRepository, PATaskStatus>(repo => repo.GetNewest(taskId));
            taskStatusId = newest == null ? 0 : newest.TaskStatusId;
            repeatJob = GetSchedulesForTask(taskId).Any(s => s.RepeatType != PADateTimeRepeatType.Never);
            return Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId));
        }

        public ValidateResult Stop(int taskId, int taskStatusId)
        {
            return CancelStatus(taskStatusId);
        }

        public List<PATaskStatus> SearchStatus(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            if (criteria == null)
                throw new ArgumentNullException("TaskStatusSearchCriteria cannot be null.");
            int count = 0;
            var found = Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForSearch(criteria, pageInfo, out count));
            totalCount = count;
            return found;
        }

        #endregion
    }
}
