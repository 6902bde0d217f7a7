/*
 * Lists one page of schedules for a report, identified by id and ReportType, with the total count.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IScheduledReportRepository
    {
        List<TaskScheduleListItem> ListSchedulesForReport(PagingInfo pagingInfo, int reportId, ReportType reportType, out int totalCount);
    }
}
