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
    public class PATaskService : BaseService, IPATaskService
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

        #region Task data operations

        /// <summary>
        /// Deletes the task (and its associated statuses and schedules).
        /// </summary>
        /// <param name="taskId">The id of the task to delete.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentException">If no task exists with <see cref="PATask.TaskId"/> <paramref name="taskId"/>.</exception>
        public ValidateResult DeleteTask(int taskId)
        {
            ValidateResult result = new ValidateResult();
            // GetTask also returns null for a task whose class has no registered definition. Such
            // a task is reported as not found and is not deleted.
            PATask task = GetTask(taskId);

            if (task != null)
            {
                using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>(uow);
                    ITaskScheduleRepository schedRepo = RepositoryFactory.GetRepository<ITaskScheduleRepository>(uow);

                    // Schedules and statuses are removed before the task, so no rows still refer
                    // to it. All three deletes share one commit, so either all of them persist or
                    // none do.
                    foreach (BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched in taskRepo.ListSchedulesForTask(taskId))
                        schedRepo.Delete(sched);
                    foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus stat in taskRepo.ListStatusesForTask(taskId))
                        taskRepo.DeleteTaskStatus(stat);
                    taskRepo.DeleteTask(task);

                    // Nothing is written until this commit, so a failure in any earlier delete
                    // leaves the task intact.
                    uow.Commit();

                    AddToListing(result.Message,TaskMessages.DeleteSuccess);
                }
            }
            else AddToListing(result.Errors, new ValidationError("TaskId", TaskMessages.TaskNotFoundError));

            return result;
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <param name="taskId">The id of the task to return.</param>
        /// <returns>a reference to a <see cref="PATask"/> if found, else <see langword="null"/>.</returns>
        public PATask GetTask(int taskId)
        {
            PATask ret = null;
            Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();

            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                BrareTra.RALNOTEC.DataLayer.PATask task = taskRepo.GetTask(taskId);
                // A stored task whose class has no registered definition is returned as null,
                // exactly like a missing id, because a PATask can only be built from its
                // definition's constructor.
                if (task != null && defns.ContainsKey((int)task.TaskClass))
                {
                    BrareTra.RALNOTEC.Models.PATaskDefinition defn = defns[(int)task.TaskClass];
                    ret = new PATask(defn.Constructor);
                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATask,PATask>(task, ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets a list of all registered <see cref="PATask"/> that report <see cref="PATask.Schedulable"/> as <see langword="true"/>.
        /// </summary>
        /// <remarks>If none are found, an empty <see cref="List{T}"/> is returned. Blocked tasks are not listed.</remarks>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATask"/>.</returns>
        public List<PATask> ListSchedulableTasks()
        {
            List<PATask> ret = new List<PATask>();

            Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                // The exclusion compares classes with the stored task named "Blocked", not with a
                // fixed value.
                BrareTra.RALNOTEC.Models.PATaskClass blocked = taskRepo.GetTaskByName("Blocked").TaskClass;
                foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.ListTasks())
                    if (defns.ContainsKey((int)task.TaskClass) && task.TaskClass != blocked)
                    {
                        BrareTra.RALNOTEC.Models.PATaskDefinition d = defns[(int)task.TaskClass];
                        // An instance is built only to read Schedulable, because the flag belongs
                        // to the constructed task, not to the stored row.
                        if (d.Constructor().Schedulable)
                        {
                            // The definition's constructor is passed on so that the returned task
                            // can build its own concrete instance. The stored fields are then
                            // copied over it.
                            PATask c = new PATask(d.Constructor);
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATask, PATask>(task, c);
                            ret.Add(c);
                        }
                    }
            }

            return ret;
        }

        /// <summary>
        /// Searches for registered <see cref="PATask"/>.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATask"/>.</returns>
        /// <remarks>This function uses the <see cref="TaskSearchCriteria.TaskId"/> as an indicator of whether to return a paged subset or not.</remarks>
        public List<PATask> SearchTasks(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<PATask> ret = new List<PATask>();

            Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                // The total count comes from the full, unpaged query for these criteria. The
                // second SearchTask call then reads only the page that the context selects.
                using (IPagingContext<BrareTra.RALNOTEC.DataLayer.PATask> context = PagingContext<BrareTra.RALNOTEC.DataLayer.PATask>.Create(taskRepo.SearchTask(criteria), pageInfo, out totalCount))
                    foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.SearchTask(context))
                        if (defns.ContainsKey((int)task.TaskClass))
                        {
                            PATask c = new PATask(defns[(int)task.TaskClass].Constructor);
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATask, PATask>(task, c);
                            ret.Add(c);
                        }
            }

            return ret;
        }

        /// <summary>
        /// Checks if the task is currently running.
        /// </summary>
        /// <param name="taskId">The <see cref="PATask.TaskId"/> of the task to check.</param>
        /// <returns><see langword="true"/> if there is an entry in the <see cref="PATaskStatus"/> table with a corresponding <see cref="PATaskStatus.TaskId"/> and a state of either <see cref="PATaskState.Running"/> or <see cref="PATaskState.Pending"/>, else <see langword="false"/>.</returns>
        public bool IsTaskRunning(int taskId)
        {
            bool ret = false;
            
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                ret = taskRepo.GetStatusForTask(new List<PATaskState>() { PATaskState.Running, PATaskState.Pending }, taskId).Count != 0;

            return ret;
        }

        /// <summary>
        /// Checks if the database contains a Schedulable <see cref="PATask"/>.
        /// </summary>
        /// <returns><see langword="true"/> if such a task exists, else <see langword="false"/>.</returns>
        public bool SchedulableTasksExist()
        {
            bool ret = false;

            Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.ListTasks())
                    if (defns.ContainsKey((int)task.TaskClass))
                    {
                        BrareTra.RALNOTEC.Models.PATaskDefinition d = defns[(int)task.TaskClass];
                        // This stops at the first match. Unlike ListSchedulableTasks, it does not
                        // exclude the Blocked task.
                        if (d.Constructor().Schedulable)
                        {
                            ret = true;
                            break;
                        }
                    }

            return ret;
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
                    BrareTra.RALNOTEC.Models.PATaskDefinition defn = GetTaskDefinition(toCreate.TaskClass);
                    if (defn != null)
                    {
                        // The data row starts with id 0 and the caller's class. The mapping then
                        // copies the remaining fields from toCreate.
                        BrareTra.RALNOTEC.DataLayer.PATask mappedData = new BrareTra.RALNOTEC.DataLayer.PATask(0, toCreate.TaskClass);
                        Mapper.Map<PATask, BrareTra.RALNOTEC.DataLayer.PATask>(toCreate, mappedData);

                        BrareTra.RALNOTEC.DataLayer.PATask created;
                        using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
                        {
                            created = RepositoryFactory.GetRepository<ITaskRepository>(uow).CreateTask(mappedData);
                            uow.Commit();
                        }

                        // A null result from CreateTask is reported as a duplicate name. Nothing
                        // is committed for it, and toCreate keeps id 0.
                        if (created != null)
                        {
                            // This copies the stored values, including the generated TaskId, back
                            // into the caller's object.
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATask, PATask>(created, toCreate);

                            AddToListing(result.Message, TaskMessages.CreateSuccess);
                        }
                        else AddToListing(result.Errors, new ValidationError("TaskName", TaskMessages.DuplicateName, ValidationErrorType.Warning));
                    }
                    else AddToListing(result.Errors, new ValidationError("TaskClass", TaskMessages.DefinitionNotFound, ValidationErrorType.Warning));
                }
                else throw new ArgumentException("The PATask has an existing TaskId. If the PATask is derived from a pre-existing PATask entry, you need to create a new PATask.");
            }
            else throw new ArgumentNullException("toCreate", "Cannot create a null PATask.");

            return result;
        }

        #endregion

        #region TaskStatus data operations

        /// <summary>
        /// Creates a <see cref="PATaskStatus"/> entry.  <see cref="PATaskStatus.TaskId"/> is used to determine which <see cref="PATask"/> to associate it with.  Blocked tasks are not scheduled.
        /// </summary>
        /// <param name="toCreate">A reference to the <see cref="PATaskStatus"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toCreate"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><see cref="PATaskStatus.TaskStatusId"/> is not the default (and also not <see cref="PATaskStatus.Definition"/> or not <see cref="PATaskStatus.Task"/>).</exception>
        public ValidateResult CreateStatus(PATaskStatus toCreate)
        {
            ValidateResult result = new ValidateResult();

            if (toCreate != null)
            {
                // All three conditions are required. A status needs a definition to take its class
                // from and a task to belong to.
                if (toCreate.TaskStatusId == 0 && toCreate.Definition != null && toCreate.Task != null)
                {
                    using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                    {
                        // Created and LastUpdated get the same timestamp, so a new status shows no
                        // update time after its creation.
                        toCreate.Created = toCreate.LastUpdated = DateTime.Now;
                        // The class is always taken from the definition, whatever class the caller
                        // set.
                        toCreate.TaskClass = toCreate.Definition.TaskClass;
                        // The initiator id is kept only for user-started statuses. Every other
                        // initiator type is stored as 0.
                        toCreate.InitiatorId = (toCreate.InitiatorType == PATaskInitiatorType.User ? toCreate.InitiatorId : 0);

                        BrareTra.RALNOTEC.DataLayer.PATask taskInfo = taskRepo.GetTask(toCreate.TaskId);
                        if (taskInfo != null)
                        {
                            // A stored status that matches the mapped one counts as a duplicate.
                            // toCreate is then overwritten with the stored values, so the caller
                            // gets back the existing entry instead of a new one.
                            BrareTra.RALNOTEC.DataLayer.PATaskStatus mapStatus = taskRepo.GetStatus(Mapper.Map<PATaskStatus, BrareTra.RALNOTEC.DataLayer.PATaskStatus>(toCreate));
                            if (mapStatus != null)
                            {
                                Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(mapStatus, toCreate);

                                AddToListing(result.Errors, new ValidationError("TaskStatusId", TaskMessages.DuplicateName, ValidationErrorType.Error));
                                result.IsCreated = false;
                            }
                            else if (taskInfo.TaskClass != taskRepo.GetTaskByName("Blocked").TaskClass)
                            {
                                BrareTra.RALNOTEC.DataLayer.PATaskStatus mapped = Mapper.Map<PATaskStatus, BrareTra.RALNOTEC.DataLayer.PATaskStatus>(toCreate);
                                using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
                                {
                                    ITaskRepository uowTaskRepo = RepositoryFactory.GetRepository<ITaskRepository>(uow);
                                    BrareTra.RALNOTEC.DataLayer.PATaskStatus created = uowTaskRepo.CreateTaskStatus(mapped);
                                    // The lock is read through the same unit of work as the new
                                    // status and before the commit. activeLock.LastStatus is
                                    // therefore read before this status is saved.
                                    BrareTra.RALNOTEC.DataLayer.TaskLock activeLock = uowTaskRepo.GetLockedBy(RepositoryFactory.GetRepository<ILockRepository>(uow).GetLock(1), taskInfo.TaskId);
                                    uow.Commit();

                                    // The caller's object receives the stored values, including
                                    // the new TaskStatusId.
                                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(created, toCreate);

                                    AddToListing(result.Message, TaskMessages.CreateStatusSuccess);
                                    
                                    // The database mode is switched only for a status of the Lock
                                    // task whose state differs from the lock's last status. Any
                                    // other status created directly in the Cancelling state
                                    // instead moves every Cancelling status to Cancelled.
                                    if (result.IsSuccess && taskInfo.TaskClass == taskRepo.GetTaskByName("Lock").TaskClass && mapped.State != activeLock.LastStatus)
                                        if (DatabaseMaintenance.Default.ModifyDatabaseMode(created.TaskStatusId, true))
                                            AddToListing(result.Message, new ValidationError(ValidationErrorType.Success, TaskMessages.CreateLockSuccess));
                                        else AddToListing(result.Errors, new ValidationError("DatabaseMode", TaskMessages.Error_SetDatabaseMode, ValidationErrorType.Warning));
                                    else if (created.State == (int)PATaskState.Cancelling)
                                        this.UpdateCancellingStatusToCancelled();
                                }
                            }
                            else
                            {
                                AddToListing(result.Errors, new ValidationError("TaskClass", TaskMessages.BlockedTaskError, ValidationErrorType.Warning));
                                result.IsCreated = false;
                            }
                        }
                        else AddToListing(result.Errors, new ValidationError("TaskId", TaskMessages.TaskNotFoundError));
                    }
                }
                else throw new ArgumentException("The TaskStatusId, Definition and Task of toCreate must all be non-default values.");
            }
            else throw new ArgumentNullException("toCreate", TaskMessages.ArgNull_CreateStatus);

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
                ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>(uow);
                BrareTra.RALNOTEC.DataLayer.PATaskStatus status = taskRepo.GetStatus(taskStatusId);

                if (status != null)
                {
                    // Only Pending or Overdue statuses are first moved to Cancelling, and
                    // LastUpdated is stamped when that happens.
                    if (status.State == (int)PATaskState.Pending || status.State == (int)PATaskState.Overdue)
                    {
                        status.LastUpdated = DateTime.Now;
                        taskRepo.UpdateStatusState(status, PATaskState.Cancelling);
                        AddToListing(result.Message, TaskMessages.MarkForDelete_Success);
                    }
                    // This step runs whatever the status's state is. Running or finished statuses
                    // are marked for delete without first passing through Cancelling.
                    if (!(ValidationErrorType.Error == result.Message.FindWorst().ErrorType))
                    {
                        taskRepo.UpdateForDelete(status);
                        AddToListing(result.Message, TaskMessages.MarkForDelete_Success);
                    }
                }
                else AddToListing(result.Errors, new ValidationError("TaskStatusId", TaskMessages.NotFoundError));

                // The commit also runs when the status was not found. In that case there are no
                // changes to write.
                uow.Commit();
            }

            return result;
        }

        /// <summary>
        /// Marks a number of <see cref="PATaskStatus"/> entries as inactive.
        /// </summary>
        /// <param name="olderThan">All entries with a <see cref="PATaskStatus.LastUpdated"/> older than this value will be marked.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <remarks>No record of the entries are maintained and this cannot be reversed.</remarks>
        public ValidateResult MarkStatusForDelete(DateTime olderThan)
        {
            ValidateResult result = new ValidateResult();

            // StateIn combines two states with a bitwise OR, so these criteria select either
            // Pending or Overdue. The start date of 1900 covers every entry last updated before
            // olderThan.
            BrareTra.RALNOTEC.DataLayer.TaskStatusSearchCriteria criteria = new BrareTra.RALNOTEC.DataLayer.TaskStatusSearchCriteria() { TaskStatusId = 0, TimespanStart = new DateTime(1900, 1, 1), TimespanEnd = olderThan, Defunct = false, StateIn = PATaskState.Pending | PATaskState.Overdue };

            using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
            {
                ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>(uow);
                // Each match is moved to Cancelling and then marked for delete. All of these
                // changes are committed together, so either they all persist or none do.
                foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus status in taskRepo.GetCompletedTasks(criteria))
                {
                    status.LastUpdated = DateTime.Now;
                    taskRepo.UpdateStatusState(status, PATaskState.Cancelling);
                    taskRepo.UpdateForDelete(status);
                    // One success message is added per status marked, so an empty result means
                    // nothing matched.
                    AddToListing(result.Message, TaskMessages.MarkForDelete_Success);
                }

                uow.Commit();
            }

            return result;
        }

        /// <summary>
        /// Deletes all <see cref="PATaskStatus"/> entries that have been marked for deletion.  This is an unrecoverable operation.
        /// </summary>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        public ValidateResult DeleteMarkedStatuses()
        {
            ValidateResult result = new ValidateResult();

            using (IUnitOfWork uow = UnitOfWorkFactory.GetUnitOfWork())
            {
                ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>(uow);
                // Only statuses that were marked beforehand are removed. The result carries no
                // messages, even when rows were deleted.
                foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus status in taskRepo.GetMarkedStatuses())
                    taskRepo.DeleteTaskStatus(status);

                uow.Commit();
            }

            return result;
        }

        /// <summary>
        /// Gets a <see cref="PATaskStatus"/>.
        /// </summary>
        /// <param name="taskStatusId">The id of the status to return.</param>
        /// <returns>a reference to a <see cref="PATaskStatus"/> if found, else <see langword="null"/>.</returns>
        public PATaskStatus GetStatusById(int taskStatusId)
        {
            PATaskStatus ret = null;

            using (ITaskRepository repo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                BrareTra.RALNOTEC.DataLayer.PATaskStatus stat = repo.GetStatus(taskStatusId);
                if (stat != null)
                {
                    ret = Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(stat);
                    // The definition and the task are loaded separately. Task is null when its
                    // class has no registered definition.
                    ret.Definition = GetTaskDefinition(ret.TaskClass);
                    ret.Task = GetTask(ret.TaskId);
                }
            }

            return ret;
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
                    using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                    {
                        BrareTra.RALNOTEC.DataLayer.PATaskStatus dLayer = taskRepo.GetStatus(toUpdate.TaskStatusId);
                        if (dLayer != null)
                        {
                            // The state held before the update is kept so the Block rule below can
                            // compare against it.
                            PATaskStatus orig = new PATaskStatus();
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(dLayer, orig);

                            Mapper.Map<PATaskStatus, BrareTra.RALNOTEC.DataLayer.PATaskStatus>(toUpdate, dLayer);
                            // As on create, the initiator id is kept only for user-started
                            // statuses. Every other initiator type is stored as 0.
                            dLayer.InitiatorId = (toUpdate.InitiatorType == PATaskInitiatorType.User ? toUpdate.InitiatorId : 0);
                            dLayer.LastUpdated = DateTime.Now;
                            // A Success reported for a Block-class status is not stored as
                            // Success. The status is put into the Cancelling state instead.
                            if (toUpdate.State == PATaskState.Success && toUpdate.TaskClass == taskRepo.GetTaskByName("Block").TaskClass)
                                taskRepo.UpdateStatusState(dLayer, PATaskState.Cancelling);
                            else taskRepo.UpdateStatus(dLayer);

                            // The caller's object is refreshed from the stored row, so its State
                            // reflects any forced Cancelling.
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(dLayer, toUpdate);

                            // The re-read state decides the outcome. A status that ends up
                            // Cancelling is reported as a warning and IsUpdated is false, even
                            // though the row was written.
                            if (dLayer.State == (int)PATaskState.Cancelling)
                            {
                                AddToListing(result.Errors, new ValidationError("State", TaskMessages.UpdateStatus_Cancelling, ValidationErrorType.Warning));
                                result.IsUpdated = false;
                            }
                            else if (orig.State == PATaskState.Success
                                && dLayer.TaskClass == taskRepo.GetTaskByName("Block").TaskClass
                                && toUpdate.State == PATaskState.Cancelled)
                            {
                                AddToListing(result.Errors, new ValidationError("State", TaskMessages.UpdateStatus_Blocked, ValidationErrorType.Warning));
                                toUpdate.State = orig.State;
                                result.IsUpdated = false;
                            }
                            else AddToListing(result.Message, TaskMessages.UpdateStatusSuccess);
                        }
                        else AddToListing(result.Errors, new ValidationError("TaskStatusId", TaskMessages.NotFoundError));
                    }
                }
                else throw new ArgumentException("The TaskStatusId was not set on the populated PATaskStatus.");
            }
            else throw new ArgumentNullException("toUpdate", TaskMessages.ArgNull_UpdateStatus);

            return result;
        }

        /// <summary>
        /// Update all <see cref="PATaskState.Cancelling"/> statuses to <see cref="PATaskState.Cancelled"/>
        /// </summary>
        public void UpdateCancellingStatusToCancelled()
        {
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus dataLayer in taskRepo.GetByState(1, PATaskState.Cancelling, null, false))
                {
                    // Each status is switched to Cancelled individually. No other fields,
                    // including LastUpdated, are touched here.
                    taskRepo.UpdateStatusState(dataLayer, PATaskState.Cancelled);
                }
            }
        }

        /// <summary>
        /// Searches for <see cref="PATaskStatus"/> entries.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskStatusSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="PATaskStatus"/>.</returns>
        /// <remarks>This function uses the <see cref="TaskStatusSearchCriteria.TaskStatusId"/> as an indicator of whether to return a paged subset or not.</remarks>
        public List<PATaskStatus> SearchStatus(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<PATaskStatus> ret = new List<PATaskStatus>();

            if (criteria != null)
            {
                Dictionary<int, PATask> tasks = new Dictionary<int, PATask>();
                using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                {
                    // The tasks are loaded once per call, so each status reuses its task instead
                    // of querying again.
                    foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.ListTasks())
                        tasks.Add(task.TaskId, GetTask(task.TaskId));

                    using (IPagingContext<BrareTra.RALNOTEC.DataLayer.PATaskStatus> cont = PagingContext<BrareTra.RALNOTEC.DataLayer.PATaskStatus>.Create(taskRepo.SearchTaskStatus(criteria), pageInfo, out totalCount))
                        foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus status in taskRepo.SearchTaskStatus(cont))
                        {
                            PATaskStatus taskStat = new PATaskStatus();
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus, PATaskStatus>(status, taskStat);
                            taskStat.Definition = GetTaskDefinition(taskStat.TaskClass);
                            // Every status must refer to a task returned by ListTasks, or the
                            // dictionary lookup throws. The entry can still be null when that
                            // task's class has no registered definition.
                            taskStat.Task = tasks[taskStat.TaskId];
                            ret.Add(taskStat);
                        }
                }
            }
            else throw new ArgumentNullException("TaskStatusSearchCriteria cannot be null.");

            return ret;
        }

        /// <summary>
        /// Gets all <see cref="PATaskStatus"/> entries with the given state.
        /// </summary>
        /// <returns>An empty <see cref="List{T}"/> if none were found or all error out.</returns>
        public List<PATaskStatus> GetAllWithState(PATaskState state)
        {
            List<PATaskStatus> ret = new List<PATaskStatus>();
            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                Dictionary<int, PATask> statTasks = new Dictionary<int, PATask>();
                foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.ListTasks())
                    statTasks.Add(task.TaskId, GetTask(task.TaskId));

                Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();
                // The criteria use every state set in the state argument, and only statuses last
                // updated before now that are not defunct.
                foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus status in taskRepo.GetOverdueTasks(new TaskStatusSearchCriteria()
                {
                    TaskStatusId = 0,
                    TimespanStart = new DateTime(1900, 1, 1),
                    TimespanEnd = DateTime.Now,
                    Defunct = false,
                    StateIn = state
                }))
                {
                    PATaskStatus stat = new PATaskStatus();
                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus,PATaskStatus>(status, stat);
                    // These lookups assume that every matching status has a registered definition
                    // and a listed task. A missing key throws rather than being skipped.
                    stat.Definition = defns[(int)stat.TaskClass];
                    stat.Task = statTasks[stat.TaskId];
                    ret.Add(stat);
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets all status entries who have a <see cref="PATaskState.Cancelling"/> state.
        /// </summary>
        public List<PATaskStatus> GetCancelPending()
        {
            List<PATaskStatus> ret = new List<PATaskStatus>();

            using (ITaskRepository repo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                Dictionary<int, PATask> tasks = new Dictionary<int, PATask>();
                foreach (BrareTra.RALNOTEC.DataLayer.PATask task in repo.ListTasks())
                    tasks.Add(task.TaskId, GetTask(task.TaskId));

                Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();
                foreach (BrareTra.RALNOTEC.DataLayer.PATaskStatus status in repo.GetByState(1, PATaskState.Cancelling, null, false))
                {
                    BrareTra.RALNOTEC.Models.PATaskStatus stat = new BrareTra.RALNOTEC.Models.PATaskStatus();
                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskStatus,PATaskStatus>(status, stat);
                    // As above, a status whose class or task is absent from the dictionaries
                    // throws KeyNotFoundException.
                    stat.Definition = defns[(int)stat.TaskClass];
                    stat.Task = tasks[stat.TaskId];

                    ret.Add(stat);
                }
            }

            return ret;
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

            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            {
                BrareTra.RALNOTEC.DataLayer.PATaskStatus sendBack = taskRepo.GetStatus(taskStatusId);
                if (sendBack != null)
                {
                    // Running statuses can be cancelled here as well. MarkStatusForDelete only
                    // cancels Pending or Overdue ones.
                    if (sendBack.State == (int)PATaskState.Pending || sendBack.State == (int)PATaskState.Overdue || sendBack.State == (int)PATaskState.Running)
                    {
                        sendBack.LastUpdated = DateTime.Now;
                        taskRepo.UpdateStatusState(sendBack, PATaskState.Cancelling);

                        AddToListing(result.Message, TaskMessages.CancelStatus_Success);
                    }
                    else AddToListing(result.Errors, new ValidationError("TaskStatusId", TaskMessages.NotCancellableState, ValidationErrorType.Warning));
                }
                else AddToListing(result.Errors, new ValidationError("TaskStatusId", TaskMessages.NotFoundError));
            }

            return result;
        }

        #endregion

        #region TaskSchedule data operations

        /// <summary>
        /// Create a <see cref="PATaskSchedule"/> for a <see cref="PATask"/>.  <see cref="PATaskSchedule.TaskId"/> is used to determine which <see cref="PATask"/> to associate it with.
        /// </summary>
        /// <param name="toCreate">A reference to the <see cref="PATaskSchedule"/> for this operation.</param>
        /// <returns>A references to a <see cref="ValidateResult"/> listing the result of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="toCreate"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><see cref="PATask.TaskId"/> for <paramref name="toCreate"/>.<see cref="PATaskSchedule.Task">Task</see> is not the default (and nothing will be added to the database).</exception>
        public ValidateResult CreateSchedule(PATaskSchedule toCreate)
        {
            ValidateResult result = new ValidateResult();

            if (toCreate != null)
            {
                // A TaskScheduleId of 0 marks a new schedule. The task named by TaskId must exist,
                // or an ArgumentException is thrown.
                if (toCreate.TaskScheduleId == 0)
                {
                    using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                        if (taskRepo.GetTask(toCreate.TaskId) != null)
                        {
                            using (ITaskScheduleRepository repo = RepositoryFactory.GetRepository<ITaskScheduleRepository>())
                            {
                                BrareTra.RALNOTEC.DataLayer.PATaskSchedule mapped = Mapper.Map<PATaskSchedule,BrareTra.RALNOTEC.DataLayer.PATaskSchedule>(toCreate);
                                // Create returns null when a schedule with the same unique key
                                // already exists.
                                BrareTra.RALNOTEC.DataLayer.PATaskSchedule created = repo.Create(mapped);
                                if (created != null)
                                {
                                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule,PATaskSchedule>(created, toCreate);
                                    AddToListing(result.Message, TaskMessages.CreateSchedule_Success);
                                }
                                else
                                {
                                    // On a duplicate, toCreate is filled with the stored schedule
                                    // that has the same unique key, so the caller can see which
                                    // entry it clashed with.
                                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule, PATaskSchedule>(repo.GetByUniqueKey(mapped), toCreate);
                                    AddToListing(result.Errors, new ValidationError(TaskMessages.Error_Duplicate, TaskMessages.CreateSchedule_Failed));
                                }
                            }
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
                ITaskScheduleRepository repo = RepositoryFactory.GetRepository<ITaskScheduleRepository>(uow);
                BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched = repo.Get(taskScheduleId);

                if (sched != null)
                {
                    // Schedules of the Blocked task cannot be removed. The unit of work is still
                    // committed, but nothing was changed in this branch.
                    if (sched.Task.TaskClass == RepositoryFactory.GetRepository<ITaskRepository>(uow).GetTaskByName("Blocked").TaskClass)
                    {
                        AddToListing(result.Errors, new ValidationError("TaskScheduleId", TaskMessages.UnscheduleBlocked, ValidationErrorType.Warning));
                        result.IsDeleted = false;
                    }
                    else
                    {
                        repo.Delete(sched);
                        AddToListing(result.Message, TaskMessages.DeleteSchedule_Success);
                    }
                }
                else AddToListing(result.Errors, new ValidationError("TaskScheduleId", TaskMessages.NotFoundError, ValidationErrorType.Warning));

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
            PATaskSchedule ret = null;

            using (ITaskScheduleRepository repo = GetRepository<ITaskScheduleRepository>())
            {
                BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched = repo.Get(taskScheduleId);
                if (sched != null)
                {
                    ret = Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule,PATaskSchedule>(sched);
                    ret.Task = GetTask(ret.TaskId);
                    // GetTask returns null when the task's class has no registered definition.
                    // This line assumes that a definition exists.
                    ret.Definition = GetTaskDefinition(ret.Task.TaskClass);
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets a list of <see cref="PATaskSchedule"/> that have a NextRunTime before the indicated time.
        /// </summary>
        /// <param name="time">The time point to compare.</param>
        /// <returns>A <see cref="List{T}">List{PATaskSchedule}</see> of all schedules found.</returns>
        /// <remarks>An empty <see cref="List{T}"/> will be returned if none match or an error is encountered.</remarks>
        public List<PATaskSchedule> GetPendingSchedules(DateTime time)
        {
            List<PATaskSchedule> ret = new List<PATaskSchedule>();

            using (ITaskScheduleRepository repo = GetRepository<ITaskScheduleRepository>())
            {
                Dictionary<int, PATask> tasks = new Dictionary<int, PATask>();
                Dictionary<int, BrareTra.RALNOTEC.Models.PATaskDefinition> defns = GetTaskDefinitions();

                // All tasks with pending schedules are loaded once, before the schedules are
                // mapped.
                foreach (BrareTra.RALNOTEC.DataLayer.PATask t in repo.PendingTasks)
                    tasks.Add(t.TaskId, GetTask(t.TaskId));

                foreach (BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched in repo.GetPendingSchedules(time))
                {
                    PATaskSchedule dataLayer = new PATaskSchedule();
                    Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule,PATaskSchedule>(sched, dataLayer);
                    dataLayer.Task = tasks[dataLayer.TaskId];
                    // Every pending schedule must belong to a task in repo.PendingTasks whose
                    // class has a registered definition, or these indexers throw.
                    dataLayer.Definition = defns[(int)dataLayer.Task.TaskClass];

                    ret.Add(dataLayer);
                }
            }

            return ret;
        }

        /// <summary>
        /// Searches for <see cref="PATaskSchedule"/> entries.
        /// </summary>
        /// <param name="criteria">A reference to a <see cref="TaskScheduledSearchCriteria"/> specifying which tasks to find (and a paging indicator).</param>
        /// <param name="pageInfo">A reference to an optional <see cref="PagingInfo"/> specifying a subset to return.</param>
        /// <param name="totalCount"><see langword="out"/>: a reference to an <see langword="int"/> that will contain the total number of items available from the database for these criteria.</param>
        /// <returns>a reference to a <see cref="List{T}">List</see> of <see cref="TaskScheduleListItem"/>.</returns>
        /// <remarks>This function uses the <see cref="TaskScheduledSearchCriteria.TaskId"/> as an indicator of whether to return a paged subset or not.</remarks>
        public List<TaskScheduleListItem> SearchSchedules(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<TaskScheduleListItem> ret = new List<TaskScheduleListItem>();

            if (criteria != null)
            {
                Dictionary<int, PATask> tasks = new Dictionary<int, PATask>();
                using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                    foreach (BrareTra.RALNOTEC.DataLayer.PATask task in taskRepo.ListTasks())
                        tasks.Add(task.TaskId, GetTask(task.TaskId));

                using (ITaskScheduleRepository repo = GetRepository<ITaskScheduleRepository>())
                    using (IPagingContext<BrareTra.RALNOTEC.DataLayer.PATaskSchedule> context = PagingContext<BrareTra.RALNOTEC.DataLayer.PATaskSchedule>.Create(repo.SearchSchedule(criteria), pageInfo, out totalCount))
                        foreach (BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched in repo.SearchSchedule(context))
                        {
                            TaskScheduleListItem dataLayer = new TaskScheduleListItem();
                            Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule,TaskScheduleListItem>(sched, dataLayer);
                            // Every schedule must belong to a task returned by ListTasks, or the
                            // lookup throws.
                            dataLayer.Task = tasks[sched.Task.TaskId];

                            ret.Add(dataLayer);
                        }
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
            List<PATaskSchedule> ret = new List<PATaskSchedule>();

            using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
            using (ITaskScheduleRepository repo = RepositoryFactory.GetRepository<ITaskScheduleRepository>())
            {
                BrareTra.RALNOTEC.DataLayer.PATask task = taskRepo.GetTask(taskId);
                if (task != null)
                {
                    // The task is loaded once and shared by every schedule in the list. It is null
                    // when its class has no definition.
                    PATask pataTask = GetTask(task.TaskId);
                    BrareTra.RALNOTEC.Models.PATaskDefinition defn = GetTaskDefinition(task.TaskClass);

                    // An unknown task id gives an empty list, not an error.
                    foreach (BrareTra.RALNOTEC.DataLayer.PATaskSchedule sched in repo.List(taskId))
                    {
                        PATaskSchedule mapped = Mapper.Map<BrareTra.RALNOTEC.DataLayer.PATaskSchedule, PATaskSchedule>(sched);
                        // Schedules that map to null are skipped instead of being added.
                        if (mapped != null)
                        {
                            mapped.Task = pataTask;
                            mapped.Definition = defn;

                            ret.Add(mapped);
                        }
                    }
                }
            }

            return ret;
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
                    using (ITaskRepository taskRepo = RepositoryFactory.GetRepository<ITaskRepository>())
                    {
                        BrareTra.RALNOTEC.DataLayer.PATask task = taskRepo.GetTask(toUpdate.TaskId);
                        using (ITaskScheduleRepository repo = RepositoryFactory.GetRepository<ITaskScheduleRepository>())
                        {
                            BrareTra.RALNOTEC.DataLayer.PATaskSchedule dataLayer = repo.Get(toUpdate.TaskScheduleId);
                            // Both the schedule and the task must exist. Each missing one is
                            // reported under its own field name.
                            if (dataLayer != null && task != null)
                            {
                                BrareTra.RALNOTEC.Models.PATaskDefinition taskClass = GetTaskDefinition(task.TaskClass);
                                if (taskClass == null)
                                {
                                    AddToListing(result.Errors, new ValidationError("TaskId", TaskMessages.DefinitionNotFound, ValidationErrorType.Warning));
                                    result.IsUpdated = false;
                                }
                                else if (taskClass.TaskClass != GetTaskDefinition(taskRepo.GetTaskByName("Blocked").TaskClass).TaskClass)
                                {
                                    // The caller's values are copied onto the stored row, so the
                                    // schedule can also be moved to another task by TaskId.
                                    Mapper.Map<PATaskSchedule, BrareTra.RALNOTEC.DataLayer.PATaskSchedule>(toUpdate, dataLayer);
                                    repo.Update(dataLayer);
                                    AddToListing(result.Message, TaskMessages.UpdateSchedule_Success);
                                }
                                else
                                {
                                    AddToListing(result.Errors, new ValidationError("TaskId", TaskMessages.UpdateSchedule_BlockedError, ValidationErrorType.Warning));
                                    result.IsUpdated = false;
                                }
                            }
                            else if (dataLayer == null)
                            {
                                AddToListing(result.Errors, new ValidationError("TaskScheduleId", TaskMessages.UpdateSchedule_NotFoundError));
                                result.IsUpdated = false;
                            }
                            else if (task == null)
                            {
                                AddToListing(result.Errors, new ValidationError("TaskId", TaskMessages.UpdateSchedule_TaskNotFoundError));
                                result.IsUpdated = false;
                            }
                        }
                    }
                else throw new ArgumentException("The TaskScheduleId was not set on the populated PATaskSchedule.");
            }
            else throw new ArgumentNullException("toUpdate","Cannot update a null TaskSchedule.");

            return result;
        }

        #endregion
    }
}
