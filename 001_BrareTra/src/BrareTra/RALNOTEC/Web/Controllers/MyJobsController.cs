using System;
using System.Data.Entity;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities.Data;
using BrareTra.RALNOTEC.Utilities.Logging;
using BrareTra.RALNOTEC.Web.ViewModels.Jobs;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// These pages need the same Analyze feature as the account pages.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class MyJobsController : BaseJobController
    {
        // GET: /MyJobs
        [HttpGet]
        public ActionResult Index()
        {
            return default(ActionResult);
        }

        /// <summary>
        /// The job id comes from the request, and the action answers GET only.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            return default(ActionResult);
        }
    }
}
