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
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Rules;
using BrareTra.Web.Infrastructure;
#if SECURE_JOBS_OTHER_VERSION // another version: the print servers' release web service, ISecureService.GetSecureJobs and its job model, in no part (README)
using BrareTra.RALNOTEC.Web.Models;
using BrareTra.Rules;
using BrareTra.Rules.Extensions;
using BrareTra.RALNOTEC.Web.Extensions;
using BrareTra.List;
#else
using JobSearchCriteriaViewModel = BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.JobSearchCriteriaViewModel;
using CustomField = BrareTra.RALNOTEC.Models.CustomField;
#endif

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

#if SECURE_JOBS_OTHER_VERSION
        public SecureJobsController(IUserService userService, ISecureService secureService, IQueueService queueService, ISettingsRetrieveService settingsService, IRuleService ruleService, ICustomFieldService fieldService, IWebApiServiceFactory webApiFactory)
#else
        public SecureJobsController(IUserService userService, ISecureService secureService, IQueueService queueService, ISettingsRetrieveService settingsService, IRuleService ruleService, ICustomFieldService fieldService, IWebApiServiceFactory webApiFactory, IReleaseService releaseService)
#endif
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

        /// <summary>
        /// Every user's held jobs by the criteria (RangeType, custom dates, SubmittedToQueueId,
        /// SubmittedByUserId, ReleasableOnly), the queue server siteNo and the user userName.
        /// </summary>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs, RequireFeature = PALicenseFeatures.Secure)]
        [HttpGet]
        public async Task<ActionResult> Index(JobSearchCriteriaViewModel criteria, string siteNo, string userName)
        {
            var model = await BuildIndexModel();
            if (criteria != null && Request.QueryString.Count > 0)
            {
                model.RangeType = criteria.RangeType;
                model.CustomFromDate = criteria.CustomFromDate;
                model.CustomToDate = criteria.CustomToDate;
                model.SubmittedToQueueId = criteria.SubmittedToQueueId;
                model.SubmittedByUserId = criteria.SubmittedByUserId;
                model.ReleasableOnly = criteria.ReleasableOnly;
            }
            model.SeqJobs = IndexViewModel.FindSeqJobs(_secureService, _qService, model, siteNo, userName);
            return View(model);
        }

        /// <summary>
        /// The page's form: the ticked jobs (selectedJobIds) released to the queue chosen (queueId),
        /// as ReleaseAsync does; back to the list, or the reason none was released.
        /// </summary>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs, RequireFeature = PALicenseFeatures.Secure)]
        [HttpPost]
        [ActionName("Index")]
        public async Task<ActionResult> IndexRelease(int queueId, List<int> selectedJobIds)
        {
            var released = (JsonResult)await ReleaseAsync(queueId, selectedJobIds);
            var result = new System.Web.Routing.RouteValueDictionary(released.Data);
            return (string)result["status"] == "Success" ? (ActionResult)RedirectToAction("Index") : Content((string)result["errormessage"]);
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


		private BrareTra.RALNOTEC.Models.SecureJob ValidateSecureRelease(int id)
        {
            var e = _secureService.ValidateReleaseRequest(id);
            return e.Content;
        }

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

        #region Private Methods

        private EditViewModel BuildModel(SecureJob job, bool onlyAvailable = true)
        {
#if SECURE_JOBS_OTHER_VERSION
            var allQueues = _qService.GetQueues(onlyAvailable);
            var model = new EditViewModel()
            {
                SecureJob = new SecureJobViewModel()
                {
                    JobId = job.JobId,
                    UserName = job.UserName,
                    DomainName = job.DomainName,
                    FullDomain = job.FullDomain,
                    HostName = job.HostName,
                    ClientIP = job.ClientIP,
                    LocalUserName = job.LocalUserName,
                    Printer = job.Printer,
                    PrintQueue = job.PrintQueue,
                    JobName = job.JobName,
                    JobTime = job.JobTime,
                    JobSize = job.JobSize,
                    DocumentType = job.DocumentType,
                    Client = job.Client,
                    Field01 = job.Field01,
                    Field02 = job.Field02,
                    Field03 = job.Field03,
                    Field04 = job.Field04,
                    Field05 = job.Field05,
                    Field06 = job.Field06,
                    Field07 = job.Field07,
                    Field08 = job.Field08,
                    Field09 = job.Field09,
                    Field10 = job.Field10
                },
                Queues = allQueues == null ? new List<SelectListItem>() : allQueues.OrderBy(q => q.Name).Select(q => new SelectListItem() { Text = q.Name, Value = q.QueueId.ToString() })
#else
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
                DateExpires = job.DateExpires,
                // the custom fields the Edit view lists for the held job
                CustomFieldsEdit = new ChangeCustomFieldsViewModel
                {
                    OwnerId = job.SecureJobId,
                    CustomFields = _fieldService.GetAllFields().Select(f => new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { FieldId = f.FieldId, FieldType = f.FieldType, Caption = f.Caption }).ToList()
                }
#endif
            };

            return model;
        }

        private ValidateResult ValidateJob(SecureJob job)
        {
            var result = new ValidateResult(job != null);
            if (!result.IsValid)
            {
                result.ErrorMessage = "No Job to Release";
            }

            return result;
        }

        private async Task<IndexViewModel> BuildIndexModel()
        {
            IndexViewModel model = null;

            var onlyAvailable = false;
            var allQueues = _qService.GetQueues(onlyAvailable);

            model = new IndexViewModel
            {
#if SECURE_JOBS_OTHER_VERSION
                Queues = allQueues == null ? new List<SelectListItem>() : allQueues
                .OrderBy(q => q.Name)
                .Select(q => new SelectListItem { Text = $"{q.Name} ({q.Location})", Value = q.QueueId.ToString() }),
                CriteriaViewModel = new JobSearchCriteriaViewModel
                {
                    DateRangeType = PADateRangeType.Today,
                    FromDate = DateTime.Now,
                    ToDate = DateTime.Now,
                    Host = string.Empty,
                    Printer = string.Empty,
                    User = string.Empty,
                    JobName = string.Empty
                }
#else
                QueueList = allQueues == null ? new List<SelectListItem>() : allQueues
                .OrderBy(q => q.PrintSpoolName)
                .Select(q => new SelectListItem { Text = q.PrintSpoolName, Value = q.QueueId.ToString() }).ToList(),
                UserList = _userService.GetAll(false).OrderBy(u => u.NetworkName).Select(u => new SelectListItem { Text = u.NetworkName, Value = u.UserId.ToString() }).ToList(),
                RangeType = PADateRangeType.Today,
                CustomFromDate = DateTime.Now,
                CustomToDate = DateTime.Now,
                ReleasableOnly = false,
                SITES = _qService.GetQueueServers().Select(s => new SeqJobSite { SiteNo = s.ApiServerId, SiteName = s.Description ?? s.Host }).ToList(),
                QUEUES = (allQueues ?? new List<BrareTra.RALNOTEC.DataLayer.Queue>()).OrderBy(q => q.PrintSpoolName).Select(q => new SeqJobQueue { QueueId = q.QueueId, QueueName = q.PrintSpoolName }).ToList()
#endif
            };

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

            return model;
        } 

        #endregion Private Methods

        #region AJAX Calls

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageSecureJobs, RequireFeature = PALicenseFeatures.Secure)]
        [AjaxOrChildActionOnly]
        public ActionResult SecureJobList(JobSearchCriteriaViewModel criteria, PagingInfo pagingInfo)
        {
#if SECURE_JOBS_OTHER_VERSION
            
            var selectedQueueIds = new List<int>();
            var selectedAllQueues = false;
            var selectedNoQueues = false;

            if (criteria.SelectedQueueIds != null)
            {
                if (criteria.SelectedQueueIds.Any(id => id == ((int)QueueSelectOptions.All).ToString()))
                    selectedAllQueues = true;
                else
                {
                    foreach (var sId in criteria.SelectedQueueIds)
                    {
                        int queueId = 0;
                        if (int.TryParse(sId, out queueId))
                            selectedQueueIds.Add(queueId);
                    }
                }
            }
            else
                selectedNoQueues = true;

            var qResult = selectedAllQueues ? _qService.GetQueues(false) : _qService.GetQueues(false).Where(q => selectedQueueIds.Contains(q.QueueId));
            if (!selectedNoQueues)
            {
                if (qResult != null)
                {
                    var queueIds = qResult.Select(q => q.QueueId).ToList();
                    var dateRange = DateTimeRange.FromTypeOrDefaults(criteria.DateRangeType, criteria.FromDate, criteria.ToDate).WithTimeSpan(TimeSpan.Parse("00:00:00"), TimeSpan.Parse("23:59:59"));

                    var users = !criteria.User.Contains(",") ? new List<string>() { criteria.User } : criteria.User.Split(',').ToList();
                    users = users.Select(u5 => u5.Trim()).ToList();
                    var hosts = !criteria.Host.Contains(",") ? new List<string>() { criteria.Host } : criteria.Host.Split(',').ToList();
                    hosts = hosts.Select(u5 => u5.Trim()).ToList();
                    var printers = !criteria.Printer.Contains(",") ? new List<string>() { criteria.Printer } : criteria.Printer.Split(',').ToList();
                    printers = printers.Select(u5 => u5.Trim()).ToList();

                    var secureJobs = _secureService.GetSecureJobs(dateRange, queueIds, users, hosts, printers, criteria.JobName, pagingInfo).ToList();

                    var model = secureJobs.Select(j =>
                        {
                            string thumbnail = "https://images.example/portal/default-thumbnail";

                            if (j.FileThumbnail != null && j.FileThumbnail.Length > 0)
                            {
                                thumbnail = $@"data:image/png;base64,{Convert.ToBase64String(j.FileThumbnail)}";
                            }

                            return new SecureJobViewModel
                            {
                                JobId = j.JobId,
                                JobTime = string.Format("{0:g}", j.JobTime),
                                JobSize = j.JobSize,
                                JobName = j.JobName,
                                Client = j.Client,
                                ClientIP = j.ClientIP,
                                DocumentType = j.DocumentType,
                                Host = j.HostName,
                                User = j.FullUserName,
                                Printer = j.Printer,
                                QueueId = j.QueueId,
                                Field01 = j.Field01,
                                Field02 = j.Field02,
                                Field03 = j.Field03,
                                Field04 = j.Field04,
                                Field05 = j.Field05,
                                Field06 = j.Field06,
                                Field07 = j.Field07,
                                Field08 = j.Field08,
                                Field09 = j.Field09,
                                Field10 = j.Field10,
                                Thumbnail = thumbnail,
                                Pages = j.Details.Pages,
                                BillingCode = j.Details.BillingCode,
                                ColorPagesA = j.Details.ColorPagesA,
                                ColorPagesLetter = j.Details.ColorPagesLetter,
                                ColorPagesLegal = j.Details.ColorPagesLegal,
                                DuplexSheetsCount = j.Details.DuplexSheetsCount,
                                LongAToLong4Planar = j.Details.LongAToLong4Planar,
                                Sheets = j.Details.Sheets,
                                ShortAToShort4Planar = j.Details.ShortAToShort4Planar,
                                IsDuplex = j.Details.IsDuplex
                            };
                        })
                        .ToList();

                    model.ForEach(row =>
                    {
                        var queue = qResult.FirstOrDefault(q => q.QueueId == row.QueueId);

                        if (queue != null)
                        {
                            row.QueueName = queue.Name;
                        }
                        else
                            row.QueueName = "UNKNOWN!";
                    });

                    if (Request.IsAjaxRequest())
                    {
                        return PartialView("_SecureJobGridView", model);
                    }

                    return View();
                }
#else
            var model = IndexViewModel.Search(_secureService, _qService, criteria, pagingInfo);

            if (Request.IsAjaxRequest())
            {
                return PartialView("_SecureJobGridView", model);
#endif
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

            var allValid = jobs.Select(j => j.JobId).Distinct().All(jobId => _secureService.ValidateReleaseRequest(jobId, true).IsValid);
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

            var user = SignedInUser(_userService);
            // the first group's failure, kept through the groups after it
            string failure = null;

            //Group by the Queue so that we can delete large number of jobs without multiple calls
            foreach (var jobGroup in jobs.GroupBy(q => q.QueueId))
            {

#if SECURE_JOBS_OTHER_VERSION
                var deleteWebService = _wafactory.GetReleaseWebService(jobGroup.Key, handleExceptions: true);
                var deleteJobIds = jobGroup.Select(j => j.JobId).ToList();

                var apiResult = await deleteWebService.DeleteJobs(deleteJobIds);

                status = "Error";
                errorMessage = "Internal Error Occurred";
                if (apiResult != null)
                {
                    if (apiResult.Status == APIStatus.OK)
                    {
                        status = "Success";
                    }
                    if (apiResult.Status == APIStatus.Other)
                    {
                        errorMessage = apiResult.ErrorMessage;
                    }
                    else if (apiResult.Status == APIStatus.ClientError)
                    {
                        errorMessage = "Client Error, " + apiResult.ErrorMessage;
                    }
#else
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
#endif
                }
                if (status == "Error" && failure == null) failure = errorMessage;
            }
            if (failure != null) { status = "Error"; errorMessage = failure; }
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

#if SECURE_JOBS_OTHER_VERSION
            var rts = _settingsService.GetSystemSettings();
            var rvm = rts.ToViewModel();

#endif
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

            var allValid = selectedJobIds.Distinct().All(jobId => _secureService.ValidateReleaseRequest(jobId, true).IsValid);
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

#if SECURE_JOBS_OTHER_VERSION
            var releaseWebService = _wafactory.GetReleaseWebService(queueId, handleExceptions: true);
            var apiResult = await releaseWebService.ReleaseJobs(selectedJobIds, rvm);

            status = "Error";
            errorMessage = "Internal Error Occurred";
            if (apiResult != null)
            {
                if (apiResult.Content != null && apiResult.Status == APIStatus.OK)
                {
                    status = "Success";
                }
                if (apiResult.Status == APIStatus.Other)
                {
                    errorMessage = apiResult.ErrorMessage;
                }
                else if (apiResult.Status == APIStatus.ClientError)
                {
                    errorMessage = "Client Error, " + apiResult.ErrorMessage;
#else
            // each released job becomes a pending release job that the release service of the
            // queue's server prints
            var queue = _qService.GetQueueOrRoute(queueId);
            var apiResult = queue == null ? null : _releaseService.ReleaseMultipleJobs(selectedJobIds, BrareTra.RALNOTEC.Common.SafeMapper.Map<BrareTra.RALNOTEC.DataLayer.Queue, BrareTra.RALNOTEC.Models.Queue>(queue), SignedInUser(_userService));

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
#endif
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

            var updatedJob = _secureService.UpdateJobCustomFields(job?.JobId, fields.Select(f => new CustomFieldValue(f.CustomFieldId, f.Value)));

            return Json(new
            {
                status = updatedJob != null ? "Success" : "Error",
                reload = updatedJob != null,
                errormessage = updatedJob != null ? string.Empty : "Internal Error Occurred",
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

            var defaultValues = _fieldService.GetAllFields().Select(f => new CustomFieldValue(f.CustomFieldId, f.DefaultValue));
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
        #endregion
    }
}
