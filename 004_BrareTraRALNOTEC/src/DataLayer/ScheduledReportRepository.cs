/*
 * Returns one page of the task schedules attached to a given report, each with its schedule name,
 * task definition name and status. A fresh context is opened per call; the filtered query is
 * counted first, then projected and paged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    interface IScheduledReportRepository : IRepository<PATaskSchedule>
    {
        /// <summary>
        /// totalCount receives the number of matching schedules before paging, while the returned
        /// list holds only the requested page.
        /// </summary>
        List<TaskScheduleListItem> ListSchedulesForReport(PagingInfo pagingInfo,
            int reportId, ReportType reportType, out Int32 totalCount);
    }

    class ScheduledReportRepository : BaseRepository<PATaskSchedule>, IScheduledReportRepository
    {
        public List<TaskScheduleListItem> ListSchedulesForReport(PagingInfo pagingInfo,
            int reportId, ReportType reportType, out int totalCount)
        {
            using (var ctx = new PATaskScheduleModelContainer())
            {
                // POLICY_REPORT selects the Report task class; every other ReportType falls
                // through to SystemReport.
                var taskType = (reportType == ReportType.POLICY_REPORT) ? PATaskClass.Report : PATaskClass.SystemReport;
                // The OfType join keeps only report schedules, so ReportId can be filtered. The
                // orderby gives Skip a stable order across pages.
                var data =
                    from tasks in ctx.PATaskSchedule
                    join task in ctx.PATaskSchedule.OfType<PATaskScheduleReport>() on tasks.PATaskScheduleId equals task.PATaskScheduleId
                    join taskDef in ctx.PATaskDefinitions on tasks.PATaskDefId equals taskDef.PATaskDefId
                    join taskStatus in ctx.PATaskStatus on tasks.PATaskStatusId equals taskStatus.PATaskStatusId
                    where task.ReportId == reportId
                        && taskDef.PATaskClassId == (int)taskType
                    orderby tasks.PATaskScheduleName
                    select new { tasks, taskDef, taskStatus };
                // This count runs as its own query over the unpaged data, so it reflects all
                // matches.
                totalCount = data.Count();
                // Skip uses (Page - 1) * ItemsPerPage, so with Page 3 and ItemsPerPage 20 it skips
                // 40 rows and returns rows 41 to 60.
                var result = (from task in data
                              select new TaskScheduleListItem()
                              {
                                  InternalId = task.tasks.PATaskScheduleId.ToString(),
                                  TaskDefinitionID = task.tasks.PATaskDefId,
                                  TaskName = task.tasks.PATaskScheduleName,
                                  TaskType = task.taskDef.PATaskDefName,
                                  Status = task.taskStatus.PATaskStatusName
                              }).Skip((pagingInfo.Page - 1) * pagingInfo.ItemsPerPage)
                                .Take(pagingInfo.ItemsPerPage).ToList();
                // ToList above has already run the query, so the results stay usable after the
                // context is disposed.
                return result;
            }
        }
    }
}
