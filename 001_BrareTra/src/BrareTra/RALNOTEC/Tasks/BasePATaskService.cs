using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utility;
using BrareTra.Common.Logging;

namespace BrareTra.RALNOTEC.Tasks {
	/// <summary>
	/// Base class for PATasks that have common helper methods for building tasks
	/// </summary>
	public abstract class BasePATaskService : BaseService {
		/// <summary>
		/// The singleton instance of the basepatask (used by tasks that need to use the helper methods)
		/// </summary>
		internal static BasePATaskService Instance;

		/// <summary>
		/// Create a new PATaskService
		/// </summary>
		protected BasePATaskService() : base() { }

		/// <summary>
		/// Create a new PATaskService with the supplied unit of work and repository factories
		/// </summary>
		/// <param name="unitOfWorkFactory"/>
		/// <param name="repositoryFactory"/>
		protected BasePATaskService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }

		/// <summary>
		/// A helper method that validates and creates a new patask
		/// </summary>
		/// <param name="toCreate"/>
		protected ValidateResult CreateTask(PATask toCreate) {
			// A name only counts as taken when the existing definition has the same task class, so
			// the same name can be used under a different class.
			try {
				//Check to see if a patask already exists with this name
				var PATaskDefinition = GetTaskDefinition(toCreate.Name, toCreate.TaskClass);

				//If it exists that is a validation error
				if (PATaskDefinition != null && PATaskDefinition.TaskClass == toCreate.TaskClass) return ValidateResult.CreateValidationError("Name", $"The name/id {toCreate.Name} is already in use please give this job a different name");

				var optionOutputFolder = toCreate.GetTaskOption(PATaskOptionKey.OutputFolder);

				// A missing or blank output folder skips the check. Only a non-empty path has to
				// exist on disk, and it is checked once, at creation time.
				if (optionOutputFolder != null && !string.IsNullOrWhiteSpace(optionOutputFolder.Value)) {
					//If the output folder exist then we are ok
					if (System.IO.Directory.Exists(optionOutputFolder.Value)) {
					} else {
						// A missing folder is reported as critical and nothing is inserted.
						return ValidateResult.CreateValidationError(PATaskOptionKey.OutputFolder, $"The specified Output folder {optionOutputFolder.Value} does not exist", ValidationErrorType.Critical);
					}
				}

				//Now insert in the database
				toCreate.EnsureTaskOption(PATaskOptionKey.Created, Utility.Now());
				// The Created option is set just before the insert so that it is stored with the
				// new task.
				var result = Repositories.PATask.Insert(toCreate);

				// The insert's Tag is handed back on success and on failure alike.
				return result.Result ? ValidateResult.CreateValidationOK(result.Tag) : ValidateResult.CreateValidationError(result.Tag, "Insert Failure");
			} catch (Exception ex) {
				ex.Dump();
				// Any exception is logged and returned as a critical error with an empty field
				// name; it is never rethrown.
				return ValidateResult.CreateValidationError("", ex.Message, ValidationErrorType.Critical);
			}
		}

		/// <summary>
		/// Delete a task, also deletes related schedule
		/// </summary>
		/// <param name="taskId"/>
		protected ValidateResult DeleteTask(int taskId) {
			try {
				// The schedule and task deletes run in this one unit of work, so they commit
				// together or not at all.
				UnitOfWork.Begin();
				//If we get a failure return the error
				var result = DeleteTask(taskId, UnitOfWork);
				// An invalid result returns before Commit, so neither delete is committed here.
				if (!result.Valid) {
					UnitOfWork.Rollback();
					return result;
				}
				UnitOfWork.Commit();

				return ValidateResult.CreateValidationOK();
			} catch (Exception ex) {
				// Only exceptions reach this rollback. The inner overload catches its own
				// exceptions and returns them as invalid results instead.
				UnitOfWork.Rollback();
				ex.Dump();
				return ValidateResult.CreateValidationError(ex.Message, ex.Message, ValidationErrorType.Critical);
			}
		}

		/// <summary>
		/// Delete a task, also deletes related schedule
		/// </summary>
		/// <param name="taskId"/>
		/// <param name="unitOfWork"/>
		protected ValidateResult DeleteTask(int taskId, IUnitOfWork unitOfWork) {
			// The schedule is removed before the task it belongs to. A task with no schedule goes
			// straight to the task delete.
			try {
				//Delete the schedule first if there is one
				var schedule = Repositories.PATaskSchedule.GetByTaskId(taskId, unitOfWork);
				if (schedule != null) {
					var result = Repositories.PATaskSchedule.Delete(schedule.PATaskScheduleId, unitOfWork);
					// If the schedule delete fails, the task delete is not attempted.
					if (!result.Result) return ValidateResult.Join(result.Tag, "Could not delete task schedule");
				}

				//Now delete the Task
				var taskResult = Repositories.PATask.Delete(taskId, unitOfWork);

				return taskResult.Result ? ValidateResult.CreateValidationOK() : ValidateResult.Join(taskResult.Tag, "Could not delete the patask");
			} catch (Exception ex) {
				// Exceptions are turned into a critical result, so callers get a result rather
				// than an exception.
				ex.Dump();
				return ValidateResult.CreateValidationError(ex.Message, ex.Message, ValidationErrorType.Critical);
			}
		}

