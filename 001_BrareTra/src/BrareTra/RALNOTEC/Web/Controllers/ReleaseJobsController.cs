using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Handles displaying the job list for all users and managing failed jobs
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Secure)]
    public class ReleaseJobsController : BaseController
    {
        #region Fields

        /// <summary>
        /// The job service
        /// </summary>
        private readonly IReleaseService jobService;

        /// <summary>
        /// The queue service
        /// </summary>
        private readonly IQueueService queueService;

        private readonly IUserService userService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReleaseJobsController"/> class.
        /// </summary>
        /// <param name="jobService">The <see cref="IReleaseService"/> dependency</param>
        /// <param name="queueService">The <see cref="IQueueService"/> dependency</param>
        public ReleaseJobsController(IReleaseService jobService, IQueueService queueService, IUserService userService)
        {
            // Both services arrive through the constructor from the container; neither is checked
            // for null, so a missing binding fails only when an action first uses it.
            this.jobService = jobService;
            this.queueService = queueService;
            this.userService = userService;
        }

        #endregion

        #region Controller Actions

        /// <summary>
        /// Gets the <see cref="ViewResult"/> for the Release Jobs page.
        /// </summary>
        /// <returns>The <see cref="ViewResult"/> for the Release Jobs page</returns>
        [HttpGet]
        public ActionResult Index()
        {
            // The page shell carries no data; the job lists load afterwards through the Ajax-only
            // partial actions.
            return View();
        }

        /// <summary>
        /// Gets the <see cref="ViewResult"/> for the shared failed jobs page.
        /// </summary>
        /// <returns>The <see cref="ViewResult"/> for the failed jobs page</returns>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        [HttpGet]
        public ActionResult FailedJobs()
        {
            // the releases that failed at the queue and those out of retries, with Retry and Delete
            var failed = new[] { FenvoVoJobStatus.QueueFailed, FenvoVoJobStatus.RetriesExceeded }
                .SelectMany(status => CreateJobListViewModel(new ReleaseJobSearchCriteria { JobStatus = status }, new PagingInfo()).JobList)
                .Select(job => new ReleaseJobView(job, Url.Action("FailedJobs"))).ToList();
            var model = CreateFailedJobListViewModel();
            model.Info = new PagingInfo { PageSize = 100 };
            model.Items = failed;
            model.TotalItemCount = failed.Count;
            model.IceGridName = BrareTra.RALNOTEC.Web.Infrastructure.PartialStatefulGrids.FailedJobList;
            return View(model);
        }

        /// <summary>
        /// The failed jobs page's Retry (FailedJobRelease) or Delete (jobIdForDelete) of one job, as
        /// RetryFailedJobs and DeleteFailedJobs do; back to the page.
        /// </summary>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        [HttpPost]
        public ActionResult FailedJobs(int? FailedJobRelease, int? jobIdForDelete)
        {
            if (FailedJobRelease.HasValue)
                RetryFailedJobs(new List<int> { FailedJobRelease.Value });
            if (jobIdForDelete.HasValue)
                DeleteFailedJobs(new List<int> { jobIdForDelete.Value });
            return RedirectToAction("FailedJobs");
        }

        /// <summary>
        /// Gets the <see cref="ViewResult"/> for the MyJobs page.
        /// </summary>
        /// <returns>The <see cref="ViewResult"/> that represents the MyJobs page</returns>
        [HttpGet]
        public ActionResult MyJobs()
        {
            return View();
        }

        /// <summary>
        /// Gets the <see cref="PartialViewResult"/> for the user's job list.
        /// </summary>
        /// <param name="pagingInfo">The paging info</param>
        /// <returns>The <see cref="PartialViewResult"/> for the user's job list at the desired page and page size</returns>
        [AjaxOrChildActionOnly]
        public ActionResult MyReleaseJobList(PagingInfo pagingInfo)
        {
            // Only the jobs for the current user's group are returned, so no CanManageSecureJobs
            // policy is required here, unlike the all-jobs list below.
            // No user groups are stored here: the list holds the jobs the signed-in user released.
            return View("_MyReleaseJobList", CreateJobListViewModel(new ReleaseJobSearchCriteria { ReleasedByUserId = SignedInUser(this.userService).UserId }, pagingInfo));
        }

        /// <summary>
        /// Gets the <see cref="PartialViewResult"/> for all release jobs
        /// </summary>
        /// <param name="criteria">The search criteria</param>
        /// <param name="pagingInfo">The paging info</param>
        /// <returns>The <see cref="PartialViewResult"/> for all release jobs at the desired page and page size</returns>
        [AjaxOrChildActionOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        public ActionResult ReleaseJobList(ReleaseJobSearchCriteria criteria, PagingInfo pagingInfo)
        {           
            // Both the current user and the criteria go to the service, so any filtering or
            // scoping by user is decided there.
            return View("_ReleaseJobList", CreateJobListViewModel(criteria, pagingInfo));
        }

        /// <summary>
        /// Gets the <see cref="PartialViewResult"/> for the failed job list.
        /// </summary>
        /// <param name="criteria">The search criteria</param>
        /// <param name="pagingInfo">The paging info</param>
        /// <returns>The <see cref="PartialViewResult"/> for the failed job list page and page size</returns>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        [AjaxOrChildActionOnly]
        public ActionResult FailedJobList(ReleaseJobSearchCriteria criteria, PagingInfo pagingInfo)
        {
            // The criteria and paging arguments are never passed on: the list shown holds every
            // queue as name/friendly-name choices, whatever search or page was asked for.
            return View("_FailedJobList", CreateFailedJobListViewModel());
        }

        /// <summary>
        /// Calls the <see cref="IReleaseService.RetryFailedJobs(User, IEnumerable{int})"/> and returns a <see cref="PartialViewResult"/> of the Job List.
        /// </summary>
        /// <param name="failedJobIds">The failed job ids</param>
        /// <returns><see cref="PartialViewResult"/> of the Job List</returns>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult RetryFailedJobs(List<int> failedJobIds)
        {
            foreach (int failedJobId in failedJobIds)
                this.jobService.UpdateReleaseJobStatus(failedJobId, FenvoVoJobStatus.Pending);
            // Calls the action method directly, so the policy and Ajax attributes on FailedJobList
            // are not evaluated again here; this action carries the same ones itself.
            return FailedJobList(new ReleaseJobSearchCriteria(), new PagingInfo());
        }

        /// <summary>
        /// Calls <see cref="IReleaseService.DeleteFailedJobs(User, IEnumerable{int})"/> to delete the failed jobs
        /// </summary>
        /// <param name="failedJobIds">The failed job ids</param>
        /// <returns><see cref="PartialViewResult"/> of the Job List</returns>
        [AjaxOrChildActionOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs)]
        [HttpPost]
        public ActionResult DeleteFailedJobs(List<int> failedJobIds)
        {
            foreach (int failedJobId in failedJobIds)
                this.jobService.DeleteReleaseJob(failedJobId);
            // Same as after a retry: the list is rebuilt with empty criteria and default paging,
            // so the user lands back on the first page.
            return FailedJobList(new ReleaseJobSearchCriteria(), new PagingInfo());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Creates the failed job list view model.
        /// </summary>
        /// <returns>The <see cref="ReleaseJobListViewModel"/></returns>
        private ReleaseJobListViewModel CreateFailedJobListViewModel()
        {
            // The queue id is the posted value (the criteria's ReleasedToQueueId) and the spool
            // name is only display text.
            return new ReleaseJobListViewModel { QueueList = this.queueService.GetQueues().Select(q => new SelectListItem { Value = q.QueueId.ToString(), Text = q.PrintSpoolName }).ToList() };
        }

        private ReleaseJobListViewModel CreateJobListViewModel(ReleaseJobSearchCriteria criteria, PagingInfo pagingInfo)
        {
            int totalCount;
            return new ReleaseJobListViewModel
            {
                ReleasedByUserId = criteria.ReleasedByUserId,
                ReleasedToQueueId = criteria.ReleasedToQueueId,
                JobStatus = criteria.JobStatus,
                JobList = this.jobService.GetReleaseJobItemsForSearch(criteria, pagingInfo, out totalCount)
            };
        }
        #endregion
    }
}
