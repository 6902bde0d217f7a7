using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using NLog;
#if JOB_REPORT_OTHER_VERSION
using BrareTra.RALNOTEC.Converters;
using BrareTra.RALNOTEC.Converters.ExtenstionMethods;
#endif
using BrareTra.RALNOTEC.DataLayer;
#if JOB_REPORT_OTHER_VERSION
using BrareTra.RALNOTEC.Helpers;
#endif
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
#if JOB_REPORT_OTHER_VERSION
using BrareTra.RALNOTEC.Models.PaAppSettings;
using BrareTra.RALNOTEC.Web.Models.Settings;
#endif
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
#if JOB_REPORT_OTHER_VERSION
using BrareTra.Reporting.Developer;
#endif
using BrareTra.Web.Infrastructure;
#if JOB_REPORT_OTHER_VERSION
using TimeZoneInfoEx;
#endif
using BrareTra.RALNOTEC.Security;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The signed-in user's custom job reports: created from a job search's criteria and a job data
    /// view's columns, listed, renamed, their columns and criteria changed, deleted, built into the
    /// viewer's page; another version's bodies and helpers inside #if JOB_REPORT_OTHER_VERSION (README).
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports, RequireFeature = PALicenseFeatures.Analyze)]
#if JOB_REPORT_OTHER_VERSION
    public class JobReportController : BaseReportController
#else
    public class JobReportController : InlineUpdateController
