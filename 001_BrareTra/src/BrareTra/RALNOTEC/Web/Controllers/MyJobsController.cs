/*
 * Serves the signed-in user's own print jobs. Index turns optional date and time query values into
 * a custom date range in the job search criteria and hands it to the MyJobList view. Edit shows
 * one job only if it belongs to the current user. The services pass through the constructor to
 * BaseJobController, and Edit reads _jobService from there.
 */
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
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class MyJobsController : BaseJobController
    {
        public MyJobsController(IJobService jobService, ICustomFieldService customFieldService, IJobSearchService jobSearchService, IJobDataViewService jobDataViewService, IJobColumnService columnService, ISettingsRetrieveService settingsService)
            : base(jobService, customFieldService, jobSearchService, jobDataViewService, columnService, settingsService)
        {
        }

        // GET: /MyJobs
        [HttpGet]
        public ActionResult Index(string startDateTime, string startTime, string endDateTime, string endTime)
        {
            // the signed-in user's jobs (the list is JobList's), printed from and to the dates its search form
            // (the precompiled MyJobs/JobList) sends, each with its time (the end's, as the form's picker, 23:59:59)
            var criteria = new JobSearchCriteriaViewModel { UserId = User.IntId() };
            DateTime from, to;
            // Date and time are joined with a space before parsing. The IsNullOrEmpty check stops
            // a lone time, such as "08:00" with no date, from counting as a start, since TryParse
            // accepts a bare time and fills in today's date.
            bool hasFrom = DateTime.TryParse(startDateTime + " " + startTime, out from) && !string.IsNullOrEmpty(startDateTime);
            // With no end time, the end date parses at 23:59:59, so the whole end day is included.
            bool hasTo = DateTime.TryParse(endDateTime + " " + (string.IsNullOrEmpty(endTime) ? "23:59:59" : endTime), out to) && !string.IsNullOrEmpty(endDateTime);
            // A range is set only if at least one side parsed; otherwise RangeType keeps the
            // criteria object's default.
            if (hasFrom || hasTo)
            {
                criteria.RangeType = PADateRangeType.Custom;
                // An open side becomes DateTime.MinValue or MaxValue, so a start alone searches to
                // the latest date and an end alone from the earliest.
                criteria.CustomFromDate = hasFrom ? from : DateTime.MinValue;
                criteria.CustomToDate = hasTo ? to : DateTime.MaxValue;
            }
            return View("MyJobList", new IndexViewModel { ActiveSearchCriteria = criteria });
        }

        [HttpGet]
        public ActionResult Edit(int id)
        {
            // the signed-in user's own printed job (the precompiled MyJobs/Edit view)
            Job job = _jobService.GetJob(id);
            // A missing job and another user's job throw the same exception, so the response does
            // not show which case occurred.
            if (job == null || job.UserId != User.IntId())
                throw new ArgumentOutOfRangeException("id");
            // UserDisplayName comes from the signed-in identity, which matches the job's owner
            // because of the check above.
            return View(new EditViewModel
            {
                JobId = job.JobId, UserId = job.UserId, UserDisplayName = User.Identity.Name, PrinterId = job.DeviceId,
                DocumentName = job.DocumentName, DatePrinted = job.DatePrinted, Comments = job.Comments,
                DateModified = job.DateModified, UserModified = job.UserModified
            });
        }
    }
}
