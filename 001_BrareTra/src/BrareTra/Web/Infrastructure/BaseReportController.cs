/*
 * Serves the shared MVC actions for scheduling report runs: it creates and edits a schedule, lists
 * a report's schedules and run history, and starts a report build. Each save action flattens the
 * posted ScheduledReportViewModel into a key/value dictionary for the task service. It then saves
 * the export destination options for that schedule, so the schedule is always written before its
 * destination. On a validation or save failure, the destination view model is rebuilt from the
 * submitted form, so the re-rendered view keeps what the user entered. Derived controllers pass in
 * the task, notification, settings, report-task and report services through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Services.Reporting;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModel;
using BrareTra.RALNOTEC.Web.ViewModel.Shared;

using BrareTra.RALNOTEC.ImportExport;
using Ninject;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer.Models.Reporting;
using BrareTra.RALNOTEC.Services.Tasks;
using BrareTra.Web.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.ReportViewerWeb.Models.ReportViewer;
using IReportTaskService = BrareTra.RALNOTEC.Services.Reporting.IReportTaskService;

namespace BrareTra.Web.Infrastructure
{
    public partial class BaseReportController : BaseTaskController
    {
        /// <summary>
        /// Handles export destination options and the pending check for schedules; it is set once
        /// in the constructor and shared by every action.
        /// </summary>
        protected readonly IReportTaskService _reportTaskService;
        /// <summary>
        /// Used only by Build, which saves the report before reading its status.
        /// </summary>
        protected readonly IReportService _reportService;

        /// <summary>
        /// The first three services are passed on to BaseTaskController unchanged; only the two
        /// reporting services are stored in this class.
        /// </summary>
        protected BaseReportController(
            IPATaskService taskService,
            INotifyTaskService notifyService,
            ISettingsRetrieveService settingsService,
            IReportTaskService reportTaskService,
            IReportService reportService)
            : base(taskService, notifyService, settingsService)
        {
            this._reportTaskService = reportTaskService;
            this._reportService = reportService;
        }

        #region "An action to create a new scheduled report"

        //
        // GET: /ReportingTask/CreateSchedule/reportId
        //      Get the form for setup a schedule report.
        //
        [HttpGet]
        public ActionResult CreateSchedule(int reportId, ReportType reportType)
        {
            // Builds the report source from the route values alone; this GET performs no access
            // check or report lookup.
            var reportSource = new ReportSource { ReportId = reportId, ReportType = reportType };
            var newSchedule = new ScheduledReportViewModel(
                GetController(pag_reporting_task_download_report_action_name, _actionsAllowedDownloadSource), reportSource);
        
            return View(newSchedule);
        }

        //
        // POST: /ReportingTask/CreateSchedule/reportId?destType=export_destination_type
        //      Add a ReportTaskSchedule records and correspondings ReportExportDestination
        //      to submitted report.
        //
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult CreateSchedule(ScheduledReportViewModel model, PAExportDestinationType destinationType)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // Values are gathered only when binding and validation succeeded; otherwise control
            // drops straight to the re-render at the end of the action.
            if (ModelState.IsValid)
            {
                //Admin skip here
                if (!CurrentUserIsAdmin() && !CheckUserAccessToActivityLibrary(model.SelectedActivityLib))
                {
                    // A non-admin must have access to the chosen activity library; if not, the
                    // error is attached to the SelectedActivityLib field and nothing is saved.
                    ModelState.AddModelError("SelectedActivityLib", pag_report_access_message);
                }
                else
                {
                    values.Add(_ScheduleNameKey, model.ScheduleName);
                    // its creator, whom the task runner's e-mail notice goes to
                    values.Add("CreatorName", User.Identity.Name);
                    values.Add(_ActiveKey, model.ActiveSchedule);
                    values.Add(_StartDateKey, model.RunDate);
                    values.Add(pag_reporting_task_exportformat_column_name, model.ExportFormat);
                    values.Add(_dayandtimeKey, model.RunTime);
                    // Interval and recurrence end are sent only for recurring schedules, so a
                    // one-off schedule has neither key in the dictionary.
                    if (model.UseRecurring)
                    {
                        values.Add(pag_reporting_task_interval_time_in_minutes_column_name, model.Interval);
                        values.Add(pag_reporting_task_recurring_end_column_name, model.RecurEnd);
                    }
                    // Email settings are added only when notification is switched on, and the
                    // _SendEmailNtfyKey flag is then always true.
                    if (model.UseEmailNotification)
                    {
                        values.Add(_SendEmailNtfyKey, true);
                        values.Add(_EmailsKey, model.Emails);
                        values.Add(_SubjectKey, model.Subject);
                        values.Add(_MessageKey, model.Message);
                        values.Add(_AttachmentFormat, model.AttachmentFormat);
                    }
                    // This is an exact type match, so subclasses of ReportViewModel are not cast;
                    // for any other model the IncludeNoData key is left out rather than set to
                    // false, unlike in EditSchedule.
                    if(model.GetType() == typeof(ReportViewModel)) 
						values.Add("IncludeNoData", ((ReportViewModel)model).IncludeNoData);

                    int scheduleId;
                    try
                    {
                        // The schedule is created first because its returned id becomes the Id of
                        // the export options saved next, which links the destination to the
                        // schedule.
                        scheduleId = _taskService.Create(model.ReportSource, -1, model.DateRangeType, values);
                        var exportOptions = this.getSubmittedModel(destinationType);
                        exportOptions.Id = scheduleId;
                        _reportTaskService.CreateNewReportExportOptions(model.ReportSource.LibraryId, model.ReportSource.ReportId, model.ReportSource.ReportType, exportOptions);
                        // The name of the submit button picks the response: btnSave redirects to
                        // Index and btnDialogSave returns an empty body. With neither button
                        // present, control falls through and the form is re-rendered even though
                        // the save succeeded.
                        if (Request["btnSave"] != null)
                        {
                            return RedirectToAction("Index");
                        }
                        else if (Request["btnDialogSave"] != null)
                        {
                            return new EmptyResult();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Service errors become a form-wide message and the form is re-rendered,
                        // so the exception does not propagate.
                        ModelState.AddModelError(string.Empty, ex.Message);
                    }
                }
            }

            // when model state not valid
            values[_ScheduleNameKey] = model.ScheduleName;
            values.Add(MIXReportControllerName, model.ReportSource.ControllerName);
            // Rebuilds the destination section from what was posted for the chosen destination
            // type, so the user's destination settings survive the re-render.
            model.destinationViewModel = this.getNewDestinationViewModel(this.getSubmittedModel(destinationType), destinationType);

            return View(model);

        }

        //
        // GET: /ReportingTask/DestinationConfig?destType=export_destination_type
        //      Return the parts of view that display configuration fields for specified destination type.
        // 
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult DestinationConfig(PAExportDestinationType destinationType)
        {
            // Passing null instead of a submitted model yields an empty configuration section for
            // the requested destination type.
            return PartialView(getNewDestinationViewModel(null, destinationType));
        }

        #endregion "An action to create a new scheduled report"

        #region "An action to edit a scheduled report"

        //
        // GET: /ReportingTask/EditSchedule/5
        //      Get form that is filled with schedule data to edit a schedule report.
        //
        [HttpGet]
        public ActionResult EditSchedule(int scheduleId)
        {
            // return the read-only view if the schedule is pending (currently being run)
            if (_reportTaskService.IsPending(scheduleId))
                return Shared("PendingSchedule", new KeyValuePair<string, string>("ReturnUrl", HttpContext.Request.UrlReferrer != null ? HttpContext.Request.UrlReferrer.AbsoluteUri : Url.Action("Index")));

            // A null task means the schedule no longer exists; that case returns a JSON failure
            // instead of a view.
            var scheduleToModify = _taskService.GetTask(scheduleId);
            if (scheduleToModify != null)
            {
                ScheduledReportViewModel model = new ScheduledReportViewModel(
                    GetController(pag_reporting_task_download_report_action_name, _actionsAllowedDownloadSource),
                    scheduleToModify.ReportParameterSet.ReportSource, scheduleToModify);

                var exportOption = _reportTaskService.GetReportExportOptions(scheduleId);
                // The stored export options supply both the data and the runtime type for the
                // destination view model, so the form opens on the destination the schedule
                // already uses.
                model.destinationViewModel = getNewDestinationViewModel(exportOption, exportOption.GetType());
            
                // Editing reuses the CreateSchedule view, filled from the stored task.
                return View("CreateSchedule", model);
            }
            else
            //if has been deleted, notify the client to retry
            {
                return Json(new
                {
                    success = false,
                    message = _new_pdf_task_deleted,
                    style_id = "text_red",
                    showUpdateBtn = 1
                }, _jsonget);
            }
        }

        //
        // POST: /ReportingTask/EditSchedule/5
        //      Edit the switfted schedule report.
        //
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult EditSchedule(ScheduledReportViewModel model, PAExportDestinationType destinationType)
        {
            // The flag is captured before any work, so the success response and the failure
            // re-render both receive the same btnSave flag.
            bool IsNewView = (Request["btnSave"] != null);

            Dictionary<string, object> values = new Dictionary<string, object>();
            if (ModelState.IsValid)
            {
                // skip check access if user is Admin
                if (!CurrentUserIsAdmin() && !CheckUserAccessToActivityLibrary(model.SelectedActivityLib))
                {
                    ModelState.AddModelError("SelectedActivityLib", pag_report_access_message); 
                }
                else
                {
                    // Unlike create, the edit dictionary carries the schedule id and the whole
                    // report source, which lets the task service find the existing task.
                    values.Add(_ScheduleIdKey, model.Id);
                    values.Add(_ScheduleNameKey, model.ScheduleName);
                    values.Add(_ActiveKey, model.ActiveSchedule);
                    values.Add(_StartDateKey, model.RunDate);
                    values.Add(pag_reporting_task_exportformat_column_name, model.ExportFormat);
                    values.Add(_dayandtimeKey, model.RunTime);
                    // Copies the posted access key onto the report source before the source is put
                    // into the dictionary, so the edit is sent with the key from the form.
                    model.ReportSource.ReportAccessKey = model.ReportAccessKey;
                    values.Add(_ReportSourceKey, model.ReportSource);

                    if (model.UseRecurring)
                    {
                        values.Add(pag_reporting_task_interval_time_in_minutes_column_name, model.Interval);
                        values.Add(pag_reporting_task_recurring_end_column_name, model.RecurEnd);
                    }
                    if (model.UseEmailNotification)
                    {
                        values.Add(_SendEmailNtfyKey, true);
                        values.Add(_EmailsKey, model.Emails);
                        values.Add(_SubjectKey, model.Subject);
                        values.Add(_MessageKey, model.Message);
                        values.Add(_AttachmentFormat, model.AttachmentFormat);
                    }
                    // This is an exact type check; every other model type stores an explicit
                    // false, so on edit the IncludeNoData key is always present, unlike on create.
                    if (model.GetType() == typeof(ReportViewModel))
                        values.Add("IncludeNoData", ((ReportViewModel)model).IncludeNoData);
                    else
                        values.Add("IncludeNoData", false);

                    try
                    {
                        // Edit returns a result dictionary that this action extends with status
                        // fields and sends back through ReturnResult.
                        var result = _taskService.Edit(
                            values,
                            -1,             // no longer using this
                            model.RunSchedule,
                            model.DateRangeType);

                        // The destination is edited only after the schedule; its result is stored
                        // in the same dictionary and must be zero or greater to count as success.
                        var newMedataDestination = getSubmittedModel(destinationType);
                        result["replaceMetadataResult"] = this._reportTaskService.EditReportExportOptions(newMedataDestination);
                        // A negative result skips the success response and falls through to the
                        // re-render below without adding any model error.
                        if (result["replaceMetadataResult"] >= 0)
                        {
                            result["success"] = true;
                            result["validationSummary"] = _validation_updated;
                            result["message"] = _schedule_updated;
                            result.Add("model", model);
                            // The model and the destination view model, built with the final
                            // argument true, are both stored through SetKeyValue so the returned
                            // view can find them.
                            SetKeyValue("model", model);
                            SetKeyValue("destinationViewModel", getNewDestinationViewModel(newMedataDestination, destinationType, true));
                            // get destination view model bind with old settings and set to session for rendering View
                            System.Web.HttpContext.Current.Session[pag_reporting_destination_view_model_key_in_session] = getNewDestinationViewModel(newMedataDestination, destinationType, true);
                            // The IsNewView flag and the CreateSchedule view name go to
                            // ReturnResult together with the extended result dictionary.
                            return new ReturnResult(result, IsNewView, null, "CreateSchedule", model);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message of a failed edit is shown form-wide and the form is
                        // re-rendered below.
                        ModelState.AddModelError(string.Empty, ex.Message);
                    }
                }
            }

            // when models state is not valid or errors during model updating
            values.Add(MIXReportControllerName, model.ReportSource.ControllerName);
            // The destination view model is rebuilt from the posted fields and also stored through
            // SetKeyValue, so the shared editor view finds it.
            model.destinationViewModel = this.getNewDestinationViewModel(this.getSubmittedModel(destinationType), destinationType);
            SetKeyValue("destinationViewModel", model.destinationViewModel);

            // Re-renders the shared export destination editor, passing IsNewView so the output
            // matches how the form was submitted.
            return MyPartialView(IsNewView, "~/Views/Shared/EditForExportDestination.cshtml", model);
        }

        #endregion "An action to edit a scheduled report."

        #region "Actions to view schedule and history list"

        //
        // GET: /ReportingTask/ScheduleList/PagingInfo?reportId={reportId}
        //      Return Schedule list information as a paged dynamic result set.
        //
        [AjaxOrChildActionOnly]
        public ActionResult ScheduleList(PagingInfo pagingInfo, int reportId, ReportType reportType)
        {
            var reportSource = new ReportSource { ReportId = reportId, ReportType = reportType };
            // A configured page size of zero or less falls back to PageSizeOption.All.
            int pageSize = (_taskListPageSize <= 0) ? (int)PageSizeOption.All : _taskListPageSize;
            // The offset is page index times page size, so the index is zero-based: index 2 with
            // size 20 skips 40 items.
            var schedules = _taskService.ListScheduled(reportSource, true, pagingInfo.OrderField, pagingInfo.AscendingDir,
                                                       (pagingInfo.PageIndex * pageSize),
                                                       pageSize);
            // The total comes from a separate call made after the listing; it reaches the view's
            // pager through ViewData["PagingInfo"].
            pagingInfo.TotalItem = _taskService.ListedDataSize();
            ViewData["PagingInfo"] = pagingInfo;
            return PartialView("~/Views/ImportExport/ScheduleList.cshtml", schedules);
        }

        //
        // GET: /ReportingTask/HistoryList/PagingInfo?reportId={reportId}
        //      Return History list information as a paged dynamic result set.
        //
        [AjaxOrChildActionOnly]
        public ActionResult HistoryList(int reportId, ReportType reportType, PagingInfo pagingInfo)
{
            var reportSource = new ReportSource { ReportId = reportId, ReportType = reportType };
            // Uses the same page size fallback and zero-based offset as ScheduleList; for example,
            // index 1 with size 25 skips 25 items.
            int pageSize =  (_taskListPageSize <= 0) ? (int)PageSizeOption.All : _taskListPageSize;
            var histories = _taskService.ListHistory(reportSource, true, pagingInfo.OrderField, pagingInfo.AscendingDir,
                (pagingInfo.PageIndex * pageSize),
                pageSize);
            // As in ScheduleList, the total is read after the listing call and handed to the pager
            // through ViewData.
            pagingInfo.TotalItem = _taskService.ListedDataSize();
            ViewData["PagingInfo"] = pagingInfo;
            return PartialView("~/Views/ImportExport/HistoryList.cshtml", histories);
        }

        #endregion "Actions to view schedule and history list"

        #region "Private help methods"

        protected bool GetUpdateShowMineOnly(bool? showMineOnly)
        {
            return true;
        }

        /// <summary>
        /// Finds the report by its access key, marks NextAction as runSchedule and saves it, then
        /// reports the saved status to the client as JSON.
        /// </summary>
        protected ActionResult Build(int reportId, ReportType reportType, string reportName)
        {
            var reportSource = new ReportSource { ReportId = reportId, ReportType = reportType };
            var report = ReportSearchByAccessKey(reportSource);

            report.NextAction = "runSchedule";
            _reportService.UpsertReport(report);

            // Only a Ready report returns success; the client gets the edit action, its controller
            // and a download URL such as the download action path followed by ?ReportId=42.
            if (report.StatusId == (int)ReportStatus.Ready)
            {
                var editPath = GetEditPath(report);

                return Json(new
                {
                    success = true,
                    editPath = editPath["Action"],
                    editController = editPath["Controller"],
                    jsonScript = Url.Action(pag_reporting_task_download_report_action_name, editPath["Controller"]) + "?ReportId=" + report.Id.ToString() 
                }, _jsonget);
            }
            else
            {
                // sessionExpired is true only when the status is Error and the message mentions
                // the session; a null message is treated as empty so that Contains cannot throw.
                return Json(new
                {
                    success = false,
                    sessionExpired = (report.StatusId == (int)PAWorkerReportStatus.Error && (report.StatusMessage ?? "").Contains("could not be found in the session"))
                }, _jsonget);
            }
        }

        #endregion "Private help methods"
    }
}
