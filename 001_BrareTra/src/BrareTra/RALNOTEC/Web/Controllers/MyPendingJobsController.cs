using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using System.Collections.Generic;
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

        #endregion

    }

}