#endif
    {
        private readonly IJobColumnService _jobColumnService;
        private readonly ICustomFieldService _customFieldService;
        private readonly IGroupService _groupService;
        private readonly IPrinterService _printerService;
        private readonly IJobSearchService _jobSearchService;
        private readonly Reporting.IJobCustomReportService _jobReportService;
        private readonly IJobDataViewService _jobDataViewService;
        private readonly ICompanyService _companyService;
        private readonly Reporting.IReportDataService _reportDataService;
        private readonly ISettingsRetrieveService _settingsService;
        private Logger Logger = LogManager.GetCurrentClassLogger();

        public JobReportController(Reporting.IJobCustomReportService jobReportService, IJobDataViewService jobDataViewService,
            Reporting.IReportDataService reportDataService, IGroupService groupService, ISettingsRetrieveService settingsService,
            IJobColumnService jobColumnService, ICustomFieldService customFieldService)
        {
            _jobColumnService = jobColumnService;
            _customFieldService = customFieldService;
            _jobReportService = jobReportService;
            _jobDataViewService = jobDataViewService;
            _reportDataService = reportDataService;
            _groupService = groupService;
            _settingsService = settingsService;
        }

        #region Actions

        // GET: /JobReport/
        [HttpGet]
        public ActionResult Index(bool? showMineOnly = null)
        {
            ViewBag.Title = "Job Reports";
#if !JOB_REPORT_OTHER_VERSION
            // the signed-in user's reports
            return View(_jobReportService.GetAllForUser(User.IntId()));
#else

            ViewBag.RedirectUrl = Url.Action("Index");
            ViewBag.ShowMineOnly = showMineOnly.GetValueOrDefault();
            ViewBag.ShowReportActions = true;

            JobReportListViewModel viewModel = new JobReportListViewModel(_userState.SecurityState.IsAdmin);

            return View(viewModel);
#endif
        }
        
        [HttpGet]
        public ActionResult JobReportList()
        {
#if !JOB_REPORT_OTHER_VERSION
            // the signed-in user's reports for the list
            return Json(_jobReportService.GetAllForUser(User.IntId()).Select(r => new { r.JobCustomReportId, r.ReportName, r.ReportDescription, r.ReportType, r.DateModified }), JsonRequestBehavior.AllowGet);
#else
            string sortBy = Request.Params["sorting[0][field]"] ?? Request.Params["sort"];
            var sortDir = Request.Params["sorting[0][dir]"] ?? Request.Params["order"];
            var pageIndex = Convert.ToInt32(Request.Params["page"]);
            var pageSize = Convert.ToInt32(Request.Params["pageSize"]);
            var takeNum = Convert.ToInt32(Request.Params["take"]);
            var skipNum = Convert.ToInt32(Request.Params["skip"]);

            if (takeNum == 0)
            {
                takeNum = pageSize;
            }

            var query = new JobReportListQuery
            {
                Filters = new JobReportListFilters
                {
                    Type = Request.Params["filters[0][value]"]
                }
            };

            Int32? loggedInUserID = _contextUser.UserID;

            if (JobReportListViewModel.ShowReportsByType.Contains(query.Filters.Type))
            {
                query.Filters.UserLimit = loggedInUserID;
            }

            var dataSource = _jobReportService.GetJobReportList(query);

            dataSource =
                dataSource.Where(
                    r =>
                        r.Userid == loggedInUserID || r.IsPublicYN || _userState.SecurityState.IsAdmin ||
                        _userState.SecurityState.CanDoReportAdmin);

            if (!String.IsNullOrWhiteSpace(sortBy))
            {
                dataSource = sortDir == "asc" ? dataSource.OrderBy(sortBy) : dataSource.OrderBy(sortBy + " desc");
            }

            var count = dataSource.Count();

            var items = dataSource.Skip(skipNum).Take(takeNum);

            return new JsonNetResult
            {
                Data = new
                {
                    total = count,
                    data = items,
                    page = pageIndex,
                    pageSize
                },
                ContentType = "application/json",
                ContentEncoding = System.Text.Encoding.UTF8,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
#endif
        }

        // GET: /JobReport/Build/5
        [HttpGet]
        public ActionResult Build(int reportId)
        {
            try
            {
                ViewBag.ReportId = reportId;
                ViewBag.ReportViewerIdPrefix = "jobreport-viewer";

                ResetReportGlobalParam();

                return View(BuildReport(new BuildViewModel { Id = reportId }));
            }
            catch (Exception exc)
            {
                LogManager.GetCurrentClassLogger().Error(exc, exc.Message);
                return new HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
        }

        /// <summary>
        /// The signed-in user's report build folder, where the viewer's report is rendered.
        /// </summary>
        private string ReportBuildFolder
        {
            get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "JobReportBuild", User.IntId().ToString()); }
        }

        /// <summary>
        /// Clears the signed-in user's previous build, so the viewer shows the report built now.
        /// </summary>
        private void ResetReportGlobalParam()
        {
            if (System.IO.Directory.Exists(ReportBuildFolder))
                System.IO.Directory.Delete(ReportBuildFolder, true);
            System.IO.Directory.CreateDirectory(ReportBuildFolder);
        }

        /// <summary>
        /// The report built by the ad hoc report builder from the job search's rows: its HTML page
        /// shown in the viewer's place, or the builder's message when it has none (no rows, no rights).
        /// </summary>
        private BuildViewModel BuildReport(BuildViewModel model)
        {
            var report = GetJobCustomReport(model.Id);
            if (report == null)
                throw new ArgumentOutOfRangeException("reportId");
            model.ReportName = report.ReportName;
            var result = new Reporting.ReportBuilder.AdHocReportBuilder(report, _reportDataService, _settingsService, _groupService).Build(ReportBuildFolder, true, false);
            if (result.HtmlPayloadPath == null)
                model.Message = result.ToString();
            else
                using (var zip = System.IO.Compression.ZipFile.OpenRead(result.HtmlPayloadPath))
                using (var html = new System.IO.StreamReader(zip.Entries.First().Open()))
                    model.Html = html.ReadToEnd();
            return model;
        }

        // GET: /JobReport/Create
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create(
            JobSearchCriteriaViewModel searchViewModel = null,
            Int32 jobDataViewId = 0)
        {
#if !JOB_REPORT_OTHER_VERSION
            // the criteria of the search it is made from, the columns of the signed-in user's data view chosen
            ViewBag.DataViews = _jobDataViewService.GetAllDataViewsForUser(User.IntId());
            return PartialView(new CreateViewModel { SearchViewModel = searchViewModel ?? new JobSearchCriteriaViewModel(), JobDataViewId = jobDataViewId });
#else
            var editViewModel = new CreateViewModel();

            if (searchViewModel == null)
            {
                searchViewModel = new JobSearchCriteriaViewModel() { CanDecrypt = _userState.SecurityState.CanDecrypt };
                searchViewModel.InitSelectLists();
            }


            if (_userState.SecurityState.IsAdmin == true)
            {
                editViewModel.Public = true;
            }

            searchViewModel.jobDataViewId = jobDataViewId;

            editViewModel.Criteria = searchViewModel;

            return PartialView(editViewModel);
#endif
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult CreateJobReport(CreateViewModel createViewModel)
        {
#if !JOB_REPORT_OTHER_VERSION
            // a report of the signed-in user: the search's criteria and the data view's columns
            var dataView = createViewModel.JobDataViewId > 0 ? _jobDataViewService.GetById(createViewModel.JobDataViewId) : null;
            var result = _jobReportService.Create(new JobCustomReport
            {
                ReportName = createViewModel.ReportName, ReportType = createViewModel.ReportType,
                CreatorId = User.IntId(), CreatorName = User.Identity.Name, UserModified = User.Identity.Name,
                SearchCriteria = BaseJobController.ToSearchCriteria(createViewModel.SearchViewModel ?? new JobSearchCriteriaViewModel()),
                SelectedColumns = dataView?.JobColumns
            });

            return Json(new { success = result.Success, id = result.SavedId, errors = result.Errors.Select(e => e.Message) });
#else
            var newJobCustomReport = CreateNewJobCustomReportFromViewModel(createViewModel);

            if (newJobCustomReport.JobColumns.Count > 0)
            {
                newJobCustomReport.SortByColumnId = newJobCustomReport.JobColumns.First().JobColumnId;
            }


            try
            {
                var result = _jobReportService.Save(newJobCustomReport);

                if (createViewModel.Criteria.jobDataViewId > 0)
                {
                    _jobDataViewService.SaveReportByDataViewId(createViewModel.Criteria.jobDataViewId, newJobCustomReport.JobCustomReportId);
                }

                var message = new JsonResultData(result.Success, "Report", "", result.Message);
                return new JsonNetResult { Data = message, ContentEncoding = System.Text.Encoding.UTF8 };
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.Message, e);
                return HttpStatusCodeResult(HttpStatusCode.InternalServerError, e.Message);
            }
#endif
        }

        // POST: /JobReport/Delete/5
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
#if !JOB_REPORT_OTHER_VERSION
            var jobReport = _jobReportService.GetById(id);
            var deleted = _jobReportService.Delete(id);
            if (!deleted.Success)
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, deleted.Errors.First().Message);

            return Json(new { success = true, message = string.Format("Job Audit {0} deleted", jobReport.ReportName) });
