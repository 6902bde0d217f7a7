using System;
using System.Data.Entity;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels.MyJobs;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// These pages need the same Analyze feature as the account pages.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class MyJobsController : BaseJobController
    {
        public MyJobsController(IJobService jobService, ICustomFieldService customFieldService, IJobSearchService jobSearchService, IJobDataViewService jobDataViewService, IJobColumnService columnService, ISettingsRetrieveService settingsService)
            : base(jobService, customFieldService, jobSearchService, jobDataViewService, columnService, settingsService)
        {
        }

        // GET: /MyJobs
        [HttpGet]
        public ActionResult Index()
        {
            // the signed-in user's jobs (the list is JobList's)
            return View("MyJobList", new IndexViewModel { ActiveSearchCriteria = new JobSearchCriteriaViewModel { UserId = User.IntId() } });
        }

        /// <summary>
        /// The job id comes from the request, and the action answers GET only.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            // the signed-in user's own printed job (the precompiled MyJobs/Edit view)
            Job job = _jobService.GetJob(id);
            if (job == null || job.UserId != User.IntId())
                throw new ArgumentOutOfRangeException("id");
            return View(new EditViewModel
            {
                JobId = job.JobId, UserId = job.UserId, UserDisplayName = User.Identity.Name, PrinterId = job.DeviceId,
                DocumentName = job.DocumentName, DatePrinted = job.DatePrinted, Comments = job.Comments,
                DateModified = job.DateModified, UserModified = job.UserModified
            });
        }
    }
}
