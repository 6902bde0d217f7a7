/*
 * Builds one grid page of pending jobs from the search form and paging info. The form becomes a
 * PendingJobSearchCriteria, and the job service returns that page with the total count. The result
 * fills the grid fields with four fixed, unsortable columns and a SubmittedDate-descending sort.
 */
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// One page of the pending jobs the criteria find (user and date range).
    /// </summary>
    public class _JobListViewModel : PA7WebGridPage
    {
        /// <summary>
        /// Runs synchronously and returns an already completed task.
        /// </summary>
        public static Task<_JobListViewModel> CreateAsync(IJobService jobService, JobSearchCriteriaViewModel criteriaViewModel, PagingInfo pagingInfo)
        {
            var criteria = new PendingJobSearchCriteria
            {
                UserId = criteriaViewModel.UserId ?? 0,
                DateRange = criteriaViewModel.RangeType,
                FromUtcDate = criteriaViewModel.CustomFromDate,
                ToUtcDate = criteriaViewModel.CustomToDate
            };
            int totalCount;
            // The total count is the number of all matches and sets the pager, while jobs holds
            // only this page.
            var jobs = jobService.SearchPendingJobs(criteria, pagingInfo, out totalCount);
            // the job lists' grid: the page's jobs, newest first as found, one page with no selection boxes
            var sort = new GridSortDescriptor { SortField = "SubmittedDate", SortDirection = "DESC" };
            return System.Threading.Tasks.Task.FromResult(new _JobListViewModel
            {
                Info = pagingInfo,
                Items = jobs.Cast<object>(),
                TotalItemCount = totalCount,
                Columns = new[] { Column("SubmittedDate", "Submitted"), Column("UserNetworkName", "User"), Column("DocumentName", "Document"), Column("DeviceName", "Printer") },
                WebGrid = new PA7WebGrid(jobs, sort),
                Setting = new GridSetting
                {
                    SortField = sort.SortField,
                    SortDirection = sort.SortDirection,
                    PagerSetting = new GridPagerSetting { SelectPageNumber = pagingInfo.PageIndex + 1, SelectPageSize = pagingInfo.PageSize }
                },
                JobFavoriteReportTemplates = new JobFavoriteReportTemplate()
            });
        }

        private static PA7WebGridColumn Column(string name, string header)
        {
            // CanSort is false for every column the grid gets from this helper.
            return new PA7WebGridColumn { ColumnName = name, Header = header, CanSort = false };
        }
    }
}
