/*
 * Schedules report builds. Each create or update pairs the build task with a PATaskSchedule, and
 * listings and the newest build status are keyed by report id and ReportType.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public interface IReportTaskService
    {
        ValidateResult CreateScheduledReport(ScheduledReportBuildTask task, PATaskSchedule schedule);
        ScheduledReportBuildTask GetScheduledReport(int scheduledReportTaskId);
        List<TaskScheduleListItem> ListScheduledReports(PagingInfo pagingInfo, int reportId, ReportType reportType, out int totalCount);
        ValidateResult UpdateScheduledReport(ScheduledReportBuildTask task, PATaskSchedule schedule);

        PATaskStatus GetNewestBuildStatus(int reportId, ReportType reportType);
    }
}
