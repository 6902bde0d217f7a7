/*
 * Shows the signed-in user their own job events: Index renders a JobsViewModel built from the HTTP
 * context, and JobEventList pages through those events with the job service given to the
 * constructor.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels.JobEvent;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers {
    /// <summary>
    /// The Suite license feature is named here for both actions.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Suite)]
    public class MyJobEventsController : BaseController {

        #region FIELDS

        /// <summary>
        /// JobEventList hands this service to its view model, which loads the events.
        /// </summary>
        private IJobService _jobService;

        #endregion

        #region CONSTRUCTOR

        public MyJobEventsController(IJobService jobService) {
            _jobService = jobService;
        }

        #endregion

        #region PUBLIC

        public ActionResult Index() {
            JobsViewModel viewModel = new JobsViewModel(HttpContext);

            return View(viewModel);
        }

        [AjaxOrChildActionOnly]
        public ActionResult JobEventList(PagingInfo pagingInfo) {
            // The criteria name only the signed-in user, so only the paging values sent by the
            // caller change which of their events appear.
            JobEventListViewModel viewModel = new JobEventListViewModel(_jobService, new JobEventSearchCriteria { UserId = User.IntId() }, pagingInfo);
            return View(viewModel);
        }

        #endregion

    }

}
