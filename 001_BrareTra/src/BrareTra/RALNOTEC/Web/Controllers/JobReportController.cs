using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.Converters;
using BrareTra.RALNOTEC.Converters.ExtenstionMethods;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Models.PaAppSettings;
using BrareTra.RALNOTEC.Web.Models.Settings;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Reporting.Developer;
using BrareTra.Web.Infrastructure;
using TimeZoneInfoEx;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports, RequireFeature = PALicenseFeatures.Analyze)]
    public class JobReportController : BaseReportController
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
        private Logger Logger = LogManager.GetCurrentClassLogger();

        #region Actions

        // GET: /JobReport/
        [HttpGet]
        public ActionResult Index(bool? showMineOnly = null)
        {
            ViewBag.Title = "Job Reports";

            ViewBag.RedirectUrl = Url.Action("Index");
            ViewBag.ShowMineOnly = showMineOnly.GetValueOrDefault();
            ViewBag.ShowReportActions = true;

            JobReportListViewModel viewModel = new JobReportListViewModel(_userState.SecurityState.IsAdmin);

            return View(viewModel);
        }
        
        [HttpGet]
        public ActionResult JobReportList()
        {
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

                return View(new BuildViewModel { Id = reportId });
            }
            catch (Exception exc)
            {
                LogManager.GetCurrentClassLogger().Error(exc, exc.Message);
                return new HttpStatusCodeResult(HttpStatusCode.InternalServerError, "Unhandled exception");
            }
        }

        // GET: /JobReport/Create
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create(
            JobSearchCriteriaViewModel searchViewModel = null,
            Int32 jobDataViewId = 0)
        {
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
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult CreateJobReport(CreateViewModel createViewModel)
        {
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
        }

        // POST: /JobReport/Delete/5
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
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
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BulkDelete(string toDelete)
        {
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
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditColumns(int id)
        {
            List<JobColumnViewModel> viewModel = null;

            if (id > 0)
            {
                JobCustomReport jobReport = _jobReportService.GetJobReport(id);

                if (jobReport != null)
                {
                    viewModel = ConvertToJobColumViewModel(jobReport.JobColumns);
                }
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
            JsonResultData message = new JsonResultData(true, "Columns");
            return new JsonNetResult(JsonRequestBehavior.AllowGet) { Data = message };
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
            var jobReport = _jobReportService.GetJobReport(JobReportId);
            var users = jobReport.PermissionGroups;

            var columns = _jobColumnService.SearchAvailableColumns(searchTerm ?? String.Empty);
            // limit to  3 at a time
            var result = new JsonResultData(true, "columns", null, columns.Take(3));
            return new JsonNetResult(result, System.Text.Encoding.UTF8);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult TotalOnList(int jobreportId)
        {
            var jobReport = _jobReportService.GetJobReport(jobreportId);

            var result = jobReport.JobColumns.Any(jc => jc.ColumnTotal);

            return new JsonNetResult { Data = result, ContentEncoding = System.Text.Encoding.UTF8 };
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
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
        }

        private EditViewModel CreateEditViewModel(int id, List<JobColumnViewModel> jobColumns = null,
            JobSearchCriteriaViewModel searchModel = null)
        {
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
        }

        private JobCustomReport GetJobCustomReport(int id)
        {
            JobCustomReport jobReport = null;

            if (id > 0)
            {
                jobReport = _jobReportService.GetJobReport(id);
            }

            return jobReport;
        }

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
        #endregion

        private List<JobColumnViewModel> ConvertToJobColumViewModel(List<JobColumn> jobColumn)
        {
            var viewModel = jobColumn.Select((x, i) =>
                new JobColumnViewModel
                {
                    Index = i,
                    JobColumnId = x.JobColumnId.ToString(),
                    AssignedCustomField = (x.Key.ToLower().StartsWith("excel_")) ? _customFieldService.GetCustomField(x.Key.ToLower().Replace("excel_", "")).Name : (x.Key.ToLower() == "tblJobs.CustomField".ToLower()) ? x.Key : "",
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
                    SortOrder = (x.SortOrder == "ASC") ? "ASCENDING" : "DESCENDING",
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
