using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.JobReport.Service;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Job;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class JobController : BaseJobController
    {
        private readonly IGroupService _groupService;
        private readonly IPrinterService _printerService;
        private readonly IJobSearchCriteriaService _jobSearchCriteriaService;
        private readonly ICompanyService _companyService;
        private readonly ICopierService _copierService;
        private readonly IUserService _userService;
        private readonly ValidationFactory _validationFactory;
        /// <summary>The custom fields' values (the custom field service).</summary>
        private ICustomFieldService _customFieldValueService => _customFieldService;

        public JobController(IJobService jobService, ICustomFieldService customFieldService, IJobSearchService jobSearchService, IJobDataViewService jobDataViewService, IJobColumnService columnService, ISettingsRetrieveService settingsService, IGroupService groupService, IPrinterService printerService, ICompanyService companyService, IJobSearchCriteriaService jobSearchCriteriaService, IUserService userService, ValidationFactory validationFactory)
            : base(jobService, customFieldService, jobSearchService, jobDataViewService, columnService, settingsService)
        {
            _validationFactory = validationFactory;
            _groupService = groupService;
            _printerService = printerService;
            _companyService = companyService;
            _jobSearchCriteriaService = jobSearchCriteriaService;
            _userService = userService;
        }

        [HttpGet, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult Index(int searchCriteriaId = 0)
        {
            IndexViewModel toReturn = new IndexViewModel();
            toReturn.SavedJobSearchCriteriaForUser = _jobSearchCriteriaService.ListAllForUser(User.IntId()).Select(ModelConverter).ToList();
            if (searchCriteriaId != 0)
            {
                return RedirectToAction("Edit", new { id = searchCriteriaId });
            }

            return View(toReturn);
        }

        [HttpGet, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult Edit(int id)
        {
            JobSearchCriteria selectedSearch = _jobSearchCriteriaService.GetJobSearchCriteria(id);
            if (selectedSearch == null || selectedSearch.OwnerUserId != User.IntId())
                throw new ArgumentOutOfRangeException("id");
            JobSearch selectedSearchCriteria = ModelConverter(selectedSearch);
            PaginatedResults<JobListItem> results = _jobSearchCriteriaService.GetJobSearchResults(selectedSearch);
            IndexViewModel model = new IndexViewModel
            {
                Search = selectedSearchCriteria,
                SearchResult = results,
                SearchCriteria = selectedSearch,
                SearchCriteriaName = selectedSearch.Name,
                ResultView = (JobListView)selectedSearchCriteria.ResultView
            };
            return View("Index", model);
        }
        [AjaxOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            Job toUpdate = _jobService.GetJob(id);
            if (toUpdate == null || toUpdate.CompanyID != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("id");

            ValidateResult result = null;
            int userId, groupId;

            switch (name)
            {
                case "name":
                    result = UpdateJobName(toUpdate, value);
                    break;
                case "user":
                    if (!ParseUserOrGroupId(value, out userId))
                        throw new ApplicationException("Invalid value format");

                    result = UpdateJobUser(toUpdate, userId);
                    break;
                case "group":
                    if (!ParseUserOrGroupId(value, out groupId))
                        throw new ApplicationException("Invalid value format");

                    result = UpdateJobGroup(toUpdate, groupId);
                    break;
                default:
                    if (name.StartsWith("customField"))
                    {
                        // new name = customField_#
                        var splitName = name.Split('_');
                        int fieldPosition;
                        if (!int.TryParse(splitName.LastOrDefault(), out fieldPosition))
                            throw new ArgumentOutOfRangeException("name");

                        result = UpdateJobCustomField(toUpdate, fieldPosition, value);
                    }
#if JOB_SEARCH_OTHER_VERSION
                    if (name.StartsWith("UpdateCustomFieldCost_"))
                    {
                        // new name = UpdateCustomFieldCost_<cf position>_<cost list item posiion>
                        var splitName = name.Split('_');
                        int fieldPosition, costListItemPosition;
                        decimal costOverride;
                        if (!int.TryParse(splitName[1], out fieldPosition))
                            throw new ArgumentOutOfRangeException("name");
                        if (!int.TryParse(splitName[2], out costListItemPosition))
                            throw new ArgumentOutOfRangeException("name");
                        if (!Decimal.TryParse(value, out costOverride))
                            throw new ArgumentOutOfRangeException("name");

                        result = UpdateCustomFieldCost(toUpdate, splitName[1], costListItemPosition, costOverride);
                    }
#endif
                    break;
            }

            // 404 the request if we fell all the way through to this point.
            if (result == null)
                throw new ArgumentOutOfRangeException("name");

            return Json(new
            {
                success = result.IsSuccess
            });
        }

        [AjaxOnly]
        [HttpGet]
        public ActionResult RefreshJob(int id)
        {
            var url = Url.Action("index", new { searchCriteriaId = id });

            return JavaScript(string.Format("location.href = '{0}'", url));
        }
        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult RemovePriceOverrides(string jobIds)
        {
            var intList = jobIds.Split(',').Select(x =>
            {
                var i = 0;
                int.TryParse(x, out i);
                return i;
            }).ToList();
            ResetPriceSource(intList);
            return Json(new { success = true });
        }

        [HttpPost, AjaxOrChildActionOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult BulkJobDelete(List<int> jobIds)
        {
            List<int> ids = CompanyJobIds(jobIds);
            ids.ForEach(_jobService.DeleteJob);
            return Json(new { success = true, count = ids.Count });
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult CommitCustomFields(int ownerId, List<ChangeCustomFieldViewModel> fields)
        {
            UpdateCustomFields(ownerId, fields.Select(cf => new CustomFieldValue()
            {
                CustomField = new CustomField() { Position = cf.Position },
                Name = cf.Name,
                ValueID = cf.NewValueId
            }).ToList());

            return Json(new { success = true });
        }

        [AjaxOnly, HttpPost, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult RevertCustomFields(int ownerId)
        {
            UpdateCustomFields(ownerId, null);

            return Json(new { success = true });
        }

#if JOB_SEARCH_OTHER_VERSION
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult UpdateCustomFieldCost(int id, string name, string value)
        {
            var cfCostListPosition = -1;
            var updateValue = 0.0M;
            if (name == "CustomFieldCostListPosition")
                int.TryParse(value, out cfCostListPosition);
            if (name == "CustomFieldCost")
                decimal.TryParse(value, out updateValue);

            var toUpdate = _jobService.GetJob(id);
            if (toUpdate == null || toUpdate.CompanyID != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("id");
            var result = UpdateCustomFieldCost(toUpdate, name, cfCostListPosition, updateValue);

            return Json(new { success = result.IsSuccess });
        }

#endif
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult UpdatePageCounts(int id, string name, string value)
        {
            var jobToUpdate = _jobService.GetJob(id);
            if (jobToUpdate == null || jobToUpdate.CompanyID != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("id");
            var resultColor = UpdateJobColor(jobToUpdate, int.Parse(value));
            var resultBlackWhite = UpdateJobBlackWhite(jobToUpdate, int.Parse(value));

            return Json(new { success = resultColor.IsSuccess && resultBlackWhite.IsSuccess });
        }

        [HttpPost, ValidateAntiForgeryToken, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting), AjaxOrChildActionOnly]
        public ActionResult UpdatePriceOverrides(PriceOverrideViewModel model)
        {
            model.TonerCoverage = model.InputTonerCoverage;
            model.Pagination = model.TonerCoverage;
            return ResolveAnonymousPriceOverrideView(model);
        }

        [HttpGet, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting), AjaxOrChildActionOnly]
        public ActionResult UpdatePriceOverrides()
        {
            var model = new PriceOverrideViewModel
            {
                IsPreview = true,
                CostPerSheetSource = (BrareTra.RALNOTEC.Models.CostingType)CurrentUser.SelectedCompany.DefaultCMSPriceOverride,
                TonerCoverageSource = CurrentUser.SelectedCompany.Options.DefaultTonerCoverageModifierOption,
                PaginationSource = CurrentUser.SelectedCompany.Options.DefaultPaginationModifierOption,
                CostingType = CurrentUser.SelectedCompany.CostingType,
                TonerCoverage = CurrentUser.SelectedCompany.TonerCoverage,
                Pagination = CurrentUser.SelectedCompany.Options.DefaultPaginationModifierOption == BrareTra.RALNOTEC.Models.PAModifierOption.Fixed
                 ? CurrentUser.SelectedCompany.Passes : CurrentUser.SelectedCompany.Copiers.Any()
                 ? CurrentUser.SelectedCompany.Copiers.LastOrDefault().Passes : CurrentUser.SelectedCompany.Passes,
                InputTonerCoverage = CurrentUser.SelectedCompany.Options.DefaultTonerCoverageModifierOption == BrareTra.RALNOTEC.Models.PAModifierOption.Fixed
                 ? CurrentUser.SelectedCompany.TonerCoverage : CurrentUser.SelectedCompany.Copiers.Any()
                 ? CurrentUser.SelectedCompany.Copiers.LastOrDefault().TonerCoverage : CurrentUser.SelectedCompany.TonerCoverage,
                BlackAndWhiteCPS = CurrentUser.SelectedCompany.BWCost,
                ColorCPS = CurrentUser.SelectedCompany.ColorCost,
                ModifierOptions = new List<KeyValuePair<int, string>>() {
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.PAModifierOption.PerCopier, "Per Device"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.PAModifierOption.Fixed, "Fixed")
                },
                CostOptions = new List<KeyValuePair<int, string>>()
                {
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.ColorBlack, "Color/Black Click Charge"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.Metered, "Metered Click Charge"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.Copy, "Copier Cost Per Page"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumPrint, "Lump Sum Print"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumScan, "Lump Sum Scan"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumCopy, "Lump Sum Copy"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumPrintScan, "Lump Sum Print & Scan"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumPrintCopy, "Lump Sum Print & Copy"),
                    new KeyValuePair<int, string>((int)BrareTra.RALNOTEC.Models.CostingType.LumpSumPrintCopyScan, "Lump Sum Print, Copy & Scan"),
                }
            };

            return ResolveAnonymousPriceOverrideView(model, true);
        }

        [HttpGet]
        public JsonResult CustomFieldTypeahead(string searchTerm, int fieldId, int parentValueId = 0, int pageSize = 25)
        {
            var pager = new Pager(1, pageSize);
            var values = _customFieldValueService.ListCustomFieldValueForOwner(CurrentUser.SelectedCompanyId, fieldId, parentValueId,
                pager, searchTerm).Select(v => new
                {
                    valueId = v.CustomFieldValueID,
                    Name = v.Name,
                    listItemPosition = v.ListItemPosition,
                    parent = v.ParentName
                });

            return Json(new
            {
                items = values,
                total = pager.TotalItems
            }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public JsonResult UsersAndGroupsTypeahead(string searchTerm, int? companyId = null, int pageSize = 25)
        {
            var pager = new Pager(1, pageSize);
            companyId = companyId ?? CurrentUser.SelectedCompanyId;
            if (companyId != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("companyId");
            var users = _userService.ListUsersForTypeahead(companyId.Value, pager, searchTerm)
                .Select(u => new
                {
                    key = u.UserID,
                    value = u.UserName,
                    isgroup = false,
                    isdepartment = u.IsDepartment
                });

            var groups = _groupService.ListGroups(searchTerm, pager, companyId, true)
                .Select(g => new
                {
                    key = g.GroupID,
                    value = g.GroupName,
                    isgroup = true,
                    isdepartment = g.IsDepartment
                });

            return Json(
                new
                {
                    items = users.Concat(groups.ToList()),
                    total = pager.TotalItems
                }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public JsonResult PrintersAndGroupsTypeahead(string searchTerm, int? companyId = null, int pageSize = 25)
        {
            var pager = new Pager(1, pageSize);
            companyId = companyId ?? CurrentUser.SelectedCompanyId;
            if (companyId != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("companyId");

            var printers = _printerService.ListPrintersForTypeahead(companyId.Value, pager, searchTerm)
                .Select(d => new
                {
                    key = d.PrinterID,
                    value = d.Name,
                    isgroup = false
                });

            var groups = _groupService.ListGroups(searchTerm, pager, companyId, true)
                .Select(g => new
                {
                    key = g.GroupID,
                    value = g.GroupName,
                    isgroup = true
                });

            return Json(
                new
                {
                    items = printers.Concat(groups.ToList()),
                    total = pager.TotalItems
                }, JsonRequestBehavior.AllowGet);
        }

        #region Search Criteria Methods

        [HttpGet]
        public ActionResult GetSavedSearchCriteria(string searchTerm = "")
        {
            int pageSize = CurrentUser.SelectedCompany.Options.JobsPerPage;

            var pager = new Pager();
            pager.BindParameters(1, pageSize, new Dictionary<string, string>() { { "sortField", "NewestToOldest" } });
            searchTerm = (searchTerm == null) ? "" : searchTerm;
            var list = _jobSearchCriteriaService.GetJobSearchCriteriaForUser(CurrentUser.UserId, pager, searchTerm);
            List<JobSearchCriteria> privateList = list.Where(s => s.Visibility == JobSearchCriteriaVisibility.Private).ToList();
            IOrderedEnumerable<JobSearchCriteria> nameSortedPageredList = privateList.OrderBy(s => s.Name);

            var viewModel = new JobSearchCriteriasViewModel
            {
                SavedFilters = nameSortedPageredList.Concat(list.Where(s => s.Visibility == JobSearchCriteriaVisibility.Checked)), //Checked saved searches follow the private ones
                SortDescending = (pager.SortDirection == SortDirection.Descending ? (bool?)true : null),
                SortOptions = new SelectSortOptionViewModel
                {
                    AvailibleSortOrders = new List<KeyValuePair<int, string>>
                    {
                        new KeyValuePair<int, string>((int)SortDirection.Ascending, "A-Z"),
                        new KeyValuePair<int, string>((int)SortDirection.Descending, "Z-A")
                    }
                }
            };

            return PartialView("~/Views/Shared/_SavedSearchesPartial.cshtml", viewModel);
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting), AjaxOnly, HttpPost]
        public ActionResult DeleteSearchCriteria(int id)
        {
            JobSearchCriteria toDelete = _jobSearchCriteriaService.GetJobSearchCriteria(id);
            if (toDelete == null || toDelete.OwnerUserId != User.IntId())
                throw new ArgumentOutOfRangeException("id");
            _jobSearchCriteriaService.Delete(id);
            return Json(new { success = true });
        }

        [HttpPost, AjaxOrChildActionOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult CreateSearchCriteria(JobSearchCriteriaViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                JobSearchCriteria created = ModelConverter(toCreate);
                ValidateResult result = _jobSearchCriteriaService.Create(created);
                if (!result.Success)
                    return Json(new { success = false, errors = result.Errors.Select(e => e.Message) });
                return new JsonResult { Data = new { key = created.Name, value = created.JobSearchCriteriaID } };
            }

            throw new ApplicationException("Bad serialization - model");
        }

        [HttpGet, AjaxOrChildActionOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult GetSearchCriteria(int searchCriteriaId)
        {
            return Json(_jobSearchCriteriaService.GetJobSearchCriteria(searchCriteriaId), JsonRequestBehavior.AllowGet);
        }

        [HttpPost, AjaxOrChildActionOnly, AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult UpdateSearchCriteria(JobSearchCriteriaViewModel toUpdate)
        {
            JobSearchCriteria updated = ModelConverter(toUpdate);
            ValidateResult result = _jobSearchCriteriaService.Update(updated);
            if (!result.Success)
                return Json(new { success = false, errors = result.Errors.Select(e => e.Message) });
            return new JsonResult { Data = new { key = updated.Name, value = updated.JobSearchCriteriaID } };
        }

        private JobSearchCriteriaViewModel ModelConverter(JobSearchCriteria jobSearchObject)
        {
            var jobSearchViewModel = new JobSearchCriteriaViewModel()
            {
                JobSearchCriteriaId = jobSearchObject.JobSearchCriteriaID,
                Company = _companyService.GetCompany(jobSearchObject.Search.CompanyID),
                Name = jobSearchObject.Name,
                Owner = new User()
                {
                    UserID = jobSearchObject.OwnerID
                },
                Visibility = jobSearchObject.Visibility,
                CompanyId = jobSearchObject.Search.CompanyID,
                EndRange = jobSearchObject.Search.End,
                IsColour = jobSearchObject.Search.IsColor,
                IsSimplex = jobSearchObject.Search.IsSimplex,
                GroupFillType = jobSearchObject.Search.Group == null ? 1 : 2,
                UserFillType = jobSearchObject.Search.User == null ? 1 : 2,
                JobStatus = jobSearchObject.Search.JobStatus,
                JobType = jobSearchObject.Search.JobType,
                OriginalJobType = jobSearchObject.Search.OriginalJobType,
                ActiveUser = jobSearchObject.Search.ActiveUser,
                PageSize = jobSearchObject.Search.PageSize,
                PageNumber = jobSearchObject.Search.PageNumber,
                ResultView = jobSearchObject.Search.ResultView,
                StartRange = jobSearchObject.Search.JobStart,
                SortField = jobSearchObject.Search.SortField,
                SortOrder = jobSearchObject.Search.SortOrder,
                Status = jobSearchObject.Search.Status,
                TextView = jobSearchObject.Search.TextView
            };

            if (jobSearchObject.Search.Group != null)
                jobSearchViewModel.Group = new KeyValuePair<int, string>(jobSearchObject.Search.Group.GroupID, jobSearchObject.Search.Group.GroupName);

            if (jobSearchObject.Search.User != null)
                jobSearchViewModel.User = new KeyValuePair<int, string>(jobSearchObject.Search.User.UserID, jobSearchObject.Search.User.UserName);

            if (jobSearchObject.Search.CompanyList != null)
            {
                var counter = 1;
                int[] companyIds = new int[jobSearchObject.Search.CompanyList.Count()];
                foreach (var item in jobSearchObject.Search.CompanyList)
                {
                    companyIds[counter - 1] = item.CompanyID;
                    ++counter;
                }
                jobSearchViewModel.CompanyTypeaheadData = companyIds;
            }

            if (jobSearchObject.Search.JobGroupList != null)
            {
                var counter = 1;
                int[] groupIds = new int[jobSearchObject.Search.JobGroupList.Count()];
                foreach (var item in jobSearchObject.Search.JobGroupList)
                {
                    groupIds[counter - 1] = item.GroupID;
                    ++counter;
                }
                jobSearchViewModel.GroupTypeaheadData = groupIds;
            }

            if (jobSearchObject.Search.JobUserList != null)
            {
                var counter = 1;
                int[] userIds = new int[jobSearchObject.Search.JobUserList.Count()];
                foreach (var item in jobSearchObject.Search.JobUserList)
                {
                    userIds[counter - 1] = item.UserID;
                    ++counter;
                }
                jobSearchViewModel.UsersTypeaheadData = userIds;
            }

            if (jobSearchObject.Search.PrintersList != null)
            {
                var counter = 1;
                int[] printerIds = new int[jobSearchObject.Search.PrintersList.Count()];
                foreach (var item in jobSearchObject.Search.PrintersList)
                {
                    printerIds[counter - 1] = item.PrinterID;
                    ++counter;
                }
                jobSearchViewModel.PrinterTypeaheadData = printerIds;
            }

            if (jobSearchObject.Search.CopiersList != null)
            {
                var counter = 1;
                int[] copierIds = new int[jobSearchObject.Search.CopiersList.Count()];
                foreach (var item in jobSearchObject.Search.CopiersList)
                {
                    copierIds[counter - 1] = item.PrinterID;
                    ++counter;
                }
                jobSearchViewModel.CopierTypeaheadData = copierIds;
            }
            return jobSearchViewModel;
        }

        /// <summary>
        /// The search of the form saved under its name for the signed-in user.
        /// </summary>
        private JobSearchCriteria ModelConverter(JobSearchCriteriaViewModel jobSearchViewModel)
        {
            JobSearchCriteria criteria = ToSearchCriteria(jobSearchViewModel);
            criteria.JobSearchCriteriaId = jobSearchViewModel.JobSearchCriteriaId;
            criteria.Name = jobSearchViewModel.Name;
            criteria.OwnerUserId = User.IntId();
            criteria.UserModified = CurrentUser.UserName;
            return criteria;
        }

        #endregion
        #region Private Methods
#if JOB_SEARCH_OTHER_VERSION

        private ValidateResult UpdateCustomFieldCost(Job toUpdate, string fieldName, int cfCostListPosition, decimal updateValue)
        {
            var models = _groupService.FindGroupsForCompany(toUpdate.CompanyID).Select(x =>
            {
                return new { Name = x.GroupName, Id = x.GroupID, IsDepartment = x.IsDepartment, IsGroup = true };
            }).Concat(_userService.FindActiveUsersForCompany(toUpdate.CompanyID).Select(x =>
            {
                return new { Name = x.UserName, Id = x.UserID, IsDepartment = x.IsDepartment, IsGroup = false };
            })).ToList();

            var machines = _printerService.FindPrintersForCompany(toUpdate.CompanyID, true).Select(x =>
            {
                return new { Name = x.Name, Id = x.PrinterID, IsGroup = false };
            }).ToList();

            var groups = _groupService.FindGroupsForCompany(toUpdate.CompanyID).Select(x =>
            {
                return new { Name = x.GroupName, Id = x.GroupID, IsGroup = true };
            }).ToList();

            var customFields = _customFieldService.ListCustomFieldsForCompany(toUpdate.CompanyID);
            var csvList = new List<Dictionary<string, string>>()
            {
                new Dictionary<string,string>()
                {
                    { "userName", toUpdate.UserName },
                    { "jobColor", toUpdate.IsColor ? "1" : "0" },
                    { "jobMediaSize", toUpdate.MediaName },
                    { "jobType", ((int)toUpdate.JobType).ToString() },
                    { "jobStatus", ((int)toUpdate.JobStatus).ToString() },
                    { "printerName", toUpdate.PrinterName }
                }
            };

            foreach (var cf in customFields)
            {
                int id = toUpdate.CustomFieldValues.Where(x => x.Position == cf.Position).First().ValueID;
                var cfValue = _customFieldValueService.GetCustomFieldValue(id);
                csvList[0].Add(string.Format("customField_{0}", cfValue.CustomField.Position), cfValue.Name);
            }

            var parser = new BrareTra.Common.CSV.Parser();
            var csvParse = parser.CSVToModels(parser.ModelsToCSV(csvList), models, machines, groups, customFields, CurrentUser.SelectedCompanyId);
            if (csvParse.Count > 0 && csvParse.First().Job != null)
                toUpdate = csvParse.First().Job;

            Models.CSV.CostingOption costType = CurrentUser.SelectedCompany.GetCostTypeFromJobProperty(fieldName);
            ValidateResult updateJobResult = UpdateJobRates(cfCostListPosition, toUpdate, costType, updateValue);

            return updateJobResult;
        }

#endif
        private ValidateResult UpdateJobPrintCost(Job jobToUpdate, int companyId, int? cfPos = null, int? cfNewValueId = null)
        {
            var addCostsForCF = true;
            _jobService.Save(jobToUpdate);

            _jobService.UpdateJobCosts(jobToUpdate.JobID, CurrentUser.SelectedCompany, cfPos, cfNewValueId);
            var result = _validationFactory.CreateJobValidator().ValidateAllAndThrow(jobToUpdate, addCostsForCF);

            _jobService.Save(jobToUpdate);
            return result;
        }

        /// <summary>
        /// The price overrides of the jobs (those of the signed-in user's company) are removed: their
        /// pages are priced from their source again.
        /// </summary>
        private object ResetPriceSource(List<int> jobIds)
        {
            List<int> ids = CompanyJobIds(jobIds);
            ValidateResult result = _jobService.RemovePriceOverrides(ids, CurrentUser.UserName);
            return new { success = result.Success, count = ids.Count };
        }

        /// <summary>
        /// The price override form (asked for: a preview from the company's prices) or, posted for
        /// jobs (their ids, comma separated), the override set on them: their black-and-white and
        /// colour pages priced at the costs given.
        /// </summary>
        private ActionResult ResolveAnonymousPriceOverrideView(PriceOverrideViewModel model, bool isGet = false)
        {
            if (isGet || string.IsNullOrEmpty(model.JobIds))
                return PartialView("_PriceOverride", model);
            if (!ModelState.IsValid)
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) });

            List<int> ids = CompanyJobIds(model.JobIds.Split(',').Select(x => { int i; int.TryParse(x, out i); return i; }));
            ValidateResult result = _jobService.UpdatePriceOverrides(ids, model.BWCost, model.ColorCost, CurrentUser.UserName);
            return Json(new { success = result.Success, count = ids.Count });
        }

        /// <summary>
        /// Those of the jobs that are the signed-in user's company's.
        /// </summary>
        private List<int> CompanyJobIds(IEnumerable<int> jobIds)
        {
            int companyId = CurrentUser.SelectedCompanyId;
            return (jobIds ?? new List<int>()).Where(id => { Job job = _jobService.GetJob(id); return job != null && job.CompanyId == companyId; }).ToList();
        }

        private bool ParseUserOrGroupId(string value, out int userId)
        {
            var splitargs = value.Split('_');
            return int.TryParse(splitargs.LastOrDefault(), out userId) && splitargs.FirstOrDefault() == "users";
        }

        /// <summary>
        /// The job's name is its document name.
        /// </summary>
        private ValidateResult UpdateJobName(Job toUpdate, string name) => UpdateJob(toUpdate, j => j.DocumentName = name);
        private ValidateResult UpdateJobUser(Job toUpdate, int userId) => UpdateJob(toUpdate, j => j.UserId = userId);
        private ValidateResult UpdateJobGroup(Job toUpdate, int groupId) => UpdateJob(toUpdate, j => j.GroupId = groupId);
        private ValidateResult UpdateJobColor(Job toUpdate, int colorPages) => UpdateJob(toUpdate, j => j.ColorPages = colorPages);
        private ValidateResult UpdateJobBlackWhite(Job toUpdate, int bwPages) => UpdateJob(toUpdate, j => j.BWPages = bwPages);

        /// <summary>
        /// The job, changed as given, is saved under the signed-in user's name.
        /// </summary>
        private ValidateResult UpdateJob(Job toUpdate, Action<Job> change)
        {
            change(toUpdate);
            toUpdate.UserModified = CurrentUser.UserName;
            return _jobService.UpdateJob(toUpdate);
        }

        /// <summary>
        /// The job's value of the custom field at the position (its list position) becomes the
        /// value of the id given.
        /// </summary>
        private ValidateResult UpdateJobCustomField(Job toUpdate, int fieldPosition, string value)
        {
            int valueId;
            CustomFieldValue fieldValue = int.TryParse(value, out valueId) ? _customFieldService.GetFieldValue(valueId) : null;
            CustomField field = fieldValue == null ? null : _customFieldService.GetField(fieldValue.FieldId);
            if (field == null || field.ListPosition != fieldPosition)
                throw new ArgumentOutOfRangeException("value");
            toUpdate.UserModified = CurrentUser.UserName;
            return _jobService.UpdateJobCustomFields(toUpdate, new List<CustomFieldValue> { fieldValue });
        }

        /// <summary>
        /// The job's custom field values become those given (by their ids; one a field, the field at
        /// its position), read again from the field's values; none (null) clears them.
        /// </summary>
        private ValidateResult UpdateCustomFields(int jobId, List<CustomFieldValue> values)
        {
            Job toUpdate = _jobService.GetJob(jobId);
            if (toUpdate == null || toUpdate.CompanyId != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("ownerId");
            List<CustomFieldValue> stored = values?.Select(v => _customFieldService.GetFieldValue(v.ValueId)).ToList();
            if (stored != null && stored.Where((v, i) => v == null || _customFieldService.GetField(v.FieldId)?.ListPosition != values[i].CustomField.Position).Any())
                throw new ArgumentOutOfRangeException("fields");
            toUpdate.UserModified = CurrentUser.UserName;
            return _jobService.UpdateJobCustomFields(toUpdate, stored);
        }
#if JOB_SEARCH_OTHER_VERSION

        private IndexViewModel GetIndexViewModel(int jobId)
        {
            IndexViewModel model;

            var hardwareCounterList = new Dictionary<string, int>();

            var job = _jobService.GetJob(jobId);
            if (job == null || job.CompanyID != CurrentUser.SelectedCompanyId)
                throw new ArgumentOutOfRangeException("jobId");

            var printer = _printerService.GetPrinter(job.PrinterID);
            hardwareCounterList.Add("Printer Duplex", printer.DuplexCount);
            hardwareCounterList.Add("Printer Simplex", printer.SimplexCount);
            hardwareCounterList.Add("Printer Color", printer.ColorCount);
            hardwareCounterList.Add("Printer Black", printer.BlackCount);
            var worktstation = _hostService.GetHost(job.WorkstationID);
            hardwareCounterList.Add("Workstation Duplex", worktstation.DuplexCount);
            hardwareCounterList.Add("Workstation Simplex", worktstation.SimplexCount);
            hardwareCounterList.Add("Workstation Color", worktstation.ColorCount);
            hardwareCounterList.Add("Workstation Black", worktstation.BlackCount);
            if (worktstation.EnableExportAccess)
            {
                var exportAccess = _exportAccessService.GetExportAccess(worktstation.HostID);
                hardwareCounterList.Add("Export Duplex", exportAccess.DuplexCount);
                hardwareCounterList.Add("Export Simplex", exportAccess.SimplexCount);
                hardwareCounterList.Add("Export Color", exportAccess.ColorCount);
                hardwareCounterList.Add("Export Black", exportAccess.BlackCount);
            }

            var cfValues = new List<ViewModels.Company.CustomFieldValueViewModel>();
            var allCustomFieldValues = _customFieldValueService.ListCustomFieldValuesForOwner(CurrentUser.SelectedCompanyId);

            foreach (var customFieldValue in allCustomFieldValues)
            {
                cfValues.Add(new ViewModels.Company.CustomFieldValueViewModel()
                {
                    Label = customFieldValue.Label,
                    ListValues = allCustomFieldValues.Where(x => x.CustomField.Position == customFieldValue.CustomField.Position)
                                .Select(x => new ViewModels.Company.CustomFieldListItemValueViewModel()
                                {
                                    CustomFieldValue = x.CustomField.Name,
                                    ParentValue = null,
                                    ValueID = x.CustomFieldValueID,
                                    ParentID = null
                                }).ToList()
                });
            }

            var submittedByUser = _userService.GetUser(job.UserName);
            var submittedByGroup = _groupService.FindGroupsForUser(submittedByUser.UserID).Select(g => new GroupListItem()
            {
                Id = g.GroupID,
                Name = g.GroupName
            }).SingleOrDefault();

            model = new IndexViewModel()
            {
                Job = new JobViewModel()
                {
                    ID = job.JobID,
                    Name = job.GetXMLJobProperty("DocumentName") != null ? job.GetXMLJobProperty("DocumentName").ToString() : job.JobName,
                    UserName = job.UserName,
                    UserId = job.UserID,
                    GroupName = job.GroupName,
                    GroupId = job.GroupID,
                    Duplex = job.DuplexCount,
                    Simplex = job.SimplexCount,
                    Black = job.BlackAndWhite,
                    Colour = job.Color,
                    Cost = job.Cost,
                    Custom_1 = job.GetCustomFieldValue("Custom_1"),
                    Custom_1Id = job.CustomFieldValues.First().ValueID,
                    Custom_2 = job.GetCustomFieldValue("Custom_2"),
                    Custom_2Id = job.CustomFieldValues.First().ValueID,
                    Custom_3 = job.GetCustomFieldValue("Custom_3"),
                    Custom_3Id = job.CustomFieldValues.First().ValueID,
                    Custom_4 = job.GetCustomFieldValue("Custom_4"),
                    Custom_4Id = job.CustomFieldValues.First().ValueID,
                    HardwareCounters = hardwareCounterList,
                    JobType = job.JobType,
                    JobStatus = job.JobStatus,
                    CostingType = job.CostingType,
                    Printer = job.PrinterName,
                    Workstation = job.JobType == ViewModels.Job.JobType.COPIER ? job.GetXMLJobProperty("xmldata://DEVOPTS/DEVOPTS/DEVINFO/DEVICEALIAS").ToString() : job.Workstation,
                    DateCreated = job.DateCreated,
                    CustomFields = cfValues,
                    SubmittedByUsername = submittedByUser.UserName,
                    SubmittedByUserId = submittedByUser.UserID,
                    SubmittedByGroupName = submittedByGroup.Name,
                    SubmittedByGroupId = submittedByGroup.Id,
                    ImgUrl = "/Content/img/icon_generic.png"
                }
                ,
                Search = new JobSearch(Request.Params)
            };

            return model;
        }

#endif
        #endregion Private Methods
    }
}
