using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Services.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// What the report screens' schedule and build actions read: the keys the schedule form's values
    /// go under (IPATaskService.Create/Edit), their messages, the signed-in user's rights and the
    /// delivery form of a scheduled report.
    /// </summary>
    public partial class BaseReportController
    {
        protected const string _ScheduleIdKey = "ScheduleId";
        protected const string _ScheduleNameKey = "ScheduleName";
        protected const string _ActiveKey = "Active";
        protected const string _StartDateKey = "StartDate";
        protected const string _dayandtimeKey = "DayAndTime";
        protected const string pag_reporting_task_interval_time_in_minutes_column_name = "IntervalMinutes";
        protected const string pag_reporting_task_recurring_end_column_name = "RecurEnd";
        protected const string pag_reporting_task_exportformat_column_name = "ExportFormat";
        protected const string _SendEmailNtfyKey = "SendEmail";
        protected const string _EmailsKey = "Emails";
        protected const string _SubjectKey = "Subject";
        protected const string _MessageKey = "Message";
        protected const string _AttachmentFormat = "AttachmentFormat";
        protected const string _ReportSourceKey = "ReportSource";
        protected const string MIXReportControllerName = "ControllerName";
        protected const string pag_reporting_destination_view_model_key_in_session = "destinationViewModel";
        protected const string pag_reporting_task_download_report_action_name = "Download";
        protected static readonly string[] _actionsAllowedDownloadSource = { "CannedReport", "JobReport" };

        protected const string pag_report_access_message = "You may not schedule this report.";
        protected const string _new_pdf_task_deleted = "The scheduled report was deleted.";
        protected const string _validation_updated = "The schedule was saved.";
        protected const string _schedule_updated = "The scheduled report was updated.";

        protected const JsonRequestBehavior _jsonget = JsonRequestBehavior.AllowGet;

        /// <summary>
        /// 0: the schedule and history lists show all their rows.
        /// </summary>
        protected readonly int _taskListPageSize = 0;

        private BaseExportDestinationViewModel _submittedDestination;

        /// <summary>
        /// This screen's controller when its reports may be downloaded, else null.
        /// </summary>
        protected string GetController(string actionName, string[] allowedControllers)
        {
            var current = RouteData?.Values["controller"] as string;
            return allowedControllers.Contains(current) ? current : null;
        }

        protected bool CurrentUserIsAdmin()
        {
            return User.HasAnyPolicy(PAPolicies.BrareTraAdmin);
        }

        /// <summary>
        /// The reports are one library here: the user's profile must allow managing reports.
        /// </summary>
        protected bool CheckUserAccessToActivityLibrary(int libraryId)
        {
            return User.HasAnyPolicy(PAPolicies.CanManageReports);
        }

        protected ActionResult Shared(string viewName, object model)
        {
            return PartialView("~/Views/Shared/" + viewName + ".cshtml", model);
        }

        protected void SetKeyValue(string key, object value)
        {
            ViewData[key] = value;
        }

        protected ActionResult MyPartialView(bool newView, string viewName, object model)
        {
            return newView ? (ActionResult)View(viewName, model) : PartialView(viewName, model);
        }

        /// <summary>
        /// A build request of the report.
        /// </summary>
        protected ReportRequest ReportSearchByAccessKey(ReportSource source)
        {
            return new ReportRequest { Source = source };
        }

        /// <summary>
        /// The action and controller where the report is edited.
        /// </summary>
        protected Dictionary<string, string> GetEditPath(ReportRequest report)
        {
            bool canned = report.Source.ReportType == ReportType.Canned;
            return new Dictionary<string, string> { { "Action", canned ? "EditContainer" : "Edit" }, { "Controller", canned ? "CannedReport" : "JobReport" } };
        }

        /// <summary>
        /// The posted delivery form (fields DestinationModel.*) of the kind as export options of the
        /// scheduled report the form edits (TaskId; 0 for a new one, whose id CreateSchedule sets).
        /// </summary>
        protected ReportExportOptions getSubmittedModel(PAExportDestinationType destinationType)
        {
            _submittedDestination = new ExportDestinationViewModelFactory().Create(destinationType);
            TryUpdateModel((dynamic)_submittedDestination, "DestinationModel");
            var scheduleId = ValueProvider.GetValue("TaskId");
            return new ReportExportOptions { Id = scheduleId == null ? 0 : (int)scheduleId.ConvertTo(typeof(int)), Destination = _submittedDestination.CreateExportDestination() };
        }

        /// <summary>
        /// The delivery form of the kind: the one posted when keepSubmitted, else an empty one.
        /// </summary>
        protected BaseExportDestinationViewModel getNewDestinationViewModel(ReportExportOptions options, PAExportDestinationType destinationType, bool keepSubmitted = false)
        {
            return keepSubmitted && _submittedDestination?.DestinationType == destinationType ? _submittedDestination : new ExportDestinationViewModelFactory().Create(destinationType);
        }

        /// <summary>
        /// The delivery form of the stored options, filled with their values (a stored password is not shown).
        /// </summary>
        protected BaseExportDestinationViewModel getNewDestinationViewModel(ReportExportOptions options, Type optionsType)
        {
            var email = options.Destination as FileExportDestinationEmail;
            if (email != null)
                return new FileExportDestinationEmailViewModel { From = email.From, To = email.To, Subject = email.Subject, Message = email.Message };
            var folder = options.Destination as FileExportDestinationNetworkFolder;
            if (folder != null)
                return new FileExportDestinationNetworkFolderMapper().MapToModel(folder);
            return getNewDestinationViewModel(options, options.Destination?.DestinationType ?? PAExportDestinationType.Email);
        }
    }
}