#else
            try
            {
                var jobReport = _jobReportService.GetJobReport(id);

                var result = _jobReportService.Delete(id);
                if (result == false) return HttpStatusCodeResult(HttpStatusCode.BadRequest,
                    "This report cannot be deleted because it is associated with an enterprise report");

                var regexKey = new System.Text.RegularExpressions.Regex("(<.*?>)");

                string message = string.Format("Job Audit {0} deleted", regexKey.Replace(jobReport.Name, ""));

                var data = new JsonResultData(true, "JobReport", message);

                return new JsonNetResult { Data = data, ContentEncoding = System.Text.Encoding.UTF8 };
            }
            catch (Exception exc)
            {
                LogException(exc);
                return HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
#endif
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BulkDelete(string toDelete)
        {
#if !JOB_REPORT_OTHER_VERSION
            foreach (var id in Array.ConvertAll(toDelete.Split(','), int.Parse))
            {
                var jobReport = _jobReportService.GetById(id);

                if (_jobReportService.GetAll().Count > 1)
                {
                    if (!_jobReportService.Delete(id).Success)
                        return Json(new { success = false, message = String.Format("Attempt to delete {0} failed.", jobReport?.ReportName) });
                }
                else
                {
                    return Json(new { success = false, message = "You must have at least one report" });
                }
            }

            return Json(new { success = true, message = "Selected job audits or deleted" });
#else
            try
            {
                string[] ids = toDelete.Split(',');
                int[] toDeleteIds = Array.ConvertAll(ids, int.Parse);

                foreach (var id in toDeleteIds)
                {

                    var jobReport = _jobReportService.GetJobReport(id);


                    int availableJobReports = _jobReportService.GetJobReportList(new JobReportListQuery()).Count();

                    if (availableJobReports > 1)
                    {
                        var result = _jobReportService.Delete(id);
                        if (result == false)
                        {
                            var data = new JsonResultData(false, "JobReport",
                                String.Format("Attempt to delete {0} failed.", jobReport.Name));
                            return new JsonNetResult { Data = data, ContentEncoding = System.Text.Encoding.UTF8 };
                        }
                    }
                    else
                    {
                        var data = new JsonResultData(false, "JobReport", "You must have at least one report");
                        return new JsonNetResult { Data = data, ContentEncoding = System.Text.Encoding.UTF8 };
                    }
                }

                return new JsonNetResult(true, "Selected job audits or deleted", "JobReport", JsonRequestBehavior.AllowGet);
            }
            catch (Exception exc)
            {
                LogException(exc);
                return HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
#endif
        }


        [HttpGet]
        public ActionResult Edit(int id)
        {
            var viewModel = CreateEditViewModel(id);
            return View("Edit", viewModel);
        }

        [HttpGet]
        public ActionResult ManageCriteriaFilters(int id)
        {
            var viewModel = CreateEditViewModel(id);
            return View("ManageCriteriaFilters", viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateJobCriteriaFilters(int JobCustomReportId, JobSearchCriteriaViewModel SearchCriteriaModel)
        {
#if !JOB_REPORT_OTHER_VERSION
            var jobReport = GetJobCustomReport(JobCustomReportId);
            jobReport.SearchCriteria = BaseJobController.ToSearchCriteria(SearchCriteriaModel);
            jobReport.UserModified = User.Identity.Name;
            var updated = _jobReportService.Update(jobReport);

            return Json(new { success = updated.Success, errors = updated.Errors.Select(e => e.Message) }, JsonRequestBehavior.AllowGet);
#else
            try
            {
                var jobCustomReport = GetJobCustomReport(JobCustomReportId);
                jobCustomReport.CustomFieldColumnMap = CriteriaConverter.ConvertToCustomFieldColumnMap(SearchCriteriaModel.CustomFieldFilters.ToList());
                jobCustomReport.GroupFilter = SearchCriteriaModel.SelectedGroupOptions.ToList();
                jobCustomReport.CostCenterFilter = SearchCriteriaModel.SelectedCostCenters.ToList();
                jobCustomReport.AccountFilter = SearchCriteriaModel.SelectedAccountOptions.ToList();
                jobCustomReport.PrinterFilter = SearchCriteriaModel.SelectedPrinterOptions.ToList();
                jobCustomReport.ClientFilter = String.IsNullOrEmpty(SearchCriteriaModel.ClientFilter) ? new List<string>() : SearchCriteriaModel.ClientFilter.Split(',').ToList();
                jobCustomReport.ModelFilter = String.IsNullOrEmpty(SearchCriteriaModel.ModelFilter) ? new List<string>() : SearchCriteriaModel.ModelFilter.Split(',').ToList();
                jobCustomReport.LayoutFilter = SearchCriteriaModel.LayoutFilter;
                jobCustomReport.ColorFilter = SearchCriteriaModel.ColorFilter;
                jobCustomReport.DuplexFilter = SearchCriteriaModel.DuplexFilter;
                jobCustomReport.DocumentNameFilter = SearchCriteriaModel.DocumentName;
                jobCustomReport.StatusFilter = SearchCriteriaModel.StatusFilter;
                jobCustomReport.OperationFilter = (SearchCriteriaModel.OperationType == PAOperationType.All) ? null : SearchCriteriaModel.OperationType;
                jobCustomReport.IpAddressFilter = String.IsNullOrEmpty(SearchCriteriaModel.ClientIpAddress) ? null : SearchCriteriaModel.ClientIpAddress;
                jobCustomReport.PriceFilter = SearchCriteriaModel.PriceMin;
                jobCustomReport.PriceEndFilter = SearchCriteriaModel.PriceMax;
                jobCustomReport.CoverageFilter = SearchCriteriaModel.CombinedPageCoverage;
                jobCustomReport.VolumeBWMin = SearchCriteriaModel.VolumeBWMin;
                jobCustomReport.VolumeBWMax = SearchCriteriaModel.VolumeBWMax;
                jobCustomReport.VolumeColorMin = SearchCriteriaModel.VolumeColorMin;
                jobCustomReport.VolumeColorMax = SearchCriteriaModel.VolumeColorMax;

                var users = SearchCriteriaModel.SelectedUserOptions;
                List<UserInfo> usersAsUserInfo = new List<UserInfo>();
                foreach (var user in users)
                {
                    var u = new UserInfo
                    {
                        UserName = user,
                        UserId = _userState.UserPreferences.AllUsers.FirstOrDefault(us => us.Username == user).Id
                    };
                    usersAsUserInfo.Add(u);
                }
                jobCustomReport.UserFilter = usersAsUserInfo;
                var result = _jobReportService.UpdateJobCriteriaFilterForJobReport(jobCustomReport);

                var message = new JsonResultData(result.Success, "JobColumn", "", result.Message);
                return new JsonNetResult(JsonRequestBehavior.AllowGet) { Data = message };
            }
            catch (Exception exc)
            {
                LogManager.GetCurrentClassLogger().Error(exc, exc.Message);
                return HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
#endif
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditColumns(int id)
        {
            List<JobColumnViewModel> viewModel = null;

            if (id > 0)
            {
#if !JOB_REPORT_OTHER_VERSION
                viewModel = ToJobColumnViewModels(_jobReportService.GetById(id));
#else
                JobCustomReport jobReport = _jobReportService.GetJobReport(id);

                if (jobReport != null)
                {
                    viewModel = ConvertToJobColumViewModel(jobReport.JobColumns);
                }
#endif
            }

            return PartialView("EditColumns", viewModel);
        }

        private void AddDefaultJobColumns(List<JobColumnViewModel> viewModel, List<JobColumn> jobColumns = null)
        {
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult FinishEditColumns(int JobCustomReportId, List<JobColumnViewModel> columns)
        {
#if !JOB_REPORT_OTHER_VERSION
            // the report's columns as posted, in their order (a row without a key is left out), and those it totals on
            columns = (columns ?? new List<JobColumnViewModel>()).Where(c => !String.IsNullOrWhiteSpace(c.ColumnKey)).ToList();
            var jobReport = GetJobCustomReport(JobCustomReportId);
            jobReport.SelectedColumns = columns.Select(c => new JobColumn
            {
                ColumnKey = c.ColumnKey.Trim(), DisplayName = String.IsNullOrWhiteSpace(c.DisplayName) ? c.ColumnKey.Trim() : c.DisplayName,
                SortDirection = c.SortDirection, CustomFieldId = c.CustomFieldId, ColumnType = c.ColumnType, IsTotalable = c.CanTotal
            }).ToList();
            jobReport.TotalOnColumns = jobReport.SelectedColumns.Where((c, i) => columns[i].TotalOn).ToList();
            jobReport.UserModified = User.Identity.Name;
            var updated = _jobReportService.Update(jobReport);

            return Json(new { success = updated.Success, errors = updated.Errors.Select(e => e.Message) }, JsonRequestBehavior.AllowGet);
#else
            JsonResultData message = new JsonResultData(true, "Columns");
            return new JsonNetResult(JsonRequestBehavior.AllowGet) { Data = message };
#endif
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditColumnTemplate(int index, string columnKey)
        {
            var viewModel = _jobReportService.GetJobColumnViewModel(index, columnKey);
            return PartialView("EditColumnTemplate", viewModel);
        }

        [HttpGet]
        public ActionResult TypeaheadColumns(int JobReportId, string searchTerm)
        {
            var jobReport = _jobReportService.GetById(JobReportId);

            var columns = _jobColumnService.SearchAvailableColumns(searchTerm ?? String.Empty);
            // limit to  3 at a time
            var result = new JsonResultData(true, "columns", null, columns.Take(3));
            return new JsonNetResult(result, System.Text.Encoding.UTF8);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult TotalOnList(int jobreportId)
        {
#if !JOB_REPORT_OTHER_VERSION
            return Json(_jobReportService.GetById(jobreportId).TotalOnColumns.Any(), JsonRequestBehavior.AllowGet);
#else
            var jobReport = _jobReportService.GetJobReport(jobreportId);

            var result = jobReport.JobColumns.Any(jc => jc.ColumnTotal);

            return new JsonNetResult { Data = result, ContentEncoding = System.Text.Encoding.UTF8 };
#endif
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
#if !JOB_REPORT_OTHER_VERSION
            // the report's name or description
            var jobReport = GetJobCustomReport(id);
            switch (name)
            {
                case "ReportName":
                    jobReport.ReportName = value;
                    break;
                case "ReportDescription":
                    jobReport.ReportDescription = value;
                    break;
            }
            jobReport.UserModified = User.Identity.Name;
            var updated = _jobReportService.Update(jobReport);

            return Json(new { success = updated.Success, errors = updated.Errors.Select(e => e.Message) }, JsonRequestBehavior.AllowGet);
#else
            try
            {
                var data = new
                {

                };

                return new JsonNetResult { Data = data, ContentEncoding = System.Text.Encoding.UTF8 };
            }
            catch (Exception exc)
            {
                LogException(exc);
                return new HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
#endif
        }

        private EditViewModel CreateEditViewModel(int id, List<JobColumnViewModel> jobColumns = null,
            JobSearchCriteriaViewModel searchModel = null)
        {
#if !JOB_REPORT_OTHER_VERSION
            var jobReport = _jobReportService.GetById(id);
            var criteria = jobReport.SearchCriteria;

            return new EditViewModel
            {
                JobCustomReportId = jobReport.JobCustomReportId, UserId = jobReport.CreatorId ?? 0, ReportName = jobReport.ReportName,
                ReportDescription = jobReport.ReportDescription, ReportType = jobReport.ReportType,
                DateModified = jobReport.DateModified, UserModified = jobReport.UserModified,
                Columns = ToJobColumnViewModels(jobReport),
                SearchCriteriaModel = BaseJobController.ToSearchCriteriaViewModel(criteria)
            };
#else
            List<JobColumnViewModel> jobColumnViewModel = null;
            if (jobColumns == null)
            {
                jobColumnViewModel = ConvertToJobColumViewModel(id == 0 ? new List<JobColumn>() : _jobReportService.GetJobReport(id).JobColumns);
            }
            else
            {
                jobColumnViewModel = ConvertToJobColumViewModel(jobColumns);
            }

            var defaultModel = new JobSearchCriteriaViewModel() { CanDecrypt = _userState.SecurityState.CanDecrypt };
            defaultModel.InitSelectLists();


            searchModel = searchModel ?? defaultModel;

            var viewModel = new EditViewModel
            {
                Id = id,
                Criteria = searchModel,
                Columns = jobColumnViewModel
            };

            return viewModel;
#endif
        }

        private JobCustomReport GetJobCustomReport(int id)
        {
            JobCustomReport jobReport = null;

            if (id > 0)
            {
#if !JOB_REPORT_OTHER_VERSION
                jobReport = _jobReportService.GetById(id);
#else
                jobReport = _jobReportService.GetJobReport(id);
#endif
            }

            return jobReport;
        }

#if JOB_REPORT_OTHER_VERSION
        private JobCustomReport CreateNewJobCustomReportFromViewModel(CreateViewModel v)
        {
            var users = v.Criteria.SelectedUserOptions;
            List<UserInfo> usersAsUserInfo = new List<UserInfo>();
            foreach (var user in users)
            {
                var u = new UserInfo();
                u.UserName = user;
                u.UserId = _userState.UserPreferences.AllUsers.FirstOrDefault(us => us.Username == user).Id;
                usersAsUserInfo.Add(u);
            }

            var m = new JobCustomReport
            {
                ClientFilter = String.IsNullOrEmpty(v.Criteria.ClientFilter) ? new List<string>() : v.Criteria.ClientFilter.Split(',').ToList(),
                ModelFilter = String.IsNullOrEmpty(v.Criteria.ModelFilter) ? new List<string>() : v.Criteria.ModelFilter.Split(',').ToList(),
                Name = v.Name,
                ClientIDYN = v.Private,
                IsPublicYN = v.Public,
                UserFilter = usersAsUserInfo,
                DateFilter = (v.NoDateRange == true) ? null : v.Criteria.DateRangeId.ToDateTimeWithRangeID().ToCurrentTimeZone(_contextUser.CurrentTimeZone),
                DateEndFilter = (v.NoDateRange == true) ? null : v.Criteria.DateRangeId.ToDateTimeWithRangeID(true).ToCurrentTimeZone(_contextUser.CurrentTimeZone),
                UserId = _contextUser.UserID,
                GroupFilter = v.Criteria.SelectedGroupOptions.ToList(),
                CostCenterFilter = v.Criteria.SelectedCostCenters.ToList(),
                AccountFilter = v.Criteria.SelectedAccountOptions.ToList(),
                LayoutFilter = v.Criteria.LayoutFilter,
                ColorFilter = v.Criteria.ColorFilter,
                DuplexFilter = v.Criteria.DuplexFilter,
                DocumentNameFilter = v.Criteria.DocumentName,
                StatusFilter = v.Criteria.StatusFilter,
                OperationFilter = v.Criteria.OperationType,
                CustomFieldColumnMap = CriteriaConverter.ConvertToCustomFieldColumnMap(v.Criteria.CustomFieldFilters.ToList()),
                IpAddressFilter = String.IsNullOrEmpty(v.Criteria.ClientIpAddress) ? null : v.Criteria.ClientIpAddress,
                PriceFilter = v.Criteria.PriceMin,
                PriceEndFilter = v.Criteria.PriceMax,
                CoverageFilter = v.Criteria.CombinedPageCoverage,
                PrinterFilter = v.Criteria.SelectedPrinterOptions.ToList(),
                VolumeBWMin = v.Criteria.VolumeBWMin,
                VolumeBWMax = v.Criteria.VolumeBWMax,
                VolumeColorMin = v.Criteria.VolumeColorMin,
                VolumeColorMax = v.Criteria.VolumeColorMax
            };



            return m;
        }
#endif
        #endregion

        /// <summary>
        /// A report's columns for its column editor (ConvertToJobColumViewModel), with those it totals on; the
        /// heading, sort (none too), custom field and whether it can total as the column has them.
        /// </summary>
        private List<JobColumnViewModel> ToJobColumnViewModels(JobCustomReport jobReport)
        {
            jobReport.SelectedColumns.ForEach(c => c.ColumnTotal = jobReport.TotalOnColumns.Any(t => t.ColumnKey == c.ColumnKey));
            var viewModel = ConvertToJobColumViewModel(jobReport.SelectedColumns);
            foreach (var column in viewModel)
            {
                var c = jobReport.SelectedColumns[column.Index];
                column.DisplayName = c.DisplayName;
                column.SortDirection = c.SortDirection;
                column.CustomFieldId = c.CustomFieldId;
                column.CanTotal = c.IsTotalable;
            }
            return viewModel;
        }

        private List<JobColumnViewModel> ConvertToJobColumViewModel(List<JobColumn> jobColumn)
        {
            var viewModel = jobColumn.Select((x, i) =>
                new JobColumnViewModel
                {
                    Index = i,
                    JobColumnId = x.JobColumnId.ToString(),
                    AssignedCustomField = (x.Key.ToLower().StartsWith("excel_")) ? _customFieldService.GetField(x.Key.ToLower().Replace("excel_", "")).Name : (x.Key.ToLower() == "tblJobs.CustomField".ToLower()) ? x.Key : "",
                    IsCustomField = (x.Key.ToLower().StartsWith("excel_")) ? true : (x.Key.ToLower() == "tblJobs.CustomField".ToLower()) ? true : false,
                    Key = x.KeyReportQueryAlias,
                    OriginalKey = (x.Key.ToLower() == "tblJobs.CustomField".ToLower()) ? x.Key : (x.Key.ToLower().StartsWith("excel_")) ? "excel_" + x.Key.ToLower().Replace("excel_", "") : x.Key, // Standard columns use just the Key field, Custom Fields use OriginalKey
                    Name = x.Name,
                    DisplayOrder = x.DisplayOrder,
                    HeadingAlignment = x.HeadingAlignment,
                    DisplayWidth = x.DisplayWidth,
                    TextAlignment = x.TextAlignment,
                    Type = x.ColumnType.ToString(),
                    Total = x.ColumnTotal,
                    DisplayCol = true,
                    CanSort = (x.CanSort == true) ? true : false,
                    SortOrder = (x.SortDirection == PASortDirection.Ascending) ? "ASCENDING" : "DESCENDING",
                    IsDefaultColumn = x.IsDefault
                }).ToList();

            viewModel = viewModel.OrderBy(v => v.DisplayOrder).ToList();

            return viewModel;
        }

        #region Validations

        private ValidateResult ValidateViewForEdit(EditViewModel jobReport)
        {
            var result = new ValidateResult();

            return result;
        }

        private bool ValidateColumns(List<JobColumnViewModel> columns)
        {
            var standardJobColumns = _jobColumnService.GetAvailableJobReportColumns(true);
            var properties = _customFieldService.GetAvailableCustomFieldColumns(true);
            var allColumns = standardJobColumns.Union(properties);

            return columns.All(ValidateColumn);
        }

        private bool ValidateColumn(JobColumnViewModel column)
        {
            var result = true;

            return result;
        }

        #endregion
    }
}
