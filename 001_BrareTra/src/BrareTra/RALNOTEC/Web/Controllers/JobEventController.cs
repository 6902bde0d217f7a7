/*
 * Serves job event pages: Index returns the page shell, and JobEventList renders a list view built
 * from search criteria and paging info through the injected job service.
 */
using System;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.JobEvent;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze, RequirePolicy = PAPolicies.CanManageJobAccounting)]
    public class JobEventController : BaseController
    {
        private readonly IJobService _jobService;

        public JobEventController(IJobService jobService)
        {
            _jobService = jobService;
        }

        public ActionResult Index()
        {
            return View();
        }

        [AjaxOrChildActionOnly]
        public ActionResult JobEventList(JobEventSearchCriteria searchCriteria, PagingInfo pagingInfo)
        {
            // The view model gets the service itself along with the criteria and paging, not
            // results already fetched.
            var model = new JobEventListViewModel(_jobService, searchCriteria, pagingInfo);
            return View(model);
        }
    }
}
