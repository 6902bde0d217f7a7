using System;
using System.Linq;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Tasks.Resources;
using AutoMapper;
using System.Data.Entity;
using PATaskStatus = BrareTra.RALNOTEC.Models.PATaskStatus;
using PATaskSchedule = BrareTra.RALNOTEC.Models.PATaskSchedule;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Provides operations for the creation and execution of PATasks.
    /// </summary>
    public partial class PATaskService : BaseService, IPATaskService
    {
        /// <summary>
        /// Simple constructor.
        /// </summary>
        /// <remarks>The default constructor uses the default <see cref="IUnitOfWorkFactory"/>.</remarks>
        public PATaskService() : base() { }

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
            using (IUnitOfWork uow = UnitOfWorkFactory.CreateUnitOfWork())
            {
                return operation(RepositoryFactory.Create<TRepository>(uow));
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
        /// <param name="taskId">The id of the task to delete.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        public ValidateResult DeleteTask(int taskId)
        {
            ValidateResult result = new ValidateResult();
            PATaskDefinition task = Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId));

            if (task != null)
            {
                using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    IPATaskRepository taskRepo = RepositoryFactory.Create<IPATaskRepository>(uow);
                    IPATaskScheduleRepository schedRepo = RepositoryFactory.Create<IPATaskScheduleRepository>(uow);
                    IPATaskStatusRepository statusRepo = RepositoryFactory.Create<IPATaskStatusRepository>(uow);

                    // Schedules and statuses are removed before the task, so no rows still refer
                    // to it.
                    schedRepo.DeleteForTask(taskId);
                    foreach (PATaskStatus stat in statusRepo.ListForTask(taskId))
                        statusRepo.Delete(stat.TaskStatusId);
                    taskRepo.Delete(taskId);

                    uow.Commit();
                }
            }
            else result.AddError("The task was not found.", "TaskId");

            return result;
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <param name="taskId">The id of the task to return.</param>
        /// <returns>a reference to a <see cref="PATask"/> if found, else <see langword="null"/>.</returns>
        public PATask GetTask(int taskId)
        {
            return FromDefinition(Use<IPATaskRepository, PATaskDefinition>(repo => repo.Get(taskId)));
        }

        /// <summary>
        /// Gets a list of all registered <see cref="PATask"/> that report <see cref="PATask.IsSchedulable"/> as <see langword="true"/>.
        /// </summary>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATask"/>.</returns>
        public List<PATask> ListSchedulableTasks()
        {
            return Use<IPATaskRepository, List<PATaskDefinition>>(repo => repo.ListSchedulableTasks())
                .Select(FromDefinition).Where(t => t != null).ToList();
        }

        /// <summary>
        /// Searches for registered <see cref="PATask"/>.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATask"/>.</returns>
        public List<PATask> SearchTasks(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            var found = Use<IPATaskRepository, List<PATaskDefinition>>(repo => repo.Search(criteria, pageInfo, out count));
            totalCount = count;
            return found.Select(FromDefinition).Where(t => t != null).ToList();
        }

        /// <summary>
        /// Checks if the task is currently running.
        /// </summary>
        /// <param name="taskId">The <see cref="PATask.TaskId"/> of the task to check; -1 checks for any task in the Running state.</param>
        public bool IsTaskRunning(int taskId)
        {
            if (taskId == -1)
                return Use<IPATaskStatusRepository, bool>(repo => repo.ListForState(PATaskState.Running).Any());
            return Use<IPATaskRepository, bool>(repo => repo.IsRunning(taskId));
        }

        /// <summary>
        /// Checks if the database contains a Schedulable <see cref="PATask"/>.
        /// </summary>
        /// <returns><see langword="true"/> if such a task exists, else <see langword="false"/>.</returns>
        public bool SchedulableTasksExist()
        {
            return Use<IPATaskRepository, bool>(repo => repo.SchedulableTasksExist());
        }

        /// <summary>
        /// Creates a <see cref="PATask"/> ephemeral tasks.
        /// </summary>
        /// <param name="toCreate">A reference to the <see cref="PATask"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toCreate"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">If the <see cref="PATask.TaskId"/> for <paramref name="toCreate"/> is not the default value (and if not 0, nothing will be added to the database).</exception>
        public ValidateResult CreateTemporaryTask(PATask toCreate)
        {
            ValidateResult result = new ValidateResult();

            if (toCreate != null)
            {
                // A TaskId of 0 marks a new task. Any other value throws before anything is
                // written.
                if (toCreate.TaskId == 0)
                {
                    result = Store(toCreate, true);
                    if (result.Success)
                        toCreate.IsTemporary = true;
                }
                else throw new ArgumentException("The PATask has an existing TaskId. If the PATask is derived from a pre-existing PATask entry, you need to create a new PATask.");
            }
            else throw new ArgumentNullException("toCreate", "Cannot create a null PATask.");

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

        #region TaskStatus data operations

        /// <summary>
        /// Creates a <see cref="PATaskStatus"/> entry.  <see cref="PATaskStatus.TaskId"/> is used to determine which <see cref="PATask"/> to associate it with.
        /// </summary>
        /// <param name="toCreate">A reference to the <see cref="PATaskStatus"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toCreate"/> is <see langword="null"/>.</exception>
        public ValidateResult CreateStatus(PATaskStatus toCreate)
        {
            ValidateResult result = new ValidateResult();

            if (toCreate != null)
            {
                if (toCreate.TaskStatusId == 0)
                {
                    // A status of no task (a run of the system's own) is stored as given; one that
                    // names a task needs the task stored.
                    if (toCreate.TaskId == null || Use<IPATaskRepository, PATaskDefinition>(taskRepo => taskRepo.Get(toCreate.TaskId.Value)) != null)
                        Use<IPATaskStatusRepository>(repo => repo.Create(toCreate));
                    else result.AddError("The task was not found.", "TaskId");
                }
                else throw new ArgumentException("The TaskStatusId of toCreate must be the default value.");
            }
            else throw new ArgumentNullException("toCreate");

            return result;
        }

        /// <summary>
        /// Marks a <see cref="PATaskStatus"/> entries as inactive.
        /// </summary>
        /// <param name="taskStatusId">The id of the status entry to mark.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <remarks>No record of the entries are maintained and this cannot be reversed.</remarks>
        public ValidateResult MarkStatusForDelete(int taskStatusId)
        {
            ValidateResult result = new ValidateResult();

            using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
            {
                IPATaskStatusRepository taskRepo = RepositoryFactory.Create<IPATaskStatusRepository>(uow);
                PATaskStatus status = GetStatusById(taskStatusId);

                if (status != null)
                {
                    taskRepo.UpdateState(taskStatusId, PATaskState.Deleted);
                }
                else result.AddError("The status was not found.", "TaskStatusId");

                // The commit also runs when the status was not found. In that case there are no
                // changes to write.
                uow.Commit();
            }

            return result;
        }

        /// <summary>
        /// Marks a number of <see cref="PATaskStatus"/> entries as inactive.
        /// </summary>
        /// <param name="olderThan">Every finished entry that started before this value will be marked.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <remarks>No record of the entries are maintained and this cannot be reversed.</remarks>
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

        /// <summary>
        /// Deletes all <see cref="PATaskStatus"/> entries that have been marked for deletion.  This is an unrecoverable operation.
        /// </summary>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        public ValidateResult DeleteMarkedStatuses()
        {
            ValidateResult result = new ValidateResult();
            Use<IPATaskStatusRepository>(repo => repo.DeleteAllWithState(PATaskState.Deleted));
            return result;
        }

        /// <summary>
        /// Gets a <see cref="PATaskStatus"/>.
        /// </summary>
        /// <param name="taskStatusId">The id of the status to return.</param>
        /// <returns>a reference to a <see cref="PATaskStatus"/> if found, else <see langword="null"/>.</returns>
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

        /// <summary>
        /// Updates a <see cref="PATaskStatus"/> entry.
        /// </summary>
        /// <param name="toUpdate">A reference to the populated <see cref="PATaskStatus"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toUpdate"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">The <see cref="PATaskStatus.TaskStatusId"/> must not be the default value.</exception>
        public ValidateResult UpdateStatus(PATaskStatus toUpdate)
        {
            ValidateResult result = new ValidateResult();

            if (toUpdate != null)
            {
                // A TaskStatusId of 0 means the status is not stored yet, so it cannot be updated.
                if (toUpdate.TaskStatusId != 0)
                {
                    Use<IPATaskStatusRepository>(repo => repo.Update(toUpdate));
                }
                else throw new ArgumentException("The TaskStatusId was not set on the populated PATaskStatus.");
            }
            else throw new ArgumentNullException("toUpdate");

            return result;
        }

        /// <summary>
        /// Update all <see cref="PATaskState.Cancelling"/> statuses, and those whose stop was asked for
        /// (<see cref="PATaskState.CancelPending"/>, as CancelStatus stores it), to <see cref="PATaskState.Cancelled"/>
        /// </summary>
        public void UpdateCancellingStatusToCancelled()
        {
            Use<IPATaskStatusRepository>(repo =>
            {
                foreach (PATaskStatus status in repo.ListForState(PATaskState.Cancelling).Concat(repo.ListForState(PATaskState.CancelPending)))
                {
                    // Each status is switched to Cancelled individually. No other fields,
                    // including LastUpdated, are touched here.
                    repo.UpdateState(status.TaskStatusId, PATaskState.Cancelled);
                }
            });
        }

        /// <summary>
        /// Searches for <see cref="PATaskStatus"/> entries.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskStatusSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATaskStatus"/>.</returns>
        public List<PATaskStatus> SearchStatus(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<PATaskStatus> ret = new List<PATaskStatus>();

            if (criteria != null)
            {
                int count = 0;
                ret = Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForSearch(criteria, pageInfo, out count));
                totalCount = count;
            }
            else throw new ArgumentNullException("TaskStatusSearchCriteria cannot be null.");

            return ret;
        }

        /// <summary>
        /// Gets all <see cref="PATaskStatus"/> entries with the given state.
        /// </summary>
        /// <returns>An empty <see cref="List{T}"/> if none were found.</returns>
        public List<PATaskStatus> GetAllWithState(PATaskState state)
        {
            return Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForState(state));
        }

        /// <summary>
        /// Gets all status entries who have a <see cref="PATaskState.CancelPending"/> state.
        /// </summary>
        public List<PATaskStatus> GetCancelPending()
        {
            return Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForState(PATaskState.CancelPending));
        }

        /// <summary>
        /// Cancels a currently running <see cref="PATask"/>.
        /// </summary>
        /// <param name="taskStatusId">The id of the status associated with the running <see cref="PATask"/>.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <remarks>If the task is not actively running, an error will be returned.</remarks>
        public ValidateResult CancelStatus(int taskStatusId)
        {
            ValidateResult result = new ValidateResult();

            using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
            {
                IPATaskStatusRepository taskRepo = RepositoryFactory.Create<IPATaskStatusRepository>(uow);
                PATaskStatus sendBack = GetStatusById(taskStatusId);
                if (sendBack != null)
                {
                    // A waiting or running status moves to CancelPending, which the task runner
                    // passes on to the task.
                    if (sendBack.State == PATaskState.WaitingToRun || sendBack.State == PATaskState.Running)
                    {
                        taskRepo.UpdateState(taskStatusId, PATaskState.CancelPending);
                    }
                    else result.AddError("The task is not running.", "TaskStatusId", ValidationErrorType.Warning);
                }
                else result.AddError("The status was not found.", "TaskStatusId");
            }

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
            // the run of the task named; another task's run with the id is left
            PATaskStatus run = GetStatusById(taskStatusId);
            return CancelStatus(run != null && run.TaskId == taskId ? taskStatusId : 0);
        }

        public PATaskStatus GetTaskStatus(int taskStatusId)
        {
            return GetStatusById(taskStatusId);
        }

        public void CancelTaskStatus(PATaskStatus taskStatus)
        {
            CancelStatus(taskStatus.TaskStatusId);
            taskStatus.State = GetStatusById(taskStatus.TaskStatusId).State;
        }

        #endregion

        #region TaskSchedule data operations

        /// <summary>
        /// Create a <see cref="PATaskSchedule"/> for a <see cref="PATask"/>.  <see cref="PATaskSchedule.TaskId"/> is used to determine which <see cref="PATask"/> to associate it with.
        /// </summary>
        /// <param name="toCreate">A reference to the <see cref="PATaskSchedule"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toCreate"/> is <see langword="null"/>.</exception>
        public ValidateResult CreateSchedule(PATaskSchedule toCreate)
        {
            ValidateResult result = new ValidateResult();

            if (toCreate != null)
            {
                // A TaskScheduleId of 0 marks a new schedule. The task named by TaskId must exist,
                // or an ArgumentException is thrown.
                if (toCreate.TaskScheduleId == 0)
                {
                    if (Use<IPATaskRepository, PATaskDefinition>(taskRepo => taskRepo.Get(toCreate.TaskId)) != null)
                    {
                        // A schedule given no first run starts at the first moment that fits it.
                        toCreate.NextRun = toCreate.NextRun ?? toCreate.NextRunAfter(DateTime.Now);
                        Use<IPATaskScheduleRepository>(repo => repo.Create(toCreate));
                    }
                    else throw new ArgumentException("The PATaskStatus.Task.TaskId was not set on the populated PATaskStatus.");
                }
                else throw new ArgumentException("The TaskScheduleId must equal 0.");
            }
            else throw new ArgumentNullException("toCreate", "TaskSchedule cannot be null.");

            return result;
        }

        /// <summary>
        /// Deletes a <see cref="PATaskSchedule"/>.
        /// </summary>
        /// <param name="taskScheduleId">The id of the <see cref="PATaskSchedule"/> to delete.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        public ValidateResult DeleteSchedule(int taskScheduleId)
        {
            ValidateResult result = new ValidateResult();

            using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
            {
                IPATaskScheduleRepository repo = RepositoryFactory.Create<IPATaskScheduleRepository>(uow);
                PATaskSchedule sched = repo.Get(taskScheduleId);

                if (sched != null)
                {
                    repo.Delete(taskScheduleId);
                }
                else result.AddError("The schedule was not found.", "TaskScheduleId", ValidationErrorType.Warning);

                // The commit runs in every branch. Only a successful delete has anything to write.
                uow.Commit();
            }

            return result;
        }

        /// <summary>
        /// Gets a <see cref="PATaskSchedule"/> record.
        /// </summary>
        /// <param name="taskScheduleId">The id of the <see cref="PATaskSchedule"/> to return.</param>
        /// <returns>A reference to a fully populated <see cref="PATaskSchedule"/> if found, else <see langword="null"/>.</returns>
        public PATaskSchedule GetSchedule(int taskScheduleId)
        {
            return Use<IPATaskScheduleRepository, PATaskSchedule>(repo => repo.Get(taskScheduleId));
        }

        /// <summary>
        /// Gets a list of <see cref="PATaskSchedule"/> that have a NextRunTime before the indicated time.
        /// </summary>
        /// <param name="time">The time point to compare.</param>
        /// <returns>A <see cref="List{T}">List{PATaskSchedule}</see> of all schedules found.</returns>
        public List<PATaskSchedule> GetPendingSchedules(DateTime time)
        {
            return Use<IPATaskScheduleRepository, List<PATaskSchedule>>(repo => repo.ListPending(time));
        }

        /// <summary>
        /// Searches for <see cref="PATaskSchedule"/> entries.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskScheduledSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="TaskScheduleListItem"/>.</returns>
        public List<TaskScheduleListItem> SearchSchedules(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<TaskScheduleListItem> ret = new List<TaskScheduleListItem>();

            if (criteria != null)
            {
                int count = 0;
                ret = Use<IPATaskScheduleRepository, List<TaskScheduleListItem>>(repo => repo.ListForSearch(criteria, pageInfo, out count));
                totalCount = count;
            }
            else throw new ArgumentNullException("TaskScheduleSearchCriteria cannot be null.");

            return ret;
        }

        /// <summary>
        /// Gets the <see cref="PATaskSchedule"/> records for a given <see cref="PATask"/>.
        /// </summary>
        /// <param name="taskId">The id of the task to return schedules for.</param>
        /// <returns>a reference to a reference to a <see cref="List{T}">List</see> of <see cref="PATaskSchedule"/>.</returns>
        public List<PATaskSchedule> GetSchedulesForTask(int taskId)
        {
            return Use<IPATaskScheduleRepository, List<PATaskSchedule>>(repo => repo.ListForTask(taskId));
        }

        /// <summary>
        /// Updates a <see cref="PATaskSchedule"/> entry.
        /// </summary>
        /// <param name="toUpdate">A reference to the populated <see cref="PATaskSchedule"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toUpdate"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">The <see cref="PATaskSchedule.TaskScheduleId"/> must not be the default value.</exception>
        public ValidateResult UpdateSchedule(PATaskSchedule toUpdate)
        {
            ValidateResult result = new ValidateResult();

            if (toUpdate != null)
            {
                if (toUpdate.TaskScheduleId != 0)
                {
                    PATaskDefinition task = Use<IPATaskRepository, PATaskDefinition>(taskRepo => taskRepo.Get(toUpdate.TaskId));
                    PATaskSchedule dataLayer = GetSchedule(toUpdate.TaskScheduleId);
                    // Both the schedule and the task must exist. Each missing one is
                    // reported under its own field name.
                    if (dataLayer != null && task != null)
                        Use<IPATaskScheduleRepository>(repo => repo.Update(toUpdate));
                    else if (dataLayer == null)
                        result.AddError("The schedule was not found.", "TaskScheduleId");
                    else
                        result.AddError("The task was not found.", "TaskId");
                }
                else throw new ArgumentException("The TaskScheduleId was not set on the populated PATaskSchedule.");
            }
            else throw new ArgumentNullException("toUpdate","Cannot update a null TaskSchedule.");

            return result;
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
            string folder = ImportExport.FileImportSourceUpload.UploadFolder(new SettingsRetrieveService(UnitOfWorkFactory, RepositoryFactory).GetTaskSettings().PayloadDirectoryPath, taskId);
            System.IO.Directory.CreateDirectory(folder);
            using (var file = System.IO.File.Create(System.IO.Path.Combine(folder, "upload.csv")))
                upload.CopyTo(file);
            return Schedule(taskId);
        }

        #endregion
    }
}
