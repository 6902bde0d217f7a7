using System.Diagnostics;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using NLog;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the pending (held) job screens: the page and the list of pending jobs a search
    /// finds, through the job service.
    /// </summary>
    public abstract class BasePendingJobController : BaseController
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        protected readonly IJobService _jobService;

        protected BasePendingJobController(IJobService jobService)
        {
            _jobService = jobService;
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// One page of the pending jobs the criteria find (user and date range); the url and the
        /// counter name the request in the log.
        /// </summary>
        protected PA7WebGridPage BuildIndexViewModel(JobSearchCriteriaViewModel criteriaViewModel, PagingInfo pagingInfo, string url, ViewModelStatsCounter counter)
        {
            var watch = Stopwatch.StartNew();
            var criteria = new PendingJobSearchCriteria
            {
                UserId = criteriaViewModel.UserId ?? 0,
                DateRange = criteriaViewModel.RangeType,
                FromUtcDate = criteriaViewModel.CustomFromDate,
                ToUtcDate = criteriaViewModel.CustomToDate
            };
            int totalCount;
            var jobs = _jobService.SearchPendingJobs(criteria, pagingInfo, out totalCount);
            Logger.Debug("{0}: {1} of {2} pending jobs in {3} ms ({4})", counter.Name, jobs.Count, totalCount, watch.ElapsedMilliseconds, url);
            return new PA7WebGridPage { Info = pagingInfo, Items = jobs.Cast<object>(), TotalItemCount = totalCount };
        }
    }

    /// <summary>
    /// Names the action whose view model build is logged (BuildIndexViewModel).
    /// </summary>
    public class ViewModelStatsCounter
    {
        public ViewModelStatsCounter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
