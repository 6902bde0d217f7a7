/*
 * Builds one page of schedule rows for a report by joining schedules to their task definitions
 * and, where present, their status, and also returns the count of all matches.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    using BrareTra.RALNOTEC.Models;
	using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

	internal class ScheduledReportRepository : BaseRepository<PATaskSchedule>, IScheduledReportRepository
	{
		public List<TaskScheduleListItem> ListSchedulesForReport(PagingInfo pagingInfo, int reportId, ReportType reportType, out int totalCount)
		{

            // With key 2, schedules are matched on ReportID; with key 4, on RetentionReportID; any
            // other key applies no report filter.
            var taskKey = (int)reportType;
			// The inner join drops schedules that have no task definition. Schedules without a
			// status are kept, with DateTime.MinValue dates and an empty result text.
			var results = from schedule 
						  in Context.Schedules
						  join task in Context.TaskDefinitions
						  on schedule.TaskID equals task.TaskID into scheduleTasks
						  from scheduleTask in scheduleTasks
						  join taskStatus in Context.ScheduleStatus
						  on schedule.ScheduleID equals taskStatus.ScheduleID into statuses
						  from status in statuses.DefaultIfEmpty()
						  where (taskKey == 2 ? schedule.ReportID == reportId : taskKey == 4 ? schedule.RetentionReportID == reportId : true)
						  select new TaskScheduleListItem
						  {
							  ScheduleID = schedule.ScheduleID,
							  CreatedBy = schedule.CreatedBy ?? "",
							  LastRun = status == null ? DateTime.MinValue : status.LastRun,
							  Next = status == null ? DateTime.MinValue : status.Next,
							  LastRunResult = status == null ? "" : status.LastRunResult
						  };

			// The count is taken before paging, so it covers every match.
			totalCount = results.Count();
			results = pagingInfo.Paginate(results);
			return results.AsNoTracking().ToList();

		}

	}
}
