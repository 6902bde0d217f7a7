using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Web.ViewModels.Task;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Derived controllers share the paged job lists and call the protected start and stop helpers.
    /// </summary>
    public abstract class BaseTaskController : InlineUpdateController
    {
        private readonly ISettingsRetrieveService _settingsService;
        protected readonly IPATaskService _taskService;
        private readonly INotifyTaskService _notifyService;

        protected BaseTaskController() { }

        protected BaseTaskController(IPATaskService taskService, INotifyTaskService notifyService, ISettingsRetrieveService settingsService)
        {
            _taskService = taskService;
            _notifyService = notifyService;
            _settingsService = settingsService;
        }

        /// <summary>
        /// The list actions take the job id plus paging info for one page.
        /// </summary>
        [AjaxOrChildActionOnly]
        public ActionResult SystemTaskActivityList(int taskId, PagingInfo pagingInfo)
        {
            var running = _taskService.GetAllWithState(PATaskState.Running).Where(s => s.TaskId == taskId).Select(s => new RunningListItemMapper().MapToModel(s));
            return Json(pagingInfo.PageFromList(running, out int pageCount).ToList(), JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        public ActionResult TaskHistoryList(int taskId, PagingInfo pagingInfo)
        {
            return PartialView("~/Views/Task/HistoryList.cshtml", HistoryPage(taskId, pagingInfo));
        }

        [AjaxOrChildActionOnly]
        public ActionResult TaskScheduleList(int taskId, PagingInfo pagingInfo)
        {
            int totalCount;
            var schedules = _taskService.SearchSchedules(new TaskScheduledSearchCriteria { TaskId = taskId }, pagingInfo, out totalCount);
            return Json(new { items = schedules.Select(s => new ScheduleListItemMapper().MapToModel(s)).ToList(), total = totalCount }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// One page of the runs of the task taskId (all tasks when null), newest first.
        /// </summary>
        protected PA7WebGridPage HistoryPage(int? taskId, PagingInfo pagingInfo)
        {
            int totalCount;
            var statuses = _taskService.SearchStatus(new HistorySearchCriteriaMapper().MapToDomain(new HistoryIndexViewModel { TaskId = taskId }), pagingInfo, out totalCount);
            return new PA7WebGridPage { Info = pagingInfo, Items = statuses.Select(s => new HistoryListItemMapper().MapToModel(s)).ToList(), TotalItemCount = totalCount };
        }


        /// <summary>
        /// Starts a job given as an object; uploads are optional and default to null.
        /// </summary>
        protected StartTaskResult StartTemporaryTask(PATask toStart, IEnumerable<HttpPostedFileBase> fileUploads = null)
        {
            var result = new StartTaskResult();
            result.Merge(_taskService.CreateTemporaryTask(toStart).Errors);
            return result.Success ? StartTaskPreHandler(toStart, fileUploads) : result;
        }

        /// <summary>
        /// Starts a job given by its id; uploads are optional and default to null.
        /// </summary>
        protected StartTaskResult StartSavedTask(int taskId, IEnumerable<HttpPostedFileBase> fileUploads = null)
        {
            PATask toStart = _taskService.GetTask(taskId);
            if (toStart != null)
                return StartTaskPreHandler(toStart, fileUploads);
            var result = new StartTaskResult();
            result.AddError("No task has the id.", "taskId");
            return result;
        }

        /// <summary>
        /// Leaves the uploads where the task's upload source collects them and runs the task now (a
        /// one-off schedule due now; the task runner makes its status when it starts it).
        /// </summary>
        private StartTaskResult StartTaskPreHandler(PATask toStart, IEnumerable<HttpPostedFileBase> fileUploads)
        {
            var result = new StartTaskResult();
            result.Merge(toStart.Validate().Errors);
            if (!result.Success)
                return result;
            if (fileUploads != null)
                UploadFiles(fileUploads, BrareTra.RALNOTEC.ImportExport.FileImportSourceUpload.UploadFolder(_settingsService.GetTaskSettings().PayloadDirectoryPath, toStart.TaskId));
            result.TaskStatusId = _taskService.Schedule(toStart.TaskId);
            return result;
        }

        /// <summary>
        /// Takes the status number a start returns in StartTaskResult.TaskStatusId, not the job id.
        /// </summary>
        protected ValidateResult StopTask(int taskStatusId)
        {
            return _taskService.CancelStatus(taskStatusId);
        }

        /// <summary>
        /// Runs the stored task now (a one-off schedule through the task service) and shows that it
        /// started; operation names the action the start stands for.
        /// </summary>
        protected ActionResult TaskStart(int taskId, bool redirect, string operation)
        {
            ViewBag.TaskId = taskId;
            return View("AjaxOperationStart", new AjaxResult { Data = new { TaskStatusId = _taskService.Schedule(taskId) } });
        }

        /// <summary>
        /// Leaves the files of the upload-and-run dialog where the task's upload source collects
        /// them and runs the stored task now; a task of no such id is refused.
        /// </summary>
        protected ActionResult TaskStart(TaskUploadAndRunViewModel model, string operation)
        {
            var uploads = new List<HttpPostedFileBase>(model.UploadedFiles ?? new List<HttpPostedFileBase>()) { model.File };
            StartTaskResult started = StartSavedTask(model.TaskId ?? 0, uploads);
            if (!started.Success)
                return Json(new { success = false, errors = started.Errors.Select(e => e.Message) });
            ViewBag.TaskId = model.TaskId;
            return View("AjaxOperationStart", new AjaxResult { Data = new { TaskStatusId = started.TaskStatusId } });
        }

        /// <summary>
        /// The stored task with its latest run; updateUrl runs it again.
        /// </summary>
        protected ActionResult TaskStatus(int taskId, string updateUrl, string stopUrl)
        {
            int taskStatusId;
            bool repeatJob;
            PATaskDefinition taskDefinition = _taskService.GetStatus(taskId, out taskStatusId, out repeatJob);
            ViewBag.TaskId = taskId;
            return View("AjaxOperationStatus", new AjaxOperationStatusOptions
            {
                TaskDefinition = taskDefinition,
                TaskStatusId = taskStatusId,
                RetryJobStartPartialId = updateUrl,
                StopTaskPartialId = stopUrl,
                RepeatJob = repeatJob
            });
        }

        /// <summary>
        /// Asks the task's run with the status id to stop.
        /// </summary>
        protected ActionResult TaskStop(int taskId, int taskStatusId)
        {
            _taskService.Stop(taskId, taskStatusId);
            return View("AjaxOperationStop", (object)string.Empty);
        }

        /// <summary>
        /// The dialog shown in place of a task's form that can't be used.
        /// </summary>
        protected ActionResult TaskErrDialog(AjaxFormErrorTypeEnum errorType)
        {
            string message;
            switch (errorType)
            {
                case AjaxFormErrorTypeEnum.EditImportCannotChangeImporter:
                    message = "This import's file format can't be changed.";
                    break;
                case AjaxFormErrorTypeEnum.EditExportCannotChangeExporter:
                    message = "This export's file format can't be changed.";
                    break;
                default:
                    message = "This task can't be changed.";
                    break;
            }
            return PartialView("TaskErrDialog", (object)message);
        }

        /// <summary>
        /// The answer of a task's ajax action that did nothing; message tells why (a general text
        /// when null).
        /// </summary>
        protected ActionResult TaskErrResult(string message = null)
        {
            return Json(new AjaxResult { ResultStatus = AjaxResultStatus.Error, StatusMessage = message ?? "The task was not found or can't be changed so." });
        }

        private string UploadFiles(IEnumerable<HttpPostedFileBase> fileUploads, string folder)
        {
            System.IO.Directory.CreateDirectory(folder);
            foreach (HttpPostedFileBase upload in fileUploads)
                if (upload != null && upload.ContentLength > 0)
                    upload.SaveAs(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(upload.FileName)));
            return folder;
        }
    }
}
