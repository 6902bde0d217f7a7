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
            var jobs = jobService.SearchPendingJobs(criteria, pagingInfo, out totalCount);
            return System.Threading.Tasks.Task.FromResult(new _JobListViewModel { Info = pagingInfo, Items = jobs.Cast<object>(), TotalItemCount = totalCount });
        }
    }
}
