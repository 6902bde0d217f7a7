using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Services.Reporting;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// The schedule form of a report (BaseReportController's CreateSchedule and EditSchedule): its
    /// report, first run, repeat and e-mail fields.
    /// </summary>
    public partial class ScheduledReportViewModel
    {
        public ScheduledReportViewModel()
        {
        }

        /// <summary>
        /// A new schedule of the report; controller names the screen of the report.
        /// </summary>
        public ScheduledReportViewModel(string controller, ReportSource source)
        {
            source.ControllerName = controller;
            ReportSource = source;
            ReportId = source.ReportId;
            ReportType = source.ReportType;
            RunDate = DateTime.Today;
        }

        /// <summary>
        /// The stored scheduled report (its build task) to edit, with the schedule it owns.
        /// </summary>
        public ScheduledReportViewModel(string controller, ReportSource source, PATask task)
            : this(controller, source)
        {
            TaskId = task.TaskId;
            Name = task.Name;
            SendEmailNotification = task.SendEmailNotification;
            var schedule = new PATaskService().GetSchedulesForTask(task.TaskId).FirstOrDefault(s => s.OwnsTask);
            if (schedule == null)
                return;
            ScheduleId = schedule.TaskScheduleId;
            Enabled = schedule.Enabled;
            RunDate = (schedule.NextRun ?? DateTime.Today).Date;
            RunTime = (schedule.NextRun ?? DateTime.Today).TimeOfDay;
            UseRecurring = schedule.RepeatType == PADateTimeRepeatType.xMinutes;
            Interval = schedule.RepeatMinute;
        }

        /// <summary>
        /// The names BaseReportController reads the form by: the schedule's name, enabled box,
        /// e-mail box, task id and delivery form.
        /// </summary>
        public string ScheduleName { get { return Name; } }
        public bool ActiveSchedule { get { return Enabled; } }
        public bool UseEmailNotification { get { return SendEmailNotification; } }
        public int Id { get { return TaskId; } }
        public BaseExportDestinationViewModel destinationViewModel { get { return DestinationModel; } set { DestinationModel = value; } }

        public ReportSource ReportSource { get; set; } = new ReportSource();
        public string ReportAccessKey { get; set; }
        public int SelectedActivityLib { get; set; }
        public PADateRangeType DateRangeType { get; set; }
        public DateTime RunDate { get; set; }
        public TimeSpan RunTime { get; set; }
        public bool UseRecurring { get; set; }
        /// <summary>
        /// Minutes between runs when UseRecurring.
        /// </summary>
        public int Interval { get; set; }
        public DateTime? RecurEnd { get; set; }
        /// <summary>
        /// Runs the report now as well when the edit is saved.
        /// </summary>
        public bool RunSchedule { get; set; }
        public string ExportFormat { get; set; }
        public string Emails { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string AttachmentFormat { get; set; }
    }

    /// <summary>
    /// The schedule form of a report that may be delivered without data.
    /// </summary>
    public class ReportViewModel : ScheduledReportViewModel
    {
        public bool IncludeNoData { get; set; }
    }
}
