/*
 * Checks the task screens, using a stored user import as the task. An import created through the
 * user import/export controller yields a task id, IPATaskService gives it a schedule, and
 * TaskController edits that schedule. The tests confirm the 12-hour form values are stored as
 * 24-hour values and converted back for editing, and that the history search fails on SQLite. The
 * second test checks that a schedule pointed at an unknown task is rejected, that a run cannot be
 * recorded for an unknown task, and that a finished run cannot be cancelled.
 */
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Task;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The task screens: a task's schedule edited; its history is searched.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void ATasksScheduleIsSavedAndItsHistorySearched()
        {
            // Any stored task will do; an upload import needs no folder, and its task id is read
            // from the create redirect.
            int taskId = StoredTaskId(Controller<UserImportExportController>().CreateImport(new CreateImportViewModel { Name = "Staff", ImportType = RALNOTEC.UserImportExport.PAUserImporterTypes.LanneTia }, RALNOTEC.ImportExport.PAImportSourceType.Upload, null, null, 2));
            var tasks = _kernel.Get<IPATaskService>();
            // Returns the id of a new schedule for the task, which the edit form then updates.
            int scheduleId = tasks.Schedule(taskId);

            // Hour 2 with PM is stored as 2 + 12 = 14, and the minute stays 30.
            var saved = Controller<TaskController>().ScheduleEdit(new ScheduleEditViewModel { TaskScheduleId = scheduleId, TaskId = taskId, Name = "Nightly", Enabled = true, RepeatType = PADateTimeRepeatType.Daily, Hour = 2, Meridiem = PADateTimeMeridiam.PM, Minute = 30 });
            Assert.IsType<RedirectToRouteResult>(saved);
            PATaskSchedule schedule = tasks.GetSchedule(scheduleId);
            Assert.Equal(new object[] { "Nightly", 14, 30, PADateTimeRepeatType.Daily }, new object[] { schedule.Name, schedule.RepeatHour, schedule.RepeatMinute, schedule.RepeatType });
            // Loading the edit form turns RepeatHour 14 back into 2 with PM.
            var edit = (ScheduleEditViewModel)((ViewResult)Controller<TaskController>().ScheduleEdit(scheduleId)).Model;
            Assert.Equal(new object[] { 2, PADateTimeMeridiam.PM, taskId }, new object[] { edit.Hour, edit.Meridiem, edit.TaskId });
            // The task drop-down lists the stored task by its name.
            Assert.Contains(edit.TasksList, t => t.TaskId == taskId && t.TaskName == "Staff");

            // The history is the task status search, the stored procedure PaTaskStatusSearch (T-SQL, README): SQLite refuses it.
            var refused = Assert.ThrowsAny<System.Exception>(() => Controller<TaskController>().HistoryList(taskId, new PagingInfo()));
            // The stack trace names the repository's search, so the failure came from that query
            // and not from earlier in the action.
            Assert.Contains("PATaskStatusRepository.ListForSearch", refused.StackTrace);
        }

        [Fact]
        public void AScheduleOrRunOfNoTaskIsRefusedAndAFinishedRunIsNotAskedToStop()
        {
            int taskId = StoredTaskId(Controller<UserImportExportController>().CreateImport(new CreateImportViewModel { Name = "Staff", ImportType = RALNOTEC.UserImportExport.PAUserImporterTypes.LanneTia }, RALNOTEC.ImportExport.PAImportSourceType.Upload, null, null, 2));
            var tasks = _kernel.Get<IPATaskService>();
            int scheduleId = tasks.Schedule(taskId);

            var refused = Controller<TaskController>();
            // TaskId + 1000 names no task, so the form is shown again as a view rather than
            // redirected.
            Assert.IsType<ViewResult>(refused.ScheduleEdit(new ScheduleEditViewModel { TaskScheduleId = scheduleId, TaskId = taskId + 1000, Name = "Nightly", Enabled = true, RepeatType = PADateTimeRepeatType.Daily, Hour = 2, Minute = 30 }));
            Assert.False(refused.ModelState.IsValidField("TaskId"));
            // The refused edit left the schedule pointing at its original task.
            Assert.Equal(taskId, tasks.GetSchedule(scheduleId).TaskId);

            var run = new PATaskStatus { TaskId = taskId, Name = "Staff", TaskClass = PATaskClass.UserImport, State = PATaskState.Successful, StartTimeStamp = System.DateTime.Now };
            // A run that has already finished.
            tasks.CreateStatus(run);
            // A status for a task that does not exist is not created.
            Assert.False(tasks.CreateStatus(new PATaskStatus { TaskId = taskId + 1000, Name = "Staff", State = PATaskState.Running, StartTimeStamp = System.DateTime.Now }).Success);
            // Cancelling a finished run fails and leaves its state unchanged.
            Assert.False(tasks.CancelStatus(run.TaskStatusId).Success);
            Assert.Equal(PATaskState.Successful, tasks.GetStatusById(run.TaskStatusId).State);
        }
    }
}
