using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Services.Reporting;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Scheduled reports: a report build task of the report (its AssociatedObjectId the report's id)
    /// with the one schedule it owns; the task's id is the scheduled report's id. The schedule form's
    /// values come under the keys ScheduleId, ScheduleName, Active, StartDate, DayAndTime,
    /// IntervalMinutes and SendEmail (and, when created, CreatorName).
    /// </summary>
    public partial interface IPATaskService
    {
        int Create(ReportSource source, int libraryId, PADateRangeType dateRangeType, Dictionary<string, object> values);

        /// <summary>
        /// Stores the changed name, e-mail choice and schedule of a scheduled report, and runs it now when runNow.
        /// </summary>
        Dictionary<string, dynamic> Edit(Dictionary<string, object> values, int libraryId, bool runNow, PADateRangeType dateRangeType);

        /// <summary>
        /// One page of the report's schedules (the disabled ones too when all); ListedDataSize is then their count.
        /// </summary>
        List<PATaskSchedule> ListScheduled(ReportSource source, bool all, string orderField, string sortDirection, int skip, int take);

        /// <summary>
        /// One page of the report's builds, newest first (the running and waiting ones too when all).
        /// </summary>
        List<PATaskStatus> ListHistory(ReportSource source, bool all, string orderField, string sortDirection, int skip, int take);

        int ListedDataSize();
    }

    public partial class PATaskService
    {
        private int _listedDataSize;

        public int Create(ReportSource source, int libraryId, PADateRangeType dateRangeType, Dictionary<string, object> values)
        {
            var task = new ReportBuildTask { ReportId = source.ReportId, ReportType = source.ReportType, AssociatedObjectId = source.ReportId };
            NameFromValues(task, values);
            task.CreatorName = values.TryGetValue("CreatorName", out var creator) ? (string)creator : null;
            ThrowOnErrors(CreateTemporaryTask(task));
            var schedule = new PATaskSchedule { TaskId = task.TaskId, OwnsTask = true };
            ScheduleFromValues(schedule, values);
            CreateSchedule(schedule);
            return task.TaskId;
        }

        public Dictionary<string, dynamic> Edit(Dictionary<string, object> values, int libraryId, bool runNow, PADateRangeType dateRangeType)
        {
            int taskId = (int)values["ScheduleId"];
            var task = GetTask(taskId) as ReportBuildTask;
            PATaskSchedule schedule = task == null ? null : GetSchedulesForTask(taskId).FirstOrDefault(s => s.OwnsTask);
            if (schedule == null)
                throw new InvalidOperationException("No scheduled report has the id " + taskId + ".");
            NameFromValues(task, values);
            ThrowOnErrors(Update(task, "No scheduled report has the id " + taskId + "."));
            ScheduleFromValues(schedule, values);
            UpdateSchedule(schedule);
            if (runNow)
                Schedule(taskId);
            return new Dictionary<string, dynamic> { { "success", false }, { "scheduleId", taskId } };
        }

        public List<PATaskSchedule> ListScheduled(ReportSource source, bool all, string orderField, string sortDirection, int skip, int take)
        {
            var schedules = Use<IPATaskRepository, List<PATaskDefinitionWithStatus>>(repo => repo.ListWithStatus(BuildClass(source)))
                .Where(t => t.Definition.AssociatedObjectId == source.ReportId)
                .SelectMany(t => GetSchedulesForTask(t.Definition.TaskId))
                .Where(s => s.OwnsTask && (all || s.Enabled)).ToList();
            _listedDataSize = schedules.Count;
            var order = string.IsNullOrEmpty(orderField) ? null : typeof(PATaskSchedule).GetProperty(orderField);
            IEnumerable<PATaskSchedule> ordered = order == null ? schedules : string.Equals(sortDirection, "DESC", StringComparison.OrdinalIgnoreCase)
                ? schedules.OrderByDescending(s => order.GetValue(s)) : schedules.OrderBy(s => order.GetValue(s));
            return (take > 0 ? ordered.Skip(skip).Take(take) : ordered).ToList();
        }

        public List<PATaskStatus> ListHistory(ReportSource source, bool all, string orderField, string sortDirection, int skip, int take)
        {
            var states = Enum.GetValues(typeof(PATaskState)).Cast<PATaskState>()
                .Where(s => all || (s != PATaskState.Running && s != PATaskState.WaitingToRun)).ToList();
            var page = new PagingInfo { PageIndex = take > 0 ? skip / take : 0, PageSize = take > 0 ? take : int.MaxValue };
            int count = 0;
            var found = Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForReportHistory(source.ReportId, source.ReportType, states, page, out count));
            _listedDataSize = count;
            return found;
        }

        public int ListedDataSize()
        {
            return _listedDataSize;
        }

        private static PATaskClass BuildClass(ReportSource source)
        {
            return source.ReportType == ReportType.Canned ? PATaskClass.CannedReportBuild : PATaskClass.AdhocReportBuild;
        }

        private static void NameFromValues(ReportBuildTask task, Dictionary<string, object> values)
        {
            task.Name = task.ReportName = (string)values["ScheduleName"];
            task.SendEmailNotification = values.ContainsKey("SendEmail");
        }

        /// <summary>
        /// The first run at the start date's time of day, then every IntervalMinutes when given.
        /// </summary>
        private static void ScheduleFromValues(PATaskSchedule schedule, Dictionary<string, object> values)
        {
            object interval;
            bool recurring = values.TryGetValue("IntervalMinutes", out interval) && (int)interval > 0;
            schedule.Name = (string)values["ScheduleName"];
            schedule.Enabled = (bool)values["Active"];
            schedule.NextRun = ((DateTime)values["StartDate"]).Date + (TimeSpan)values["DayAndTime"];
            schedule.RepeatType = recurring ? PADateTimeRepeatType.xMinutes : PADateTimeRepeatType.Never;
            schedule.RepeatMinute = recurring ? (int)interval : 0;
        }

        private static void ThrowOnErrors(ValidateResult result)
        {
            if (!result.Success)
                throw new InvalidOperationException(string.Join(" ", result.Errors.Select(e => e.Message)));
        }
    }
}
