using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.QueryManager.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers {
    public class MyPendingJobsController : BasePendingJobController {

        public MyPendingJobsController(IJobService jobService, ICustomFieldService customFieldService, IUserService userService)
            : base(jobService, customFieldService, userService) {
        }

        #region PUBLIC

        /// <summary>
        /// Accepts only Ajax posts carrying a valid anti-forgery token.
        /// </summary>
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BulkAddCustomFields(string serializedJobsToUpdate, List<ChangeCustomFieldViewModel> fields) {
            // The true argument is passed to the shared base implementation, which does the
            // update.
            return this.BulkAddCustomFields(serializedJobsToUpdate, fields, true).Result;
        }

        [AjaxOrChildActionOnly]
        public ActionResult JobList(JobSearchCriteriaViewModel criteriaViewModel, PagingInfo pagingInfo) {
            // Only the signed-in user's own pending jobs are listed.
            criteriaViewModel.UserId = _activeUserInfo.UserId;
            _JobListViewModel jobList = _JobListViewModel.CreateAsync(_jobService, criteriaViewModel,
                pagingInfo).Result;
            return View(jobList);
        }

        [HttpGet]
        public ActionResult Edit(int id) {
            EditViewModel viewModel = EditViewModel.CreateAsync(base._customFieldService,
                base._activeUserInfo, _jobService, id).Result;

            // A null view model is answered with 404 rather than an empty form.
            if (viewModel == null) {
                return new HttpNotFoundResult();
            }

            // The form id carries the job id, so each popup form gets a distinct id.
            ViewBag.FormId = "userEditForm-" + id;
            viewModel.IsPopup = true;
            return View(viewModel);
        }

        /// <summary>
        /// Approve: the pending job is printed (saved as a job and charged, as BulkAddCustomFields does
        /// with no custom field values); both pending job lists link here.
        /// </summary>
        [HttpGet]
        public ActionResult ApproveJob(int id) {
            var job = _jobService.GetPendingJob(id);
            if (!MayHandlePendingJob(job)) {
                return new HttpNotFoundResult();
            }
            var result = _jobService.BulkCreateJobFromPending(new List<int> { id }, new List<CustomFieldValue>());
            return result.Success ? BackToList() : Content(string.Join(" ", result.Errors.Select(e => e.Message)));
        }

        /// <summary>
        /// Reject: the pending job is left unprinted (deleted).
        /// </summary>
        [HttpGet]
        public ActionResult RejectJob(int id) {
            var job = _jobService.GetPendingJob(id);
            if (!MayHandlePendingJob(job)) {
                return new HttpNotFoundResult();
            }
            _jobService.DeletePendingJob(id);
            return BackToList();
        }

        #endregion

        /// <summary>
        /// Only the signed-in user's own pending jobs are listed, without an account column.
        /// </summary>
        protected override void FillIndexViewData(int page) {
            PendingJobPage(_activeUserInfo.UserId, j => new MyPendingJobQueryModel(j), page);
            ViewData["DisplayAccountColumn"] = false;
        }

        /// <summary>
        /// The list the approve or reject link was on.
        /// </summary>
        private ActionResult BackToList() {
            var from = Request.Headers["Referer"];
            return from != null ? (ActionResult)Redirect(from) : RedirectToAction("Index");
        }
    }

}
