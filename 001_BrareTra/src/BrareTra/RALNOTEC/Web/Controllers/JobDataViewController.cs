using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NLog;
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

namespace BrareTra.RALNOTEC.Web.Controllers {
    public class JobDataViewController : InlineUpdateController {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly IJobDataViewService jobDataViewService;
        private readonly IJobColumnService jobColumnService;

        public JobDataViewController(
            IJobDataViewService jobDataViewService,
             IJobColumnService jobColumnService
        ) {
            this.jobDataViewService = jobDataViewService;
            this.jobColumnService = jobColumnService;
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
                UnassignedUsers = new List<BrareTra.RALNOTEC.Models.User>()
            };

            return View(viewModel);
        }


        [HttpGet]
        public ActionResult JobDataViewList(NavigationHeaders nav) {
            return View(nav);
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

            jobDataViewService.UpdateJobDataView(jobDataViewToUpdate);

            return Json(new { success = true }, JsonRequestBehavior.AllowGet);
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create(NavigationHeaders navigation) {
            CreateViewModel viewModel = new CreateViewModel {
                JobDataView = new JobDataView {
                    IsPublic = false
                },
                NavigationId = navigation?.Id ?? 0,
                NavigationRowVersion = navigation?.NavigationRowVersion ?? new byte[0]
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
            JobColumnSettings settings = JobColumnSettings.Fetch(jobDataViewId);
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

            settings.ChangeColumnOrder(currentIndex + 1, currentIndex + 1, orderChangeType);
            jobDataViewService.EnsureColumnsInDatabase(jobDataViewId, settings);
        }

        [AjaxOnly]
        [HttpPost]
        public void RemoveColumn(int jobDataViewId, int indexToRemove) {
            JobColumnSettings settings = JobColumnSettings.Fetch(jobDataViewId);

            settings.RemoveColumn(jc => (jc.ColumnOrder - 1) == indexToRemove);
            jobDataViewService.EnsureColumnsInDatabase(jobDataViewId, settings);
        }

        [AjaxOnly]
        [HttpPost]
        public void AddColumn(int jobDataViewId, string columnName) {
            JobDataView thisView = jobDataViewService.GetJobDataView(jobDataViewId);
            JobColumnSettings settings = JobColumnSettings.Fetch(jobDataViewId);

            settings.AddColumnAtLast(jc => (jc.Settings.GetReadableName(
                    thisView.CreatedByUser.FullName,
                    jc.HeaderText
                ) == columnName));
            jobDataViewService.EnsureColumnsInDatabase(jobDataViewId, settings);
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

            CreateViewModel viewModel = new CreateViewModel {
                JobDataView = newJobDataView,
                NavigationId = navigation?.Id ?? 0,
                NavigationRowVersion = navigation?.NavigationRowVersion ?? new byte[0]
            };

            return View("Create", viewModel);
        }

        
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult ChangeSortDirection(int jobDataViewId, PASortDirection sortDirection, int columnIndex) {
            jobDataViewService.ChangeSortDirection(jobDataViewId, sortDirection, columnIndex);

            return Json(new { success = true }, JsonRequestBehavior.AllowGet);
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
