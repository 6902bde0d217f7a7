using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Web.ViewModels.SecureJobs;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Rules;
using BrareTra.Web.Infrastructure;
using JobSearchCriteriaViewModel = BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.JobSearchCriteriaViewModel;

namespace BrareTra.RALNOTEC.Web.Controllers
{
	[AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Secure)]
    public class SecureJobsController : InlineUpdateController
    {
        private readonly ISettingsRetrieveService _settingsService;
        private readonly ICustomFieldService _fieldService;
        private readonly ISecureService _secureService;
        private readonly IQueueService _qService;
        private readonly IRuleService _ruleService;
        private readonly IWebApiServiceFactory _wafactory;
        private readonly IReleaseService _releaseService;
        private readonly IUserService _userService;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        public SecureJobsController(IUserService userService, ISecureService secureService, IQueueService queueService, ISettingsRetrieveService settingsService, IRuleService ruleService, ICustomFieldService fieldService, IWebApiServiceFactory webApiFactory, IReleaseService releaseService)
        {
            _releaseService = releaseService;
            _userService = userService;
            _settingsService = settingsService;
            _fieldService = fieldService;
            _secureService = secureService;
            _qService = queueService;
            _ruleService = ruleService;
            _wafactory = webApiFactory;
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs, RequireFeature = PALicenseFeatures.Secure)]
        public async Task<ActionResult> Index()
        {
            return View(await BuildIndexModel());
        }

        [HttpGet]
        public ActionResult Edit(int id, NavigationHeaders topMenu = NavigationHeaders.Administration)
        {
            var job = ValidateSecureRelease(id);
            if (job == null)
                return HttpNotFound();

            var model = BuildModel(job);
            model.TopMenu = topMenu;

            return View(model);
        }