		/// <summary>
		/// Delete a system task by Type
		/// </summary>
		/// <param name="systemTask"/>
		protected ValidateResult DeleteSystemTask(PATaskSystem systemTask) {
			// The lookup happens outside any unit of work. A system task that does not exist gives
			// an error, not OK.
			var task = Repositories.PATask.Get(systemTask);
			return task != null ? DeleteTask(task.PATaskId) : ValidateResult.CreateValidationError("Did not find task");
		}

		#region Task Loaders

		/// <summary>
		/// Get a bulk patask based on the id of the patask
		/// </summary>
		/// <param name="taskId"/>
		protected PATaskWithStatus GetTaskWithStatus(int taskId) {
			try {
				// A null unit of work is passed. Any exception is logged and returns null, the
				// same as a task that was not found.
				return GetTaskWithStatus(taskId, null);
			} catch (Exception ex) {
				ex.Dump();
			}
			return null;
		}
		/// <summary>
		/// Get a bulk patask based on the id of the patask
		/// </summary>
		/// <param name="taskId"/>
		/// <param name="unitOfWork"/>
		protected PATaskWithStatus GetTaskWithStatus(int taskId, IUnitOfWork unitOfWork) {
			var result = Repositories.PATask.Get(taskId, unitOfWork);
			// Schedule and status are read in the same unit of work and may each be null when they
			// don't exist.
			if (result == null) return null;

			var schedule = Repositories.PATaskSchedule.GetByTaskId(taskId, unitOfWork);
			var status = Repositories.PATaskStatus.Get(taskId, unitOfWork);

			var patws = new PATaskWithStatus(result, status, schedule);

			return patws;
		}

		/// <summary>
		/// Gets all tasks of the pa task class together with their status
		/// </summary>
		/// <param name="taskClass"/>
		protected List<PATaskWithStatus> GetAllTasksForClassWithStatus(PATaskClass taskClass) {
			// Null paging is passed and the total count is discarded.
			return GetAllTasksForClassWithStatus(taskClass, null, out _);
		}

