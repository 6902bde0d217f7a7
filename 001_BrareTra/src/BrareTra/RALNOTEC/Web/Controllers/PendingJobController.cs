using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Permissions;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Handles Pending Job partial and child action results.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
    public class PendingJobController : BasePendingJobController
    {
        public PendingJobController(IJobService jobService, ICustomFieldService customFieldService, IUserService userService)
            : base(jobService, customFieldService, userService)
        {
        }

        /// <summary>
        /// The custom fields (and their values) pending jobs are given.
        /// </summary>
        private ICustomFieldService mRepository
        {
            get { return _customFieldService; }
        }

        /// <summary>
        /// Assembles pending job items from the view model and paging info.
        /// </summary>
        /// <param name="criteriaViewModel">The Job Search Criteria</param>
        /// <param name="pagingInfo">The paging object (total count, currrent page, items/page, etc..)</param>
        [AjaxOrChildActionOnly]
        public ActionResult JobList(JobSearchCriteriaViewModel criteriaViewModel, PagingInfo pagingInfo)
        {


            #region Populate ViewModel 
            // The catch below only rethrows, so any failure while building the view model reaches
            // the caller unchanged.
            try
            {
                // The counter label names this action so its statistics can be told apart from
                // other callers of BuildIndexViewModel.
                var counter = new ViewModelStatsCounter("PendingJobController.JobList");

                // The full request URL is passed along with the criteria and paging, so the built
                // model can refer back to the page that asked for it.
                var myViewModel = BuildIndexViewModel(criteriaViewModel, pagingInfo, Request.Url.ToString(), counter);

                return PartialView("_JobList", myViewModel);
            }
            catch (Exception)
            {
                throw;
            }
            #endregion

        }

        /// <summary>
        /// Gets the pending job delete modal on the index page.
        /// </summary>
        // GET: /PendingJob/Delete
        [HttpGet]
        public ActionResult DeleteModal()
        {
            var pendingJobDeleteViewModel = new PendingJobDeleteViewModel();
            return PartialView("_Delete", pendingJobDeleteViewModel);
        }

        /// <summary>
        /// Gets the pending job Delete All modal on the index page.
        /// </summary>
        // GET: /PendingJob/DeleteAll
        [HttpGet]
        public ActionResult DeleteAllModal()
        {
            var pendingJobDeleteViewModel = new PendingJobDeleteViewModel();
            return PartialView("_DeleteAll", pendingJobDeleteViewModel);
        }

        /// <summary>
        /// Gets the pending job update all modal on the index page.
        /// </summary>
        // GET: /PendingJob/UpdateAll
        [HttpGet]
        public ActionResult UpdateAllModal()
        {
            var addCustomFieldViewModel = new AddCustomFieldViewModel(mRepository);
            return PartialView("_UpdateAll", addCustomFieldViewModel);
        }


        /// <summary>
        /// Makes a delete call on an array of job IDs.
        /// </summary>
        /// <param name="jobIds">an Array of Integer job IDs</param>
        // POST: /PendingJob/BulkJobDelete
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult BulkJobDelete(int[] jobIds)
        {
            // The IDs go straight to the repository; nothing here checks for a null or empty array
            // or for duplicate IDs.
            _jobService.DeletePendingJobs(jobIds);
            return new EmptyResult();
        }

        /// <summary>
        /// Deletes all pending jobs.
        /// </summary>
        // POST: /PendingJob/DeleteAll
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult DeleteAll()
        {
            try
            {
                // No IDs are passed and no search filter is kept between requests: every pending
                // job is deleted.
                _jobService.DeleteAllPendingJobs();
                return new EmptyResult();

            }
            catch
            {
                // Any failure becomes an HTML alert with a normal response, so the client must
                // inspect the body rather than the status to detect an error.
                return Content(@"<div class=""alert alert-danger""><b>Error while deleting .</b></div>");
            }

        }

        /// <summary>
        /// Updates the selected custom fields on all pending jobs matching the current search filter.
        /// </summary>
        // POST: /PendingJob/UpdateAll
        [HttpPost]
        [ValidateAntiForgeryToken]
        [BrareTra.Web.Infrastructure.AjaxOnly]
        public ActionResult UpdateAll(List<ChangeCustomFieldViewModel> fields)
        {
            try
            {
                var mgr = new ParameterUpdateManager();
                // fields is passed by reference, so the manager may replace the list, and the
                // broadcast below must use the list as it stands after the update.
                var result = mgr.BatchUpdateJobsBySearchFilter(ref fields);

                // Broadcasting runs only after the batch update returns; if the update throws, no
                // notification is sent.
                mgr.BroadcastJobUpdateResults(result, fields, base.BrareTraUser);

                return new EmptyResult();

            }
            catch
            {

                return Content(@"<div class=""alert alert-danger""><b>Error while updating.</b></div>");
            }
        }

        /// <summary>
        /// Updates the selected custom fields on an explicit list of job IDs, so that jobs filtered out
        /// by the user are not touched and the search filter is not used.
        /// </summary>
        /// <param name="serializedJobsToUpdate">JSON array of the target job IDs</param>
        /// <param name="fields">The custom fields to update</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [BrareTra.Web.Infrastructure.AjaxOnly]
        public ActionResult BulkAddCustomFields(string serializedJobsToUpdate, List<ChangeCustomFieldViewModel> fields)
        {
            try
            {


                // Bad JSON does not throw here; the helper swallows the exception, so malformed
                // input reaches the empty check below the same way as an empty array.
                var idCollectionFilter = this.ExecuteWebMethodIgnoringAnyExceptions<List<int>>(
                    Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>, serializedJobsToUpdate);

                // Rejecting both null and empty stops the update from running with no target,
                // since this action is meant to touch only the listed jobs.
                if (idCollectionFilter.IsNullOrEmpty())
                {
                    var nullTargetIdCollectionError = @"<div class=""alert alert-danger""><b>Update Failed.  No target IDs found.</b></div>";
                    return Content(nullTargetIdCollectionError);
                }

                var mgr = new ParameterUpdateManager(mRepository);

                // fields is passed by reference; the broadcast below uses whatever list the
                // manager leaves in it.
                var results = mgr.BatchUpdateJobsByCriteriaIDList(idCollectionFilter, ref fields);

                mgr.BroadcastJobUpdateResults(results, fields, base.BrareTraUser);


                return Content(@"<div class=""alert alert-success""><b>Update Successful</b></div>");
            }
            catch (Exception x)
            {
                // Unlike UpdateAll, the exception message is appended to the alert, so it is shown
                // to the user.
                return Content(@"<div class=""alert alert-danger""><b>Error while updating.</b>" + x.Message + "</div>");
            }
          
        }
    }
}
