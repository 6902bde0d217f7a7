using System.Collections.Generic;
using System.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Exceptions;
using BrareTra.Common.Validation;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Db;
using BrareTra.RALNOTEC.Services.Career;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// This class provides access to underlying task services such as BackgroundTaskService, CareerTaskService, etc.
    /// Access in this way to allow certain operations to only be available from within the app and not externally (E.g. CreateSystemTask)
    /// </summary>
    public abstract class BasePATaskService : BaseService
    {
        #region CTOR
        protected BasePATaskService() { }

        protected BasePATaskService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }
        #endregion CTOR

        #region Task
        /// <summary>
        /// Creates a task and returns the validation result with the inserted ID.
        /// </summary>
        /// <param name="toCreate">The task to create, status automatically set to TaskAdded.</param>
        /// <returns>A validation result indicating whether the task was created or not.</returns>
        protected ValidateResult CreateTask(PATask toCreate)
        {
            ValidateResult retVal = new ValidateResult();
            ArgCheck.IsNotNull(toCreate, "toCreate");

            //Check Schedule, system tasks must use SystemTaskSchedule method 
            if (toCreate.Schedule != null && toCreate.Schedule.Id != 0)
            {
                // A schedule with an id other than zero already exists; only a new schedule is
                // accepted, and it will be given the task's id below.
                ArgCheck.FailArg("toCreate contains a schedule that is not new, existing ScheduleId: {0}", toCreate.Schedule.Id);
            }

            //Check Definition
            if (toCreate.Definition == null)
            {
                ArgCheck.FailArg("toCreate.Definition is null");
            }
            // A task id of zero means the definition's id will be used; any other id must already
            // match the definition's id.
            if (toCreate.Id != 0 && toCreate.Id != toCreate.Definition.Id)
            {
                ArgCheck.FailArg("toCreate.Definition.T is not null, but toCreate.Definition.Id != toCreate.Id. Id: {0}, Definition.Id: {1}", toCreate.Id, toCreate.Definition.Id);
            }
            if (toCreate.Definition.TaskClass == null)
            {
                ArgCheck.FailArg("toCreate.Definition.TaskClass is null");
            }

            //Set defaults
            toCreate.Definition.IsSystemTask = false;
            // Both flags are forced to false here, so the bulk schedule checks further down never
            // fail for tasks created through this method.
            toCreate.Definition.BulkScheduleMemberOf = false;

            //Create the task
            using (UnitOfWork uow = UnitOfWork)
            {
                //Create the Definition
                PATaskDefinitionRepository defRepo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                ValidateResult taskDefResult = defRepo.Create(toCreate.Definition);
                if (!taskDefResult.Success)
                {
                    // The property names are resolved against the definition only when the task is
                    // the generic PATask<PATaskDefinition>; otherwise null is passed to the
                    // resolver.
                    PATaskDefinition taskForProps = null;
                    if (toCreate is PATask<PATaskDefinition>)
                    {
                        taskForProps = toCreate.Definition;
                    }
                    return PropertyNameResolver.Resolve(taskForProps, taskDefResult);
                }

                //Set Ids - MUST create with the generated definition id so task ids are linked
                toCreate.Id = toCreate.Definition.Id;

                //Create the task
                PATask.TaskStatusHistory newItem = new PATask.TaskStatusHistory()
                {
                    State = toCreate.Stage,
                    DateChanged = TimestampService.CurrentTimestamp().TimestampValue
                };
                // The first history entry records the stage the task was created with, stamped
                // with the current time; any existing entries are kept and this one is appended.
                if (toCreate.TaskStatusHistory == null)
                {
                    toCreate.TaskStatusHistory = new List<PATask.TaskStatusHistory>() { newItem };
                }
                else
                {
                    toCreate.TaskStatusHistory.Add(newItem);
                }
                PATaskRepository taskRepo = Factory.GetRepository<PATaskRepository>(uow);
                ValidateResult taskDetailResult = taskRepo.Create(toCreate);
                if (!taskDetailResult.Success)
                {
                    return PropertyNameResolver.Resolve(toCreate, taskDetailResult);
                }

                //Create the Schedule (if any)
                if (toCreate.Schedule != null)
                {
                    // The schedule takes the task id so the definition, task and schedule rows
                    // share one id; CreateTask rejects a schedule whose id is already set.
                    toCreate.Schedule.Id = toCreate.Id;
                    if (toCreate.Definition.BulkScheduleMemberOf)
                    {
                        if (toCreate.Schedule.StartDate != null)
                        {
                            ArgCheck.FailArg("BulkScheduleMemberOf = true, but StartDate is set");
                        }
                        if (toCreate.Schedule.EndDate != null)
                        {
                            ArgCheck.FailArg("BulkScheduleMemberOf = true, but EndDate is set");
                        }
                        if (toCreate.Schedule.ForceTaskRunNow)
                        {
                            ArgCheck.FailArg("BulkScheduleMemberOf = true, but ForceTaskRunNow = true");
                        }
                    }
                    // The schedule is created in the same unit of work, so a failure here returns
                    // before Commit and none of the rows are saved.
                    ValidateResult taskScheduleResult = CreateSchedule(toCreate.Schedule, uow);
                    if (!taskScheduleResult.Success)
                    {
                        return PropertyNameResolver.Resolve(toCreate, taskScheduleResult);
                    }
                }

                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return PropertyNameResolver.Resolve(toCreate, commitResult);
                }

                //Return success result
                return retVal;
            }
        }

        /// <summary>
        /// Deletes a task
        /// </summary>
        /// <param name="taskId">Task Id</param>
        /// <returns>A validation result indicating whether the task was deleted or not.</returns>
        protected ValidateResult DeleteTask(int taskId)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                ValidateResult result = DeleteTask(taskId, uow);
                if (!result.Success)
                {
                    return result;
                }

                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return commitResult;
                }
                return result;
            }
        }

        /// <summary>
        /// Deletes a task
        /// </summary>
        /// <param name="taskId">Task Id</param>
        /// <param name="unitOfWork"></param>
        /// <returns>A validation result indicating whether the task was deleted or not.</returns>
        protected ValidateResult DeleteTask(int taskId, IUnitOfWork unitOfWork)
        {
            //Cannot be deleted if its a system task
            if (Factory.GetRepository<PATaskDefinitionRepository>(unitOfWork).IsSystemTask(taskId))
            {
                var entityResult = GetEntityResult.FromDbError(taskId, "PATaskDefinition");
                return PropertyNameResolver.Resolve<PATaskDefinition>(entityResult);
            }

            //Delete the task
            PATaskRepository repo = Factory.GetRepository<PATaskRepository>(unitOfWork);
            // No commit is made here, so the caller's unit of work decides whether the delete is
            // saved.
            return repo.Delete(taskId);
        }

        /// <summary>
        /// Deletes a system task. Returns null if no such system task exists.
        /// </summary>
        /// <param name="systemTask">The system task type to delete.</param>
        /// <returns>A validation result indicating whether the task was deleted or not.</returns>
        protected ValidateResult DeleteSystemTask(PATaskSystem systemTask)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                //GEt repos
                PATaskRepository taskRep = Factory.GetRepository<PATaskRepository>(uow);
                PATaskDefinitionRepository defRep = Factory.GetRepository<PATaskDefinitionRepository>(uow);

                //Get the definition, do not use GetTaskDefinition(...) as this can return members of a bulk schedule
                IList<PATaskDefinition> defs = defRep.GetTaskDefinitions(null);
                PATaskDefinition def = defs.FirstOrDefault(d => d.SystemTaskType == systemTask && d.BulkScheduleMemberOf == false);
                // Null, not a failed result, means no matching system task was found; callers must
                // test for null before reading Success.
                if (def == null)
                {
                    //Not found
                    return null;
                }

                //Delete
                ValidateResult result = taskRep.Delete(def.Id);
                if (!result.Success)
                {
                    return result;
                }

                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return commitResult;
                }
                return result;
            }
        }
        #endregion Task

        #region GetTaskWithStatus
        /// <summary>
        /// Gets a task by its Id with status information.
        /// </summary>
        /// <param name="taskId">The Id of the task.</param>
        /// <returns>An instance of the task containing its definition, associated object Id, and status.</returns>
        protected PATaskWithStatus GetTaskWithStatus(int taskId)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                return GetTaskWithStatus(taskId, uow);
            }
        }

        protected PATaskWithStatus GetTaskWithStatus(int taskId, IUnitOfWork unitOfWork)
        {
            PATaskRepository repo = Factory.GetRepository<PATaskRepository>(unitOfWork);
            return repo.GetTaskWithStatus(taskId);
        }

        protected List<PATaskWithStatus> GetAllTasksForClassWithStatus(PATaskClass taskClass)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskDefinitionRepository repo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                IList<PATaskDefinitionWithStatus> definitions = repo.GetTaskDefinitionsForClass(taskClass);
                // Each definition is mapped one to one, with the task id taken from the definition
                // id, which matches the shared id set in CreateTask.
                List<PATaskWithStatus> toReturn = definitions.Select(d => new PATaskWithStatus()
                {
                    TaskId = d.Id,
                    AssociatedObjectId = d.AssociatedObjectId,
                    Status = d.Status,
                    TaskDefinition = d
                }).ToList();
                return toReturn;
            }
        }

        protected List<PATaskWithStatus> GetAllTasksForClassWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskDefinitionRepository repo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                // totalItems is the count before paging, so it can be larger than the number of
                // items returned.
                IList<PATaskDefinitionWithStatus> definitions = repo.GetTaskDefinitionsForClass(taskClass, pagingInfo, out totalItems);
                List<PATaskWithStatus> toReturn = definitions.Select(d => new PATaskWithStatus()
                {
                    TaskId = d.Id,
                    AssociatedObjectId = d.AssociatedObjectId,
                    TaskDefinition = d,
                    Status = d.Status
                }).ToList();
                return toReturn;
            }
        }
        #endregion GetTaskWithStatus

        #region Definition
        /// <summary>
        /// Gets the task definition for a task with a specific AssociatedId
        /// </summary>
        /// <param name="taskClass">The class to search for the task.</param>
        /// <param name="associatedObjectId">The associated id of the Task</param>
        /// <returns></returns>
        protected PATaskDefinition GetTaskDefinition(PATaskClass taskClass, int associatedObjectId)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskDefinitionRepository repo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                return repo.GetTaskDefinition(taskClass, associatedObjectId);
            }
        }

        /// <summary>
        /// Gets the task definition for a task with a specified Name and type
        /// </summary>
        /// <param name="name">The task Name to search for.</param>
        /// <param name="taskClass">The class to search for the task.</param>
        /// <returns></returns>
        protected PATaskDefinition GetTaskDefinition(string name, PATaskClass taskClass)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskDefinitionRepository repo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                return repo.GetTaskDefinition(name, taskClass);
            }
        }

        /// <summary>
        /// Gets a task definitions using the task id.
        /// </summary>
        /// <param name="taskId">The id of the task definition to retrieve</param>
        /// <returns>A task definition.</returns>
        protected PATaskDefinition GetTaskDefinition(int taskId)
        {
            // Each getter opens and disposes its own unit of work, so the returned objects come
            // from a context that is already closed.
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskDefinitionRepository repo = Factory.GetRepository<PATaskDefinitionRepository>(uow);
                return repo.GetTaskDefinition(taskId);
            }
        }
        #endregion Definition

        #region Get Task(s)
        /// <summary>
        /// Returns the task of type PATask for the specified task id.
        /// </summary>
        /// <param name="taskId">The task to retrieve</param>
        protected T GetTask<T>(int taskId) where T : PATask
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                T task = repo.GetTask<T>(taskId);
                return task;
            }
        }

        /// <summary>
        /// Gets the task config for the specified task
        /// </summary>
        /// <param name="systemType">The task id to retrieve</param>
        protected T GetSystemTask<T>(PATaskSystem systemType) where T : PATask
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                T task = repo.GetTaskForSystemType<T>(systemType);
                return task;
            }
        }

        /// <summary>
        /// Gets the status of a system task
        /// </summary>
        /// <param name="systemType"></param>
        protected PATaskStatus GetSystemTaskStatus(PATaskSystem systemType)
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                return repo.GetSystemTaskStatus(systemType);
            }
        }

        /// <summary>
        /// Gets the schedule of a system task
        /// </summary>
        /// <param name="systemType"></param>
        protected PATaskSchedule GetSystemTaskSchedule(PATaskSystem systemType)
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                return repo.GetTaskScheduleForSystemType(systemType);
            }
        }

        /// <summary>
        /// Gets a list of tasks
        /// </summary>
        /// <param name="taskClass">The class of task to getting a list for.</param>
        /// <param name="totalCount">The total number of results without paging applied.</param>
        /// <returns></returns>
        protected List<T> GetTaskList<T>(PATaskClass taskClass, PagingInfo pageInfo, out int totalCount) where T : PATask
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                // totalCount is the number of matching tasks before pageInfo is applied.
                List<T> tasks = repo.GetTasks<T>(taskClass, pageInfo, out totalCount);
                return tasks;
            }
        }

        /// <summary>
        /// Gets a list of tasks
        /// </summary>
        /// <param name="taskClass">The class of task to getting a list for.</param>
        /// <returns></returns>
        protected List<T> GetTaskList<T>(PATaskClass taskClass) where T : PATask
        {
            using (IUnitOfWork uow = UnitOfWork)
            {
                PATaskRepository repo = Factory.GetRepository<PATaskRepository>(uow);
                return repo.GetTasks<T>(taskClass);
            }
        }
        #endregion Get Task(s)

        #region Create / Update / Delete Schedule
        /// <summary>
        /// Creates a task schedule and returns the validation result with the inserted ID.
        /// </summary>
        protected virtual ValidateResult CreateSchedule(PATaskSchedule toCreate)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                //Check
                ArgCheck.IsNotNull(toCreate, nameof(toCreate));

                //Transaction required

                //Create schedule
                PATaskScheduleRepository repo = Factory.GetRepository<PATaskScheduleRepository>(uow);
                ValidateResult result = repo.Create(toCreate);
                if (!result.Success)
                {
                    return result;
                }
              
                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return commitResult;
                }

                //Return success result
                return result;
            }
        }

        /// <summary>
        /// Creates a task schedule and returns the validation result with the inserted ID.
        /// </summary>
        protected virtual ValidateResult CreateSchedule(PATaskSchedule toCreate, IUnitOfWork unitOfWork)
        {
            //Check
            ArgCheck.IsNotNull(toCreate, nameof(toCreate));
            if (unitOfWork == null)
            {
                ArgCheck.FailArg("unitOfWork is null, expected a valid UnitOfWork created by derived code");
            }

            //Transaction required

            //Create schedule
            PATaskScheduleRepository repo = Factory.GetRepository<PATaskScheduleRepository>(unitOfWork);
            // A failed result and a successful result are both returned as they are, without
            // property name resolution.
            ValidateResult result = repo.Create(toCreate);
            if (!result.Success)
            {
                return result;
            }

            //Return success result
            return result;
        }

        /// <summary>
        /// Updates a task in the database.
        /// </summary>
        protected virtual ValidateResult UpdateSchedule(PATaskSchedule toUpdate)
        {
            using (UnitOfWork uow = UnitOfWork)
            {
                PATaskScheduleRepository repo = Factory.GetRepository<PATaskScheduleRepository>(uow);
                ValidateResult result = repo.Update(toUpdate);
                if (!result.Success)
                {
                    return result;
                }

                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return commitResult;
                }
                return result;
            }
        }

        /// <summary>
        /// Updates a task in the database.
        /// </summary>
        protected virtual ValidateResult UpdateSchedule(PATaskSchedule toUpdate, IUnitOfWork unitOfWork)
        {
            //Check
            ArgCheck.IsNotNull(toUpdate, nameof(toUpdate));
            if (unitOfWork == null)
            {
                ArgCheck.FailArg("unitOfWork is null, expected a valid UnitOfWork created by derived code");
            }

            //Transaction required

            //Update schedule
            PATaskScheduleRepository repo = Factory.GetRepository<PATaskScheduleRepository>(unitOfWork);
            ValidateResult result = repo.Update(toUpdate);
            if (!result.Success)
            {
                return result;
            }
            
            //Return success result
            return result;
        }
        #endregion Create / Update / Delete Schedule

        #region Update
        /// <summary>
        /// Updates a task.
        /// </summary>
        /// <param name="toUpdate">The task to update. Status Id's remain unchanged.</param>
        /// <returns>A validation result indicating whether the task was updated or not.</returns>
        /// <param name="allowUpdateRunning">When true, the update is allowed if the Status is Running</param>
        protected virtual ValidateResult UpdateTask(PATask toUpdate, bool allowUpdateRunning = false)
        {
            //Check
            ArgCheck.IsNotNull(toUpdate, nameof(toUpdate));

            //Getting this from a BulkSchedule, third party service will go via that Service in the first instance
            if (toUpdate.Definition != null && toUpdate.Definition.BulkScheduleMemberOf)
            {
                ArgCheck.FailArg("Definition.BulkScheduleMemberOf is true, this should not be updated from a third party service - the BulkSchedule will act upon all 'member' tasks automatically (part of UpdateSchedule)");
            }

            //Transaction required
            using (UnitOfWork uow = base.UnitOfWork)
            {
                //Update the task
                ValidateResult result = this.UpdateTask(toUpdate, uow, allowUpdateRunning);
                if (!result.Success)
                {
                    return result;
                }

                //Commit changes
                ValidateResult commitResult = uow.Commit();
                if (!commitResult.Success)
                {
                    return commitResult;
                }

                //Return success result
                return result;
            }
        }

        /// <summary>
        /// Updates a task.
        /// </summary>
        /// <param name="toUpdate">The task to update. Status Id's remain unchanged.</param>
        /// <param name="unitOfWork">The unit of work the update runs in.</param>
        /// <returns>A validation result indicating whether the task was updated or not.</returns>
        /// <param name="allowUpdateRunning">When true, the update is allowed if the Status is Running</param>
        protected virtual ValidateResult UpdateTask(PATask toUpdate, IUnitOfWork unitOfWork, bool allowUpdateRunning = false)
        {
            //Check
            ArgCheck.IsNotNull(toUpdate, nameof(toUpdate));

            //Getting this from a BulkSchedule, third party service will go via that Service in the first instance
            if (toUpdate.Definition != null && toUpdate.Definition.BulkScheduleMemberOf)
            {
                ArgCheck.FailArg("Definition.BulkScheduleMemberOf is true, this should not be updated from a third party service - the BulkSchedule will act upon all 'member' tasks automatically (part of UpdateSchedule)");
            }

            //Transaction required
            if (unitOfWork == null)
            {
                ArgCheck.FailArg("unitOfWork is null, expected a valid UnitOfWork created by derived code");
            }

            //Check status hasn't changed
            PATaskRepository tRepo = Factory.GetRepository<PATaskRepository>(unitOfWork);
            PATaskStage oldStatus = tRepo.GetTaskStatus(toUpdate.Id);
            if (oldStatus != toUpdate.Stage)
            {
                ValidateResult stageResult = new ValidateResult(false);
                stageResult.Error(string.Format("Cannot update task stage to {0} because stage has changed to {1} since last update", toUpdate.Stage, oldStatus));
                return PropertyNameResolver.Resolve(toUpdate, stageResult);
            }

            //Update definition if set
            if (toUpdate.Definition != null)
            {
                //Update Definition
                PATask toSave = toUpdate;
                PATaskDefinitionRepository defRepo = Factory.GetRepository<PATaskDefinitionRepository>(unitOfWork);
                ValidateResult defResult = defRepo.Update(toUpdate.Definition);
                if (!defResult.Success)
                {
                    PATaskDefinition taskForProps = null;
                    if (toSave is PATask<PATaskDefinition>)
                    {
                        taskForProps = toSave.Definition;
                    }
                    return PropertyNameResolver.Resolve(taskForProps, defResult);
                }
            }

            //Save the task
            PATaskRepository repo = Factory.GetRepository<PATaskRepository>(unitOfWork);
            // allowUpdateRunning is passed to the repository, which decides whether a task in the
            // Running status may be updated.
            ValidateResult result = repo.Update(toUpdate, allowUpdateRunning);
            if (!result.Success)
            {
                return result;
            }

            //Update schedule if set
            if (toUpdate.Schedule != null)
            {
                PATaskScheduleRepository schedRepo = Factory.GetRepository<PATaskScheduleRepository>(unitOfWork);
                ValidateResult schedResultRepoResult = schedRepo.Update(toUpdate.Schedule);
                if (!schedResultRepoResult.Success)
                {
                    return PropertyNameResolver.Resolve(toUpdate, schedResultRepoResult);
                }
            }

            //If schedule = null, check bulk schedule
            if (toUpdate.Schedule == null && toUpdate.Definition != null)
            {
                // Bulk schedule members were already rejected above, so in practice this lookup
                // always runs whenever a definition is present.
                if (toUpdate.Definition.BulkScheduleMemberOf == false)
                {
                    PATaskDefinitionRepository defRepo = Factory.GetRepository<PATaskDefinitionRepository>(unitOfWork);
                    toUpdate.Schedule = defRepo.GetTaskSchedule(toUpdate.Definition.Id);
                }
            }

            //Return success result
            return result;
        }
        #endregion Update
    }
}