		/// <summary>
		/// Gets the specified page of tasks based on the pa task type and lets the caller know how many items are in that set in total
		/// </summary>
		/// <param name="taskClass"/>
		/// <param name="pagingInfo"/>
		/// <param name="totalItems"/>
		protected List<PATaskWithStatus> GetAllTasksForClassWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems) {
			// totalItems counts the whole set, not just the returned page.
			var result = Repositories.ExecuteProcedure<PATaskDefinitionWithStatus>(DataLayer.Base.ProcedureNames.PATaskDefinitionWithStatusSelectByTaskClassAndPaging, taskClass, pagingInfo, out totalItems);
			// A null from the procedure is passed on as null, not as an empty list.
			if (result == null) return null;

			var results = result.Select(d => new PATaskWithStatus(d)).ToList();

			return results;
		}

		/// <summary>
		/// Use this when you just need the task to get the configuration and status not full info
		/// </summary>
		/// <param name="taskClass"/>
		/// <param name="associatedObjectId"/>
		protected PATaskDefinition GetTaskDefinition(PATaskClass taskClass, int associatedObjectId) {
			var result = Repositories.ExecuteProcedure<PATaskDefinition>(DataLayer.Base.ProcedureNames.PATaskDefinitionSelectByInterfaceObjectId, taskClass, associatedObjectId);
			// When several definitions match, only the first one returned by the procedure is
			// used.
			return result == null ? null : result.FirstOrDefault();
		}

		/// <summary>
		/// Use this when you just need the task to get the configuration and status not full info
		/// </summary>
		/// <param name="name"/>
		/// <param name="taskClass"/>
		protected PATaskDefinition GetTaskDefinition(string name, PATaskClass taskClass) {
			var result = Repositories.ExecuteProcedure<PATaskDefinition>(DataLayer.Base.ProcedureNames.PATaskDefinitionSelectByName, taskClass, name);
			return result == null ? null : result.FirstOrDefault();
		}

		/// <summary>
		/// Use this when you just need the task to get the configuration and status not full info
		/// </summary>
		/// <param name="taskId"/>
		protected PATaskDefinition GetTaskDefinition(int taskId) {
			var result = Repositories.ExecuteProcedure<PATaskDefinition>(DataLayer.Base.ProcedureNames.PATaskDefinitionSelectByTaskId, taskId);
			return result == null ? null : result.FirstOrDefault();
		}

		/// <summary>
		/// Gets a PATask by its id
		/// </summary>
		/// <param name="taskId"/>
		protected T GetTask<T>(int taskId) where T : PATask {
			// The `as` cast returns null both when no task has this id and when the stored task is
			// not of type T.
			return Repositories.PATask.Get(taskId) as T;
		}

		/// <summary>
		/// Get a task by its inbuilt system type
		/// </summary>
		/// <param name="systemType"/>
		protected T GetSystemTask<T>(PATaskSystem systemType) where T : PATask {
			return Repositories.PATask.Get(systemType) as T;
		}

		/// <summary>
		/// Helper method to get the status of a system task, rather than having to depend on the task existing
		/// </summary>
		/// <param name="systemType"/>
		protected PATaskStatus GetSystemTaskStatus(PATaskSystem systemType) {
			// The status is read by system type directly, so this works even when the task row
			// itself is absent.
			return Repositories.PATaskStatus.Get(systemType);
		}

		/// <summary>
		/// Helper method to get the schedule of a system task, rather than having to depend on the task existing
		/// </summary>
		/// <param name="systemType"/>
		protected PATaskSchedule GetSystemTaskSchedule(PATaskSystem systemType) {
			// The schedule is looked up by system type, with no need to load the task first.
			return Repositories.PATaskSchedule.GetBySystemTaskType(systemType);
		}

		/// <summary>
		/// This gets a list of PA Tasks of a certain type.  For example PATaskCreateArchive
		/// </summary>
		/// <typeparam name="T"/>
		/// <param name="taskClass"/>
		/// <param name="pageInfo"/>
		/// <param name="totalCount"/>
		protected List<T> GetTaskList<T>(PATaskClass taskClass, PagingInfo pageInfo, out int totalCount) where T : PATask {
			var result = Repositories.PATask.SelectByClassAndPaging(taskClass, pageInfo, out totalCount);
			if (result == null) return null;

			// Tasks that are not of type T become null entries rather than being dropped, so the
			// list length still matches the page.
			var results = result.Select(d => d as T).ToList();

			return results;
		}

		/// <summary>
		/// This gets a list of PA Tasks of a certain type.  For example PATaskCreateArchive
		/// </summary>
		/// <typeparam name="T"/>
		/// <param name="taskClass"/>
		protected List<T> GetTaskList<T>(PATaskClass taskClass) where T : PATask {
			var result = Repositories.PATask.SelectByClass(taskClass);
			if (result == null) return null;

			// As in the paged version, tasks that are not of type T stay in the list as nulls.
			var results = result.Select(d => d as T).ToList();

			return results;
		}
		#endregion

		#region Create Update Tasks
		/// <summary>
		/// Create a schedule for a pa task
		/// </summary>
		/// <param name="toCreate"/>
		protected virtual ValidateResult CreateSchedule(PATaskSchedule toCreate) {
			// A null unit of work is passed to the repository.
			return CreateSchedule(toCreate, null);
		}

		/// <summary>
		/// Create a schedule for a pa task
		/// </summary>
		/// <param name="toCreate"/>
		/// <param name="unitOfWork"/>
		protected virtual ValidateResult CreateSchedule(PATaskSchedule toCreate, IUnitOfWork unitOfWork) {
			var result = Repositories.PATaskSchedule.Insert(toCreate, unitOfWork);

			return result.Result ? ValidateResult.CreateValidationOK() : ValidateResult.Join(result.Tag, "Could not create the schedule for the task");
		}

		/// <summary>
		/// Updates a PATask schedule
		/// </summary>
		/// <param name="toUpdate"/>
		protected virtual ValidateResult UpdateSchedule(PATaskSchedule toUpdate) {
			// A null unit of work is passed to the repository.
			return UpdateSchedule(toUpdate, null);
		}

		/// <summary>
		/// Updates a PATask schedule
		/// </summary>
		/// <param name="toUpdate"/>
		/// <param name="unitOfWork"/>
		protected virtual ValidateResult UpdateSchedule(PATaskSchedule toUpdate, IUnitOfWork unitOfWork) {
			var result = Repositories.PATaskSchedule.Update(toUpdate, unitOfWork);

			return result.Result ? ValidateResult.CreateValidationOK() : ValidateResult.Join(result.Tag, "Could not update the schedule for the task");
		}

		/// <summary>
		/// An update to a patask which can include a schedule if it exists
		/// </summary>
		/// <param name="toUpdate"/>
		/// <param name="allowUpdateRunning"/>
		protected virtual ValidateResult UpdateTask(PATask toUpdate, bool allowUpdateRunning = false) {
			// A null unit of work is passed; allowUpdateRunning is forwarded unchanged.
			return UpdateTask(toUpdate, null, allowUpdateRunning);
		}

		/// <summary>
		/// An update to a patask which can include a schedule if it exists
		/// </summary>
		/// <param name="toUpdate"/>
		/// <param name="unitOfWork"/>
		/// <param name="allowUpdateRunning"/>
		protected virtual ValidateResult UpdateTask(PATask toUpdate, IUnitOfWork unitOfWork, bool allowUpdateRunning = false) {
			var result = Repositories.PATask.Update(toUpdate, unitOfWork);

			return result.Result ? ValidateResult.CreateValidationOK() : ValidateResult.Join(result.Tag, "Could not update the the task");
		}
		#endregion
	}
}
