using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Attributes;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.ViewModels;
using BrareTra.RALNOTEC.Services;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.Semantics;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Security;
using CreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.JobDataView.CreateViewModel;
using EditViewModel = BrareTra.RALNOTEC.Web.ViewModels.JobDataView.EditViewModel;

namespace BrareTra.RALNOTEC.Web.Controllers {
    /// <summary>
    /// The signed-in user's job data views (column sets for the job grid): create (a name, the
    /// columns of another view to start from), copy, list, rename, delete, and the columns added,
    /// removed, moved and sorted; a view's grid page of jobs. ChangeOrder's read of all job columns
    /// stays inside #if JOB_DATA_VIEW_OTHER_VERSION (README).
    /// </summary>
    public class JobDataViewController : InlineUpdateController {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>The row version a created view's form answers with (CreateViewModel.NewRowVersion).</summary>
        private static readonly byte[] CreateSuccess = { 1 };
        private readonly IJobDataViewService jobDataViewService;
        private readonly IJobColumnService jobColumnService;
        private readonly IJobSearchService jobSearchService;
        private readonly IPrinterService printerService;

        public JobDataViewController(
            IJobDataViewService jobDataViewService,
            IJobSearchService jobSearchService,
            IPrinterService printerService,
             IJobColumnService jobColumnService
        ) {
            this.jobDataViewService = jobDataViewService;
            this.jobColumnService = jobColumnService;
            this.jobSearchService = jobSearchService;
            this.printerService = printerService;
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult Index() {
            jobColumnService.EnsureDefaultColumnsAreSet();

            var viewModel = new ListViewModel
            {
                AssignedUsers = jobDataViewService.GetAssignedUsers(),
                UnassignedUsers = jobDataViewService.GetUnassignedUsers()
            };

            return View(viewModel);
        }


        public ActionResult MyDataViews() {
            var viewModel = new ListViewModel
            {
                AssignedUsers = jobDataViewService.GetAssignedUsers("AssignedUserId = " + CurrentUser.UserID.ToString()),
                DataViews = jobDataViewService.GetAllDataViewsForUser(User.IntId()),
                UnassignedUsers = new List<BrareTra.RALNOTEC.Models.User>()
            };

            return View(viewModel);
        }


        /// <summary>
        /// The grid page of a data view: the jobs (printer and its site, computer, date and time
        /// printed), newest first; a user who may not manage job accounting sees only their own.
        /// </summary>
        [HttpGet]
        public ActionResult JobDataViewList(int jobDataViewId, PagingInfo pagingInfo, NavigationHeaders nav = NavigationHeaders.Reporting) {
            var criteria = new JobSearchCriteria { UserId = User.HasAnyPolicy(PAPolicies.CanManageJobAccounting) ? (int?)null : User.IntId() };
            var columns = new[] { "DeviceId", "ComputerName", "DatePrinted" }
                .Select(key => new JobColumn { ColumnKey = key, SortDirection = key == "DatePrinted" ? PASortDirection.Descending : PASortDirection.None }).ToList();
            int totalJobs;
            var rows = jobSearchService.SearchDetail(criteria, columns, pagingInfo, out totalJobs).Select(job => {
                Printer printer = printerService.GetPrinterById(Convert.ToInt32(job["DeviceId"]));
                DateTime printed = Convert.ToDateTime(job["DatePrinted"]);
                return new JobDataViewListViewModel {
                    Id = job.JobId ?? 0, Printer = printer == null ? null : printerService.GetPrinterDisplayName(printer), Site = printer?.Location,
                    Computer = Convert.ToString(job["ComputerName"]), DateCreated = printed.ToShortDateString(), TimeCreated = printed.ToShortTimeString(),
                    OptionsString = jobDataViewId.ToString()
                };
            }).ToList();

            return View(new JobDataViewWebGridPage { JobDataViewId = jobDataViewId, NavigationArea = nav, Info = pagingInfo, Items = rows, TotalItemCount = totalJobs });
        }


        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value) {
            JobDataView jobDataViewToUpdate = jobDataViewService.GetJobDataView(id);

            switch (name) {
                case "Name":
                    jobDataViewToUpdate.Name = value;
                    break;
                case "Description":
                    jobDataViewToUpdate.Description = value;
                    break;
            }

            jobDataViewToUpdate.UserModified = User.Identity.Name;
            ValidateResult result = jobDataViewToUpdate.UserId == CurrentUser.UserID ? jobDataViewService.Update(jobDataViewToUpdate) : new ValidateResult(false, "Not found");

            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) }, JsonRequestBehavior.AllowGet);
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create(NavigationHeaders navigation) {
            CreateViewModel viewModel = new CreateViewModel {
                JobDataView = new JobDataView {
                    IsPublic = false
                },
                NavigationId = (int)navigation,
                NavigationRowVersion = new byte[0]
            };

            viewModel.JobDataView.JobDataViewUsers.Add(new JobDataViewUser { UserId = CurrentUser.UserID, User = CurrentUser });

            return View("Create", viewModel);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate) {
            CreateViewModel viewModel = toCreate;

            if (ModelState.IsValidField("JobDataView.Name")) {
                viewModel.JobDataView.CreatedByUser = this.CurrentUser;
                viewModel.NewId = jobDataViewService.CreateJobDataView(toCreate, viewModel.JobDataView, 0, User.Identity.Name);
                viewModel.NewRowVersion = CreateSuccess;
                viewModel.JobDataView.BelongsTo = CurrentUser;
                viewModel.JobDataView.BelongsToId = CurrentUser.UserID;

                jobColumnService.EnsureDefaultColumnsAreSet();
            }

            return View(viewModel);
        }

        [HttpGet]
        public ActionResult Edit(int id) {
            return View("Edit", this.GetEditViewModel(id));
        }

        [HttpGet]
        public ActionResult MyDataViewsEdit(int id) {
            return View("MyDataViewsEdit", this.GetEditViewModel(id));
        }

        [HttpPost]
        [AjaxOnly]
        public ActionResult DeleteJobDataView(int id) {
            jobDataViewService.DeleteJobDataView(this.CurrentUser, id);
            
            return Json(new { success = true }, "text/json", JsonRequestBehavior.AllowGet);
        }

        private EditViewModel GetEditViewModel(int id) {
            var jobDataView = jobDataViewService.GetJobDataView(id);
            var selectableJobDataView = jobDataViewService.GetJobDataViewForEdit(id);

            EditViewModel viewModel = new EditViewModel() {
                JobDataView = jobDataView,
                SelectableJobDataView = selectableJobDataView,
                JobDataViewId = jobDataView.JobDataViewId,
                Name = jobDataView.Name,
                UserId = jobDataView.UserId,
                UserModified = jobDataView.UserModified,
                DateModified = jobDataView.DateModified,
                JobColumns = jobDataView.JobColumns.Select(c => new JobColumnViewModel {
                    ColumnKey = c.ColumnKey, DisplayName = c.DisplayName, SortDirection = c.SortDirection, CustomFieldId = c.CustomFieldId, ColumnType = c.ColumnType, CanTotal = c.IsTotalable
                }).ToList(),
                NavigationId = 0
            };

            viewModel.JobDataView.DateModified = DateTime.Now;

            return viewModel;
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ManageColumns(int jobDataViewId) {
            JobDataView thisView = jobDataViewService.GetJobDataView(jobDataViewId);
            JobColumnSettings settings = JobColumnSettings.Fetch(jobDataViewId);

            ManageColumnsViewModel viewModel = new ManageColumnsViewModel() {
                JobDataView = jobDataViewService.GetJobDataView(jobDataViewId),
                ColumnsInUse = settings.Columns.Where((jc) => jc.IsColumnInUse)
                    .OrderBy((jc) => jc.ColumnOrder).Select((jc) => new JobColumnViewModel() {
                        Column = jc,
                        Name = jc.Settings.GetJobColumnName(
                            thisView.CreatedByUser.FullName,
                            jc.HeaderText
                        ),
                        ReadableName = jc.Settings.GetReadableName(
                            thisView.CreatedByUser.FullName,
                            jc.HeaderText
                        )
                    }),
                ColumnsAvailable = settings.Columns.Where((jc) => !jc.IsColumnInUse)
                    .OrderBy((jc) => jc.Settings.GetReadableName(
                            thisView.CreatedByUser.FullName,
                            jc.HeaderText
                        )
                    ).Select((jc) => new JobColumnViewModel() {
                        Column = jc,
                        Name = jc.Settings.GetJobColumnName(
                            thisView.CreatedByUser.FullName,
                            jc.HeaderText
                        ),
                        ReadableName = jc.Settings.GetReadableName(
                            thisView.CreatedByUser.FullName,
                            jc.HeaderText
                        )
                    })
            };

            return View(viewModel);
        }

        [AjaxOnly]
        [HttpPost]
        public void ChangeOrder(int jobDataViewId, int currentIndex, string orderAction) {
#if JOB_DATA_VIEW_OTHER_VERSION
            JobColumnSettings settings = JobColumnSettings.Fetch(jobDataViewId);
#endif
            PAOrderChangeType orderChangeType;

            switch (orderAction) {
                case "Up":
                    orderChangeType = PAOrderChangeType.MoveUp;
                    break;
                case "Down":
                    orderChangeType = PAOrderChangeType.MoveDown;
                    break;
                case "Far-Left":
                    orderChangeType = PAOrderChangeType.ToFirst;
                    break;
                case "Far-Right":
                    orderChangeType = PAOrderChangeType.ToLast;
                    break;
                default:
                    throw new Exception("Unknown order Action " + orderAction);
            }

            jobDataViewService.UpdateColumnOrder(jobDataViewId, currentIndex, orderChangeType);
        }

        [AjaxOnly]
        [HttpPost]
        public void RemoveColumn(int jobDataViewId, int indexToRemove) {
            jobDataViewService.RemoveColumn(jobDataViewId, indexToRemove);
        }

        [AjaxOnly]
        [HttpPost]
        public void AddColumn(int jobDataViewId, string columnName) {
            // a column of the job search by its key (JobListQueryBuilder), unsorted
            jobDataViewService.AddColumn(jobDataViewId, new JobColumn { ColumnKey = columnName, DisplayName = columnName, SortDirection = PASortDirection.None });
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CopyJobDataView(int jobDataViewId, NavigationHeaders navigation) {
            JobDataView jobDataViewToCopy = jobDataViewService.GetJobDataView(jobDataViewId);

            JobDataView newJobDataView = jobDataViewService.GetJobDataViewDefinition();
            newJobDataView.IsPublic = jobDataViewToCopy.IsPublic;
            newJobDataView.DateCreated = DateTime.UtcNow;
            newJobDataView.LoggedOnUser = CurrentUser;
            newJobDataView.DateModified = DateTime.Now;
            newJobDataView.BelongsTo = CurrentUser;
            newJobDataView.BelongsToId = CurrentUser.UserID;
            newJobDataView.Name = jobDataViewToCopy.Name;
            newJobDataView.Description = jobDataViewToCopy.Description;

            foreach (JobDataViewUser jdvu in jobDataViewToCopy.JobDataViewUsers) {
                newJobDataView.JobDataViewUsers.Add(new JobDataViewUser() {
                    UserId = jdvu.UserId
                });
            }

            // the form copies the columns of the view it names (Create)
            CreateViewModel viewModel = new CreateViewModel {
                JobDataView = newJobDataView,
                CopyFromId = jobDataViewId,
                TopLevelNavigation = navigation
            };

            return View("Create", viewModel);
        }

        
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult ChangeSortDirection(int jobDataViewId, PASortDirection sortDirection, int columnIndex) {
            ValidateResult result = jobDataViewService.UpdateColumnSortDirection(jobDataViewId, sortDirection, columnIndex);

            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) }, JsonRequestBehavior.AllowGet);
        }


        [HttpGet]
        public ActionResult TypeaheadJobColumnSearch(int id, string searchTerm = "") {
            List<object> result = new List<object>();
            List<JobColumn> jobColumns = jobColumnService.Search(searchTerm);

            result.AddRange(jobColumns.Select(c => new {
                id = c.Id,
                text = c.ReadableName,
                jobColumn = new JobColumnViewModel {
                    Column = c,
                    Name = c.Settings.GetJobColumnName(
                        CurrentUser.FullName,
                        c.HeaderText
                    ),
                    ReadableName = c.Settings.GetReadableName(
                        CurrentUser.FullName,
                        c.HeaderText
                    )
                }
            }));
            var sampleArray = result.ToArray();
            return Json(sampleArray, JsonRequestBehavior.AllowGet);
        }
    }
}
