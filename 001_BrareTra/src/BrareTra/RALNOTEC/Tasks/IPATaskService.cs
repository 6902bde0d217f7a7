using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Service layer for retrieving and managing station task type information and statuses.
    /// </summary>
    public partial interface IPATaskService
    {
        #region Tasks

        /// <summary>
        /// Get a <see cref="PATask"/> by id.
        /// </summary>
        /// <param name="taskId">The id of the station task type to retrieve.</param>
        /// <returns>The found genric station task type if found. Null otherwise.</returns>
        PATask GetTask(int taskId);

        /// <summary>
        /// Get all normal station tasks that can be scheduled.
        /// </summary>
        /// <returns>The list of schedulable station tasks. Null if nothing was found.</returns>
        List<PATask> ListSchedulableTasks();

        /// <summary>
        /// Searches for tasks matching the given <paramref name="criteria"/>.
        /// </summary>
        /// <param name="criteria">The criteria to search for. Can not be null.</param>
        /// <param name="pageInfo">The paging information for the search.</param>
        /// <param name="totalCount">Output variable to get the total number of items matching the given <paramref name="criteria"/>.</param>
        /// <returns>The searched station tasks. Null if search was not successful.</returns>
        List<PATask> SearchTasks(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Check if a station task type is already running.
        /// </summary>
        /// <param name="taskId">
        /// The id of the station task to check if it is currently running.
        /// If set to -1 then this method check if any station task is currently running.
        /// </param>
        /// <returns>True if the given station task is already running. False otherwise.</returns>
        bool IsTaskRunning(int taskId);

        /// <summary>
        /// Check if there is any schedulable station task.
        /// </summary>
        /// <returns>True if there is a schedulable station task, otherwise false.</returns>
        bool SchedulableTasksExist();

        /// <summary>
        /// Deletes a station task type with the specified station task id.
        /// </summary>
        /// <param name="taskId">The id of the station task type to delete.</param>
        /// <returns>
        /// The result of the task delete operation.
        /// On success it will contain a success message. Otherwise an error message will be displayed.
        /// </returns>
        ValidateResult DeleteTask(int taskId);

        /// <summary>
        /// Creates a temporary <see cref="PATask"/> for the given station task toCreate.TaskType.
        /// A temporary station task allows for the creation of station task schedule and logging of the task status.
        /// </summary>
        /// <param name="toCreate">The <see cref="PATask"/> to create.</param>
        /// <returns>
        /// The result of the operation. On success the it will contain a success otherwise an error message will be displayed.
        /// </returns>
        ValidateResult CreateTemporaryTask(PATask toCreate);

        #endregion

        #region Schedule

        /// <summary>
        /// Creates a new Task Schedule.
        /// </summary>
        /// <param name="toCreate">The station task schedule to create.</param>
        /// <returns>
        /// The result of the operation. On success the it will contain a success otherwise an error message will be displayed.
        /// </returns>
        ValidateResult CreateSchedule(PATaskSchedule toCreate);

        /// <summary>
        /// Updates a station task schedule object.
        /// </summary>
        /// <param name="toUpdate">The updated station task schedule object to store.</param>
        /// <returns>The result of the operation. On success it will contain a success otherwise an error message will be displayed.</returns>
        ValidateResult UpdateSchedule(PATaskSchedule toUpdate);

        /// <summary>
        /// Remove a station task schedule.
        /// </summary>
        /// <param name="taskScheduleId">The id of the station task schedule to remove.</param>
        ValidateResult DeleteSchedule(int taskScheduleId);

        /// <summary>
        /// Gets the station's schedule by id.
        /// </summary>
        /// <param name="taskScheduleId">The id of the station task schedule being retrieved.</param>
        /// <returns>The found station task schedule for the given id. Null if nothing was found.</returns>
        PATaskSchedule GetSchedule(int taskScheduleId);

        /// <summary>
        /// Gets the task schedules scheduled to run before the given <paramref name="time"/>.
        /// </summary>
        /// <param name="time">Get all task schedules that are scheduled to run before this time.</param>
        /// <returns>The list of station task schedules pending to run.</returns>
        List<PATaskSchedule> GetPendingSchedules(DateTime time);

        /// <summary>
        /// Gets all the <see cref="PATaskSchedule"/> for the given station task with the given stationTaskId.
        /// </summary>
        /// <param name="taskId">The id of the station task to get the schedules.</param>
        /// <returns>The list of existing schedules for the given station task. Null if nothing was found.</returns>
        List<PATaskSchedule> GetSchedulesForTask(int taskId);

        /// <summary>
        /// Searches for task schedules matching the given <paramref name="criteria"/>.
        /// </summary>
        /// <param name="criteria">The criteria to search for. Can not be null.</param>
        /// <param name="pageInfo">The paging information for the search.</param>
        /// <param name="totalCount">Output variable to get the total number of items matching the given <paramref name="criteria"/>.</param>
        /// <returns>The searched task schedules. Null if search was not successful.</returns>
        List<TaskScheduleListItem> SearchSchedules(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Runs a stored task now: a one-off schedule due now, which the task runner starts.
        /// </summary>
        /// <returns>The new schedule's id; 0 when no task has the id.</returns>
        int Schedule(int taskId);

        /// <summary>
        /// Leaves the upload where the task's upload source collects it, then runs the task now.
        /// </summary>
        int Schedule(int taskId, System.IO.Stream upload);

        #endregion

        #region Status

        /// <summary>
        /// Creates a new Station Task Status.
        /// </summary>
        /// <param name="toCreate">The station task status to create.</param>
        /// <returns>
        /// The result of the operation. On success the it will contain a success otherwise an error message will be displayed.
        /// </returns>
        ValidateResult CreateStatus(PATaskStatus toCreate);

        /// <summary>
        /// Updates a station task status object.
        /// </summary>
        /// <param name="toUpdate">The updated station task status object to store.</param>
        /// <returns>The result of the operation. On success it will contain a success otherwise an error message will be displayed.</returns>
        ValidateResult UpdateStatus(PATaskStatus toUpdate);

        /// <summary>
        /// Updates all the <see cref="PATaskStatus"/> with state <see cref="PATaskState.Cancelling"/> to <see cref="PATaskState.Cancelled"/>.
        /// </summary>
        void UpdateCancellingStatusToCancelled();

        /// <summary>
        /// Marks for deletion all the <see cref="PATaskStatus"/> older than <paramref name="olderThan"/>.
        /// </summary>
        /// <param name="olderThan">Delete all task statuses older than this time.</param>
        /// <returns>The result of the operation. On success it will contain a success otherwise an error message will be displayed.</returns>
        ValidateResult MarkStatusForDelete(DateTime olderThan);

        /// <summary>
        /// Marks for deletion a station task status with the given id <paramref name="taskStatusId"/>.
        /// </summary>
        /// <param name="taskStatusId">Delete the task status with the given id.</param>
        /// <returns>The result of the operation. On success it will contain a success otherwise an error message will be displayed.</returns>
        ValidateResult MarkStatusForDelete(int taskStatusId);

        /// <summary>
        /// Deletes all the <see cref="PATaskStatus"/> marked for deletion.
        /// </summary>
        /// <returns>The result of the operation. On success it will contain a success otherwise an error message will be displayed.</returns>
        ValidateResult DeleteMarkedStatuses();

        /// <summary>
        /// Gets a station task status with the given <paramref name="taskStatusId"/>.
        /// </summary>
        /// <param name="taskStatusId">The id of the task status to get.</param>
        /// <returns>The found station task status. Null if there is no station task with the given id.</returns>
        PATaskStatus GetStatusById(int taskStatusId);

        /// <summary>
        /// Gets all the station task status with the given <paramref name="state"/>.
        /// </summary>
        /// <param name="state">The state of the station task statuses to get.</param>
        /// <returns>The list of station task statuses found. If nothing was found null is returned.</returns>
        List<PATaskStatus> GetAllWithState(PATaskState state);

        /// <summary>
        /// Gets all the station task statuses with <see cref="PATaskState.Running"/> and flagged <see cref="PATaskStatus.Cancelling"/>.
        /// </summary>
        /// <returns>The list of task statuses pending cancellation. Otherwise null if nothing was found</returns>
        /// <remarks>This method is used to attempt to cancel the station task if the task has not cancelled. </remarks>
        List<PATaskStatus> GetCancelPending();

        /// <summary>
        /// Cancels a station task that is running.
        /// </summary>
        /// <param name="taskStatusId">The id of the task status to cancel.</param>
        /// <returns>
        /// The result of the task cancel operation. 
        /// On success it will contain a success message. Otherwise an error message will be displayed.
        /// </returns>
        ValidateResult CancelStatus(int taskStatusId);

        /// <summary>
        /// As <see cref="GetStatusById"/>.
        /// </summary>
        PATaskStatus GetTaskStatus(int taskStatusId);

        /// <summary>
        /// Cancels the status as <see cref="CancelStatus"/> does and sets its State to the one the cancel left.
        /// </summary>
        void CancelTaskStatus(PATaskStatus taskStatus);

        /// <summary>
        /// Searches for station task statuses matching the given <paramref name="criteria"/>.
        /// </summary>
        /// <param name="criteria">The criteria to search for. Can not be null.</param>
        /// <param name="pageInfo">The paging information for the search.</param>
        /// <param name="totalCount">Output variable to get the total number of items matching the given <paramref name="criteria"/>.</param>
        /// <returns>The searched station task statuses. Null if search was not successful.</returns>
        List<PATaskStatus> SearchStatus(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// The stored task with its latest run (0 when it never ran) and whether a schedule repeats it.
        /// </summary>
        PATaskDefinition GetStatus(int taskId, out int taskStatusId, out bool repeatJob);

        /// <summary>
        /// Asks the task's run with the status id to stop.
        /// </summary>
        ValidateResult Stop(int taskId, int taskStatusId);
        
        #endregion
    }
}
