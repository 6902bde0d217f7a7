using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Reporting.Containers;
using BrareTra.RALNOTEC.Reporting.DataObjects;
using BrareTra.RALNOTEC.Reporting.Parameters;
using BrareTra.RALNOTEC.Reporting.SubReports;
using BrareTra.RALNOTEC.Reporting.Telerik.Sources;
using BrareTra.RALNOTEC.Reporting.Telerik.Templates;
using BrareTra.RALNOTEC.Reporting.Templates;
using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Telerik.Reporting;
using BrareTra.Web.Helpers;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Infrastructure.Interfaces;
using BrareTra.RALNOTEC.Security;


#if !DEBUG
using System.Web;
#endif
#if DEBUG
#endif
namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(
        RequirePolicy = PAPolicies.CanManageReports,
        RequireFeature = PALicenseFeatures.Analyze)]
    public class CannedReportController : BaseReportController
    {
        #region Members
        private readonly ICannedReportService _cannedReportService;
        private readonly ICompanyService _companyService;
        private readonly IPrinterService _printerService;
        private readonly IUserService _userService;
        private readonly IGroupService _groupService;
        #endregion //Members

        public CannedReportController(ICannedReportService cannedReportService, ICompanyService companyService,
            BrareTra.RALNOTEC.Tasks.IPATaskService taskService, INotifyTaskService notifyService, ISettingsRetrieveService settingsService,
            BrareTra.RALNOTEC.Services.Reporting.IReportTaskService reportTaskService, IReportService reportService,
            IPrinterService printerService, IUserService userService, IGroupService groupService)
            : base(taskService, notifyService, settingsService, reportTaskService, reportService)
        {
            _cannedReportService = cannedReportService;
            _companyService = companyService;
            _printerService = printerService;
            _userService = userService;
            _groupService = groupService;
        }

        #region Actions

        #region SubReport Actions

        [AjaxOnly]
        [HttpPost]
        public ActionResult AcceptParameterChanges(int subReportId)
        {
            return null;
        }

        [HttpGet]
        public ActionResult Build(int containerId)
        {
            // a build task of the container, run now by the task runner (README: where a canned build stops)
            return Build(containerId, ReportType.Canned, _cannedReportService.GetContainer(containerId)?.Name);
        }

        public void ChangeReportOrder(int reportId, string orderAction)
        {
            // First, Up, Down or Last: the list moves name the same steps
            _cannedReportService.UpdateReportOrder(reportId, (Reporting.Enums.ReportOrderChangeType)GetOrderActionEnumValue(orderAction));
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateCompositeContainer()
        {
            return ContainerForm("CreateCompositeContainer", new CreateCompositeContainerViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateCompositeContainer(
            CreateCompositeContainerViewModel containerViewModel)
        {
            var container = new CreateCompositeContainerFieldsMapper().MapToDomain(containerViewModel);
            container.IsComposite = true;
            return CreateContainer(container, "CreateCompositeContainer", containerViewModel);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateSubReport(int containerId)
        {
            return PartialView(new CreateSubReportViewModel { ContainerId = containerId, ReportTemplates = LoadList(), Parameters = new List<BaseReportParameterViewModel>() });
        }

        /// <summary>
        /// A sub report of the container on the chosen template, its parameters the template's defaults; the
        /// service refuses a template it does not hold (README: no part holds one).
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateSubReport(CreateSubReportViewModel viewModel)
        {
            var created = _cannedReportService.CreateReport(new CannedReport { ContainerId = viewModel.ContainerId, Name = viewModel.Title, XmlTemplateName = viewModel.SelectedReportTemplateResourceName });
            return ResultJson(created);
        }

        [HttpGet]
        public ActionResult CreateSubReportParameters(string templateId, int containerId)
        {
            return null;
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateSimpleContainer()
        {
            return ContainerForm("CreateSimpleContainer", new CreateSimpleContainerViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateSimpleContainer(
            CreateSimpleContainerViewModel createContainerViewModel)
        {
            return CreateContainer(new CreateSimpleContainerMapper().MapToDomain(createContainerViewModel), "CreateSimpleContainer", createContainerViewModel);
        }

        [HttpGet]
        public ActionResult CreateSimpleContainerParameters(string templateId)
        {
            return null;
        }

        [HttpPost]
        [AjaxOnly]
        public ActionResult DeleteContainer(int containerId)
        {
            var deleted = _cannedReportService.DeleteCannedReport(containerId);
            return ResultJson(deleted);
        }

        [HttpPost]
        [AjaxOnly]
        public ActionResult DeleteSubReport(int subReportId)
        {
            var deleted = _cannedReportService.DeleteReport(subReportId);
            return ResultJson(deleted);
        }

        [AjaxOrChildActionOnly]
        public ActionResult ContainerList(PagingInfo pagingInfo)
        {
            int total;
            var containers = new ContainerListItemMapper().MapToModel(_cannedReportService.GetContainers(pagingInfo, out total, User.IntId()));
            // the list's containers; a container here holds no services, users or resources
            ViewBag.selectedContainer = containers;
            ViewBag.selectedService = ViewBag.selectedUser = ViewBag.selectedResource = new List<ContainerListItemViewModel>();
            ViewBag.CannedReportList = LoadList();
            return View("ContainerList", new PA7WebGridPage { Info = pagingInfo, Items = containers, TotalItemCount = total });
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BulkDelete(string toDelete)
        {
            var errors = toDelete.Split(',').SelectMany(id => _cannedReportService.DeleteCannedReport(int.Parse(id)).Errors.Select(e => e.Message)).ToList();
            return Json(new { success = !errors.Any(), errors });
        }

        [HttpGet]
        public ActionResult EditContainer(int containerId)
        {
            // every container is edited on the simple container's form: its shared fields and template
            var container = _cannedReportService.GetContainer(containerId);
            if (container == null)
                return HttpNotFound();
            return ContainerForm("EditSimpleContainer", new EditSimpleContainerMapper().MapToModel(container));
        }

        /// <summary>
        /// The edit form's post (ASP EditSimpleContainer): its fields over the stored container's.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditSimpleContainer(int containerId)
        {
            var container = _cannedReportService.GetContainer(containerId);
            if (container == null)
                return HttpNotFound();
            var model = new EditSimpleContainerMapper().MapToModel(container);
            TryUpdateModel(model);
            new EditSimpleContainerMapper().MapToDomain(container, model);
            var updated = _cannedReportService.UpdateContainer(container);
            return updated.IsValid ? RedirectToAction("Index") : ContainerForm("EditSimpleContainer", model, updated);
        }

        [HttpGet]
        public ActionResult EditSubReport(int subReportId)
        {
            return null;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditSubReport(SubReportViewModel model)
        {
            return null;
        }

        [HttpGet]
        public ActionResult EditSubReportParameters(int subReportId)
        {
            return null;
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditSubReportParameters(SubReportViewModel model)
        {
            return null;
        }

        [HttpGet]
        public ActionResult Index(bool? showMineOnly = null)
        {
            ViewBag.ShowMineOnly = GetUpdateShowMineOnly(showMineOnly);
            return ContainerList(new PagingInfo());
        }

        [AjaxOrChildActionOnly]
        public ActionResult SubReportsList(int containerId)
        {
            var container = _cannedReportService.GetContainer(containerId);
            ViewBag.ContainerId = containerId;
            return PartialView(new SubReportListItemMapper().MapToModel((container?.CannedReports ?? new List<CannedReport>()).OrderBy(r => r.Sequence).ToList()));
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateCompositeContainerInline(int id, string name, string value)
        {
            return UpdateContainerInline(id, name, value);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateSubReportInline(int id, string name, string value)
        {
            var report = _cannedReportService.GetReport(id);
            var model = report == null ? null : new SubReportMapper(null).MapToModel(report);
            if (model == null || !UpdateApplicationModel(model, name, value))
                return Json(new { success = false, errors = new[] { string.Format("No sub report {0} with a field {1} of that value.", id, name) } });
            new SubReportMapper(null).MapToDomain(report, model);
            var updated = _cannedReportService.UpdateReport(report);
            return ResultJson(updated);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateSimpleContainerInline(int id, string name, string value)
        {
            return UpdateContainerInline(id, name, value);
        }

        #endregion //SubReport Actions
        #endregion //Actions

        #region Methods
        private JsonResult ResultJson(ValidateResult result)
        {
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }

        /// <summary>
        /// Sets a field the container forms share (EditContainerViewModel) and stores the container.
        /// </summary>
        private ActionResult UpdateContainerInline(int id, string name, string value)
        {
            var container = _cannedReportService.GetContainer(id);
            var model = container == null ? null : new EditSimpleContainerMapper().MapToModel(container);
            if (model == null || !UpdateApplicationModel(model, name, value))
                return Json(new { success = false, errors = new[] { string.Format("No container {0} with a field {1} of that value.", id, name) } });
            new EditSimpleContainerMapper().MapToDomain(container, model);
            var updated = _cannedReportService.UpdateContainer(container);
            return ResultJson(updated);
        }

        /// <summary>
        /// Stores a new container: the service creates it by its name; the form's other fields are then stored on it.
        /// </summary>
        private ActionResult CreateContainer(CannedReportContainer container, string viewName, EditContainerViewModel model)
        {
            var created = _cannedReportService.CreateDocument(container);
            if (created.IsValid)
            {
                container.ContainerId = created.SavedId;
                created = _cannedReportService.UpdateContainer(container);
            }
            return created.IsValid ? RedirectToAction("Index") : ContainerForm(viewName, model, created);
        }

        /// <summary>
        /// A container form (ASP CreateSimpleContainer, CreateCompositeContainer, EditSimpleContainer) with its lists: the templates,
        /// printers, users and printer groups; and the signed-in user's options it
        /// reads: this program limits no web user to printers, users or workstations.
        /// </summary>
        private ActionResult ContainerForm(string viewName, EditContainerViewModel model, ValidateResult result = null)
        {
            foreach (var error in result == null ? Enumerable.Empty<string>() : result.Errors.Select(e => e.Message))
                ModelState.AddModelError(string.Empty, error);
            int total;
            var printers = _printerService.Search(new PrinterSearchCriteria(), new PagingInfo { PageSize = int.MaxValue }, out total)
                .Select(p => new SelectListItem { Value = p.PrinterId.ToString(), Text = p.Name }).ToList();
            model.AvailableSubReportTemplates = LoadList().Select(t => new SelectListItem { Value = t.Id, Text = t.Name, Selected = t.Id == model.TemplateId }).ToList();
            model.AvailableEligiblePrinters = model.AvailableDistributionPrinters = printers;
            model.AvailableEligibleUsers = _userService.GetAll(false).Select(u => new SelectListItem { Value = u.UserId.ToString(), Text = u.DisplayName ?? u.NetworkName }).ToList();
            model.AvailableEligiblePrinterGroups = _groupService.List(PAGroupMembershipType.Printer).Select(g => new SelectListItem { Value = g.GroupId.ToString(), Text = g.Name }).ToList();
            Session[RuntimeSessionKey.User] = new WebUserOptions();
            return View(viewName, model);
        }

        List<SubReportTemplateListItemViewModel> LoadList()
        {
            return new SubReportTemplateListItemMapper().MapToModel(_cannedReportService.GetTemplates());
        }

        SubReportViewModel GetEditSubReportViewModel(int subReportId, bool isEditingWholeSubReport)
        {
            return null;
        }

        private void LoadSubReportEditFormObjects(SubReportViewModel viewModel,
            CannedReport subReportToEdit)
        {
        }

        private List<BaseReportParameterViewModel> LoadReportParameter(
            List<BaseReportParameterViewModel> viewParams,
            List<ReportParameter> reportParams)
        {
            return null;
        }

        #region Create Helper
        private void CreateSubReportGetMethodLogic(CreateSubReportViewModel viewModel)
        {
        }

        #endregion //Create Helper

        void ProcessAsConfigurator(List<BaseReportParameterViewModel> parameters)
        {
        }
        #endregion //Methods
    }
}