#if SECURE_JOB_CUSTOM_FIELDS
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            var job = ValidateSecureRelease(id);
            var result = ValidateJob(job);
            if (!result.IsValid)
            {
                return Json(new
                {
                    status = "Error",
                    reload = false,
                    errormessage = result.ErrorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            CustomField.CustomFieldIds fieldId;
            if (!Enum.TryParse(name, true, out fieldId))
            {
                return Json(new
                {
                    status = "Error",
                    reload = false,
                    errormessage = "Unknown Field",
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var updatedJob = _secureService.UpdateJobCustomFields(job.JobId, new[] { new CustomFieldValue(fieldId, value) });

            return Json(new
            {
                status = updatedJob != null ? "Success" : "Error",
                reload = false,
                errormessage = updatedJob != null ? string.Empty : "Internal Error Occurred",
                redirect = false,
                url = string.Empty
            }, JsonRequestBehavior.AllowGet);
        }

#endif

		private BrareTra.RALNOTEC.Models.SecureJob ValidateSecureRelease(int id)
        {
            return _secureService.GetSecureJobById(id);
        }

        /// <summary>
        /// The signed-in administrator as the secure and release services take it.
        /// </summary>
        private BrareTra.RALNOTEC.Authentication.AuthenticatedUser SignedInUser()
        {
            var user = _userService.GetByNetworkName(CurrentUser.UserName);
            return new BrareTra.RALNOTEC.Authentication.AuthenticatedUser { UserId = user == null ? -1 : user.UserId, NetworkName = CurrentUser.UserName };
        }

#if SECURE_JOBS_QUEUE_HEALTH
        public async Task<string> GetQueueHealth(int id)
        {
            var queueHealthRW = _wafactory.GetReleaseWebService(id, handleExceptions: true);
            var healthOfQueue = await queueHealthRW.QueueHealth();
            if (healthOfQueue != null && healthOfQueue.Content != null)
            {
                return $"Queue Health check: {healthOfQueue.Content.Health.ToString()}.";
            }

            return "Queue Health check failed to communicate with client server.";
        }
#endif

        #region Private Methods

        private EditViewModel BuildModel(SecureJob job, bool onlyAvailable = true)
        {
            var queue = _qService.GetQueueOrRoute(job.SubmittedToQueueId);
            var model = new EditViewModel()
            {
                SecureJobId = job.SecureJobId,
                DocumentName = job.DocumentName,
                ReleaseCount = job.ReleaseCount,
                MaxReleaseCount = job.MaxReleaseCount,
                ReleaseCode = job.ReleaseCode,
                SubmittedTo = queue == null ? null : queue.PrintSpoolName,
                SubmittedFrom = job.SubmittedFrom,
                DateSubmitted = job.DateSubmitted,
                DateExpires = job.DateExpires
            };

            return model;
        }

#if SECURE_JOB_CUSTOM_FIELDS
        private ValidateResult ValidateJob(SecureJob job)
        {
            var result = new ValidateResult(job != null);
            if (!result.IsValid)
            {
                result.ErrorMessage = "No Job to Release";
            }

            return result;
        }
#endif

        private async Task<IndexViewModel> BuildIndexModel()
        {
            IndexViewModel model = null;

            var onlyAvailable = false;
            var allQueues = _qService.GetQueues(onlyAvailable);

            model = new IndexViewModel
            {
                QueueList = allQueues == null ? new List<SelectListItem>() : allQueues
                .OrderBy(q => q.PrintSpoolName)
                .Select(q => new SelectListItem { Text = q.PrintSpoolName, Value = q.QueueId.ToString() }).ToList(),
                UserList = _userService.GetAll(false).OrderBy(u => u.NetworkName).Select(u => new SelectListItem { Text = u.NetworkName, Value = u.UserId.ToString() }).ToList(),
                RangeType = PADateRangeType.Today,
                CustomFromDate = DateTime.Now,
                CustomToDate = DateTime.Now,
                ReleasableOnly = false
            };

#if SECURE_JOBS_QUEUE_HEALTH
            var firstQueue = allQueues?.FirstOrDefault();
            if (firstQueue != null)
            {
                var queueHealthRW = _wafactory.GetReleaseWebService(firstQueue.QueueId, handleExceptions: true);
                var healthOfQueue = await queueHealthRW.QueueHealth();
                if (healthOfQueue != null && healthOfQueue.Content != null)
                {
                    model.QueueHealth = healthOfQueue.Content.Health;
                }
            }
#endif

            return model;
        } 

        #endregion Private Methods

        #region AJAX Calls

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs, RequireFeature = PALicenseFeatures.Secure)]
        [AjaxOrChildActionOnly]
        public ActionResult SecureJobList(JobSearchCriteriaViewModel criteria, PagingInfo pagingInfo)
        {
            // Every user's held jobs: a user or queue id of 0 takes all; the custom range runs
            // from the first day's start to the last day's end.
            var qResult = _qService.GetQueues(false);
            DateTime fromDate = criteria.CustomFromDate.Date.Add(TimeSpan.Parse("00:00:00"));
            DateTime toDate = criteria.CustomToDate.Date.Add(TimeSpan.Parse("23:59:59"));
            if (criteria.RangeType != PADateRangeType.Custom)
                criteria.RangeType.Range(TimeZoneInfo.Local, out fromDate, out toDate, false);
            var search = new SecureJobSearchCriteria { SubmittedByUserId = criteria.SubmittedByUserId, SubmittedToQueueId = criteria.SubmittedToQueueId, ReleasableOnly = criteria.ReleasableOnly, UseDateRange = criteria.RangeType != PADateRangeType.All, FromUtcDate = fromDate, ToUtcDate = toDate };

            int totalCount;
            var model = _secureService.SearchForSecureJobs(search, pagingInfo, criteria.SubmittedToQueueId, out totalCount);

            model.ForEach(row =>
            {
                var queue = qResult.FirstOrDefault(q => q.QueueId == row.SubmittedToQueueId);

                if (queue != null)
                {
                    row.SubmittedToQueue = queue.PrintSpoolName;
                }
                else
                    row.SubmittedToQueue = "UNKNOWN!";
            });

            if (Request.IsAjaxRequest())
            {
                return PartialView("_SecureJobGridView", model);
            }

            return View();
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public async Task<ActionResult> DeleteAsync(List<BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.JobDeleteRequestViewModel> jobs)
        {
            bool refreshTable = true;
            string status = string.Empty;
            string errorMessage = String.Empty;

            if (jobs == null || jobs.Count == 0)
            {
                status = "Error";
                errorMessage = "No Job to Delete";
                return Json(new
                {
                    status = status,
                    reload = refreshTable,
                    errormessage = errorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var allValid = jobs.Select(j => j.JobId).Distinct().All(jobId => ValidateSecureRelease(jobId) != null);
            if (!allValid)
            {
                status = "Error";
                errorMessage = "No Job to Delete";
                return Json(new
                {
                    status = status,
                    reload = refreshTable,
                    errormessage = errorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var user = SignedInUser();

            //Group by the Queue so that we can delete large number of jobs without multiple calls
            foreach (var jobGroup in jobs.GroupBy(q => q.QueueId))
            {

                var deleteJobIds = jobGroup.Select(j => j.JobId).ToList();

                // the first delete that fails, if any
                var apiResult = deleteJobIds.Select(jobId => _secureService.DeleteSecureJob(_secureService.GetSecureJobById(jobId), user, false)).FirstOrDefault(r => !r.Success);

                status = "Error";
                errorMessage = "Internal Error Occurred";
                if (apiResult == null)
                {
                    status = "Success";
                }
                else
                {
                    errorMessage = apiResult.ToString();
                }
            }
            return Json(new
            {
                status = status,
                reload = refreshTable,
                errormessage = errorMessage,
                redirect = false,
                url = string.Empty
            }, JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        [HttpPost]
        public async Task<ActionResult> ReleaseAsync(int queueId, List<int> selectedJobIds)
        {
            bool refreshTable = true;
            string status = string.Empty;
            string errorMessage = String.Empty;

            if (selectedJobIds == null || selectedJobIds.Count == 0)
            {
                status = "Error";
                errorMessage = "No Job to Release";
                return Json(new
                {
                    status = status,
                    reload = refreshTable,
                    errormessage = errorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var allValid = selectedJobIds.Distinct().All(jobId => ValidateSecureRelease(jobId) != null);
            if (!allValid)
            {
                status = "Error";
                errorMessage = "No Job to Release";
                return Json(new
                {
                    status = status,
                    reload = refreshTable,
                    errormessage = errorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            // each released job becomes a pending release job that the release service of the
            // queue's server prints
            var queue = _qService.GetQueueOrRoute(queueId);
            var apiResult = queue == null ? null : _releaseService.ReleaseMultipleJobs(selectedJobIds, BrareTra.RALNOTEC.Common.SafeMapper.Map<BrareTra.RALNOTEC.DataLayer.Queue, BrareTra.RALNOTEC.Models.Queue>(queue), SignedInUser());

            status = "Error";
            errorMessage = "Internal Error Occurred";
            if (apiResult != null)
            {
                if (apiResult.Result == FenvoVoJobResult.Success)
                {
                    status = "Success";
                }
                else
                {
                    errorMessage = "No Job to Release";
                }
            }

			return Json(new
            {
                status = status,
                reload = refreshTable,
                errormessage = errorMessage,
                redirect = false,
                url = string.Empty
            }, JsonRequestBehavior.AllowGet);
        }

#if SECURE_JOB_CUSTOM_FIELDS
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public ActionResult CommitCustomFields(int ownerId, List<ChangeCustomFieldViewModel> fields)
        {
            var job = ValidateSecureRelease(ownerId);
            var result = ValidateJob(job);
            if (!result.IsValid)
            {
                return Json(new
                {
                    status = "Error",
                    reload = false,
                    errormessage = result.ErrorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var job2 = _secureService.UpdateJobCustomFields(job?.JobId, fields.Select(f => new CustomFieldValue(f.CustomFieldId, f.Value)));

            return Json(new
            {
                status = job2 != null ? "Success" : "Error",
                reload = job2 != null,
                errormessage = job2 != null ? string.Empty : "Internal Error Occurred",
                redirect = false,
                url = string.Empty
            }, JsonRequestBehavior.AllowGet);
        }

        [AjaxOnly]
        [HttpPost]
        public ActionResult RevertCustomFields(int ownerId)
        {
            var job = ValidateSecureRelease(ownerId);
            var result = ValidateJob(job);
            if (!result.IsValid)
            {
                return Json(new
                {
                    status = "Error",
                    reload = false,
                    errormessage = result.ErrorMessage,
                    redirect = false,
                    url = string.Empty
                }, JsonRequestBehavior.AllowGet);
            }

            var defaultValues = _fieldService.GetCustomFields().Select(f => new CustomFieldValue(f.CustomFieldId, f.DefaultValue));
            var updatedJob = _secureService.UpdateJobCustomFields(job.JobId, defaultValues);

            return Json(new
            {
                status = updatedJob != null ? "Success" : "Error",
                reload = updatedJob != null,
                errormessage = updatedJob != null ? string.Empty : "Internal Error Occurred",
                redirect = false,
                url = string.Empty
            }, JsonRequestBehavior.AllowGet);
        }
#endif
        #endregion
    }
}
