#pragma warning disable 1591
#pragma warning disable 618
#region Imports

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
#if CUSTOM_FIELD_IMPORT_RECORDS
using AutoMapper;
using AutoMapper.QueryableExtensions;
#endif
using Microsoft.CSharp.RuntimeBinder;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
#if CUSTOM_FIELD_IMPORT_RECORDS
using BrareTra.RALNOTEC.Logic;
using BrareTra.RALNOTEC.Logic.Tools;
#endif
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
#if CUSTOM_FIELD_IMPORT_RECORDS
using BrareTra.RALNOTEC.Tasks.Schedulers;
using BrareTra.RALNOTEC.Tasks.Tools;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
#endif
using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
#if CUSTOM_FIELD_IMPORT_RECORDS
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
#endif
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
#if CUSTOM_FIELD_IMPORT_RECORDS
using BrareTra.RALNOTEC.Web.ViewModels.ValidationSetConfig;
#endif
using BrareTra.Web.Infrastructure;
#if CUSTOM_FIELD_IMPORT_RECORDS
using BrareTra.Web.Infrastructure.Menu;
#endif

#endregion

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageCustomFields, RequireFeature = PALicenseFeatures.Suite)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This controller is allowed to be big.")]
    public partial class CustomFieldImportExportController : BaseTaskController
    {
        private readonly ICustomFieldImportExportService _service;
        private readonly ICustomFieldService _customFieldService;
        private readonly ISettingsRetrieveService _settingsService;

        #region Constructor, Controller Actions

        /// <summary>
        /// Both services are required; task, settings and notification services go to the base
        /// controller.
        /// </summary>
        public CustomFieldImportExportController(
            ICustomFieldImportExportService service,
            ICustomFieldService customFieldService,
            IPATaskService taskService, ISettingsRetrieveService settingsService, INotifyTaskService notifyService) : base(taskService, notifyService, settingsService)
        {
            Contract.Requires(service != null);
            Contract.Requires(customFieldService != null);

            _service = service;
            _customFieldService = customFieldService;
            _settingsService = settingsService;
        }

        [HttpGet]
        public ActionResult Index()
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            // The manage page lists every export, plus the custom fields split by source type into
            // reportable fields and user fields.
            CustomFieldExportManagePageViewModel viewModel = new CustomFieldExportManagePageViewModel
            {
                Exports = _service.GetExports().Select(export => Mapper.Map<CustomFieldExportListItemViewModel>(export)).ToList(),
                Reportables =
                                                                 _customFieldService.GetCustomFields(f => f.SourceType == PACustomFieldType.Reportable),
                Users = _customFieldService.GetCustomFields(f => f.SourceType == PACustomFieldType.User)
            };

            return View(viewModel);
#else
            // This version's manage page: the stored imports and exports (task definitions) with
            // their latest runs.
            var fields = _customFieldService.GetAllFields();
            return View(new IndexViewModel
            {
                Imports = new ImportListItemMapper(_customFieldService, fields).MapToModel(_service.ListImportersWithStatus()),
                Exports = new ExportListItemMapper(_customFieldService, fields).MapToModel(_service.ListExportersWithStatus()),
                HasCustomFields = fields.Count > 0
            });
#endif
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult Delete(int id)
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            // An export is deleted only if its whole chain from task definition to work queue,
            // category and default task settings is present. If any link is null, an error comes
            // back and nothing is removed.
            CustomFieldExport export = _service.GetExport(id, include: src => src.TaskDefinition);
            if (export == null ||
                export.TaskDefinition.WorkQueue == null ||
                export.TaskDefinition.WorkQueue.WorkQueueCategory == null ||
                export.TaskDefinition.WorkQueue.WorkQueueCategory.DefaultTaskSettings == null)
            {
                return TaskErrResult();
            }

            _service.Remove(export);

            return Json(new AjaxResult
            {
                ResultStatus = AjaxResultStatus.Success,
                StatusMessage = Resources.Tasks.CustomFieldImportExport.Export.ManageExports.DeleteExport.Success
            });
#else
            // This version's imports and exports are task definitions; one call deletes either.
            ValidateResult result = _service.DeleteImporterExporter(id);
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
#endif
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateExport()
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            // The create page carries one exporter model per exporter type and one destination
            // model per destination type, so the client can switch between them without another
            // request.
            CreateExportViewModel viewModel = new CreateExportViewModel(_settingsService);

            // build and add our Exporter ViewModels 
            var reportableExporter = BuildExporterViewModel(PACustomFieldExporterType.ReportableCsv);
            // With no field list and no existing field, the helper leaves PACustomField exactly as
            // the builder set it.
            ExporterViewModelSetupHelper(reportableExporter);
            viewModel.ReportableExporter = reportableExporter;
            var userExporter = BuildExporterViewModel(PACustomFieldExporterType.UserCsv);
            ExporterViewModelSetupHelper(userExporter);
            viewModel.UserExporter = userExporter;

            // build and add our Destination ViewModels
            viewModel.Ftp = DestinationViewModelSetupHelper(BuildExportDestinationViewModel(PAExportDestinationType.Ftp));
            viewModel.Email = DestinationViewModelSetupHelper(BuildExportDestinationViewModel(PAExportDestinationType.Email));

            return View(viewModel);
#else
            // This version's create form: a name, the exporter kind, the field it writes and the
            // network folder its file goes to; the fields to choose from go to the view.
            return View(_customFieldService.GetAllFields());
#endif
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
#if CUSTOM_FIELD_IMPORT_RECORDS
        public ActionResult CreateExport(CreateExportViewModel viewModel,
            PACustomFieldExporterType exporterType, PAExportDestinationType destinationType)
        {
#else
        public ActionResult CreateExport(PACustomFieldExporterType exporterType, PAExportDestinationType destinationType)
        {
#endif
#if CUSTOM_FIELD_IMPORT_RECORDS
            // These contracts run before the ModelState check, so a missing Exporter or
            // Destination is never caught by model validation here.
            Contract.Requires(viewModel != null);
            Contract.Requires(viewModel.Exporter != null);
            Contract.Requires(viewModel.Destination != null);

            if (!ModelState.IsValid) return TaskErrResult(null);

            // The export is scheduled here, and the start view is shown with this run's status id.
            int taskStatusId = _taskService.Schedule(viewModel.Exporter, viewModel.Destination);
            ViewBag.TaskId = viewModel.Exporter.ExportId;

            return View("AjaxOperationStart", (object)new { TaskStatusId = taskStatusId, Redirect = Url.Action("EditExport", new { id = viewModel.Exporter.ExportId }) });
#else
            // This version's form model reads its exporter kind through its exporter view model, so
            // it is made with the posted kind's before the form (the name) is bound into it.
            var viewModel = new CreateExportViewModel { ExporterViewModel = ExporterFactory.CreateViewModel(exporterType) };
            TryUpdateModel(viewModel);

            // The exporter is a stored task: the kind's exporter with the posted field (Export.*)
            // and the network folder its file goes to (Export.Destination.*), stored through the
            // import/export service and then run by ExportStart.
            BaseCustomFieldExporter export = ExporterFactory.CreateDomainModel(exporterType);
            var destination = new FileExportDestinationNetworkFolder();
            TryUpdateModel(export, "Export", new[] { "FieldId", "SendEmailNotification" });
            TryUpdateModel(destination, "Export.Destination", new[] { "UNCPath", "Username" });
            export.Name = viewModel.Name;
            export.Destination = destination;
            export.CreatorName = User.Identity.Name;

            if (destination.DestinationType != destinationType)
                ModelState.AddModelError("destinationType", "This export does not deliver its file to that destination.");
            ValidateResult result = ModelState.IsValid ? _service.CreateExporter(export) : new ValidateResult();
            if (!ModelState.IsValid || !result.Success)
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).Concat(result.Errors.Select(e => e.Message)) });

            return RedirectToAction("ExportStart", new { exportId = export.TaskId, redirect = true });
#endif
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ChangeExporterConfig(int id)
        {
            BaseCustomFieldExporter export = _service.GetExporter(id);

            // Only a schedulable export can have its exporter changed. Anything else gets an error
            // dialog.
            if (export == null || !export.IsSchedulable)
                return TaskErrDialog(AjaxFormErrorTypeEnum.EditExportCannotChangeExporter);

            EditExportViewModel viewModel = new EditExportInlineMapper().MapToModel(export);
            var exporter = BuildExporterViewModel(export.ExportType, export);
            ExporterViewModelSetupHelper(exporter);
            viewModel.ExporterViewModel = exporter;

            return PartialView("_ExportEditExporterType", viewModel);
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult ChangeExporterConfig(EditExportViewModel toUpdate, PACustomFieldExporterType exporterType,
            PAExportDestinationType destinationType, bool confirmedSchedulableChange = false)
        {
            BaseCustomFieldExporter export = _service.GetExporter(toUpdate.ExportId);
            // A schedulable export needs the client to confirm the change first. Without that
            // flag, nothing is updated.
            if (export == null || (export.IsSchedulable && !confirmedSchedulableChange))
                return TaskErrResult(null);

            _service.UpdateExportExporter(toUpdate.ExportId, exporterType);

            // A non-schedulable export sends the client back to the create page. A schedulable one
            // goes to its edit page with a "msg" flag in the query string.
            string url = Url.Action("CreateExport");
            if (export.IsSchedulable)
                url = string.Format("{0}?{1}", Url.Action("EditExport", new { id = export.Id }),
                        WebUtility.ParameterToQueryString("msg", "exportExporterChanged"));

            return Json(new AjaxResult
            {
                ResultStatus = AjaxResultStatus.Success,
                StatusMessage = Resources.Services.Tasks.CustomFieldImportExport.ManageExports.ChangeExportExporter.Success,
                PartialId = url
            });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult DestinationConfig(PAExportDestinationType destinationType)
        {
            return PartialView("_ExportDestinationConfig", BuildExportDestinationViewModel(destinationType, false));
        }

        [HttpGet]
        public ActionResult EditExport(int id)
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            CustomFieldExport export = _service.GetExport(id, include: src => src.TaskDefinition);

            // Missing or non-schedulable exports cannot be edited, so the user goes back to the
            // list.
            if (export == null || !export.TaskDefinition.IsSchedulable)
                return RedirectToAction("Index");

            EditExportViewModel viewModel = Mapper.Map<EditExportViewModel>(export);
            var exporter = BuildExporterViewModel(export.ExporterType, export);
            ExporterViewModelSetupHelper(exporter);
            viewModel.Exporter = exporter;

            return View("EditExport", viewModel);
#else
            // This version's export is its stored task: the view shows its settings.
            BaseCustomFieldExporter export = _service.GetExporter(id);
            if (export == null || !export.IsSchedulable)
                return RedirectToAction("Index");

            return View("EditExport", export);
#endif
        }

        /// <summary>
        /// The file of an export's latest run (the list's ExportListButtonsColumn): a Download
        /// destination keeps it in the run's payload folder.
        /// </summary>
        [HttpGet]
        public ActionResult Download(int id)
        {
            PATaskStatus run = _service.GetExporterWithStatus(id)?.Status;
            string folder = run == null ? null : Path.Combine(_settingsService.GetTaskSettings().PayloadDirectoryPath, run.TaskStatusId.ToString());
            string file = folder != null && Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault() : null;
            if (file == null)
                return HttpNotFound();
            return File(file, MimeMapping.GetMimeMapping(file), Path.GetFileName(file));
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ExporterConfig(PACustomFieldExporterType exporterType, int fieldId)
        {
            var exporterViewModel = BuildExporterViewModel(exporterType);
            // This version's file format writes the one field chosen.
            exporterViewModel.PACustomField = GetViewModelListItemFieldsSelect(fieldId);
            return PartialView("_ExportExporterConfig", exporterViewModel);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ExportStart(int exportId, bool redirect = false)
        {
            Contract.Requires(exportId > 0);

            int taskStatusId = _taskService.Schedule(exportId);
            // Here ViewBag.TaskId holds the export id.
            ViewBag.TaskId = exportId;

            // With redirect the view gets the task status id and the edit page URL. Otherwise it
            // gets the status partial and a stop URL bound to this run. The object cast gives both
            // branches of the conditional a common type.
            return View("AjaxOperationStart", redirect
                ? (object)new { TaskStatusId = taskStatusId, Redirect = Url.Action("EditExport", new { id = exportId }) }
                : new AjaxResult()
                {
                    PartialId = Url.Action("ExportStatus", new { exportId }),
                    Data = new
                    {
                        TaskStatusId = taskStatusId,
                        StopUrl = Url.Action("ExportStop", new { exportId, taskStatusId })
                    }
                });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ExportStatus(int exportId)
        {
            int taskStatusId;
            bool repeatJob;

            // GetStatus fills in the latest status id and the repeat flag through its out
            // parameters.
            PATaskDefinition taskDefinition = _taskService.GetStatus(exportId, out taskStatusId, out repeatJob);

            ViewBag.TaskId = exportId;

            return View("AjaxOperationStatus", new AjaxOperationStatusOptions
            {
                TaskDefinition = taskDefinition,
                TaskStatusId = taskStatusId,
                RetryJobStartPartialId = Url.Action("ExportStart", new { exportId }),
                StopTaskPartialId = Url.Action("ExportStop", new { exportId, taskStatusId }),
                RepeatJob = repeatJob
            });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ExportStop(int exportId, int taskStatusId)
        {
            // The referrer is used only when Url.IsLocalUrl accepts it. Otherwise the user goes to
            // the export's edit page.
            string redirectUrl = HttpContext.Request.UrlReferrer != null &&
                                Url.IsLocalUrl(HttpContext.Request.UrlReferrer.ToString())
                ? Server.UrlDecode(HttpContext.Request.UrlReferrer.ToString())
                : Url.Action("EditExport", new { id = exportId });

            // Stop is passed both the export id and the run's status id.
            _taskService.Stop(exportId, taskStatusId);

            return View("AjaxOperationStop", (object)redirectUrl);
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateExportInline(int id, string name, string value)
        {
            if (string.IsNullOrWhiteSpace(name))
                return TaskErrResult();

            var export = _service.GetExporter(id);
            // Only the property called "Name" can be edited inline, and string.Equals matches it
            // case-sensitively. The caller must also pass the CanManageCustomFields check for this
            // export.
            if (export == null || !string.Equals(nameof(export.Name), name) || !CanManageExportReportable(export, PAPolicies.CanManageCustomFields))
                return TaskErrResult();

            return Json(SaveExportName(id, value));
        }

        #endregion

        #region Support Methods
        /// <summary>
        /// A new destination of the type for the export forms (create and edit alike).
        /// </summary>
        private static IExportDestination BuildExportDestinationViewModel(PAExportDestinationType destinationType, bool forEdit)
        {
            return JobExportController.CreateDestination(destinationType);
        }

        /// <summary>
        /// The view model of the file format, with the stored exporter's field and settings when
        /// one is given.
        /// </summary>
        private static BaseCustomFieldExporterViewModel BuildExporterViewModel(PACustomFieldExporterType exporterType, BaseCustomFieldExporter export = null)
        {
            BaseCustomFieldExporterViewModel viewModel = ExporterFactory.CreateViewModel(exporterType);
            if (export != null)
                viewModel.FieldId = export.FieldId;
            return viewModel;
        }

        /// <summary>
        /// Whether the signed-in user may change the export (holds the policy).
        /// </summary>
        private bool CanManageExportReportable(BaseCustomFieldExporter export, PAPolicies policy)
        {
            return RALNOTEC.Security.PrincipalExtensions.HasAnyPolicy(User, policy);
        }

        private AjaxResult SaveExportName(int id, string value)
        {
            _service.UpdateExportName(id, value);

            // The status is set to 200 explicitly, so the inline editor reads the save as a
            // success.
            Response.StatusCode = (int)System.Net.HttpStatusCode.OK;
            return (new AjaxResult
            { // OK
                ResultStatus = AjaxResultStatus.Success,
                PartialId = "#alert_box",
                StatusMessage = Resources.Messages.Inline_Saved
            });
        }

        /// <summary>
        /// PACustomField is mapped only when both a field list and an existing field are given. The
        /// contract requires that such a field be in the list.
        /// </summary>
        void ExporterViewModelSetupHelper(BaseCustomFieldExporterViewModel exporterViewModel,
            CustomField existingField = null, List<CustomField> fields = null)
        {
            Contract.Requires(exporterViewModel != null);
            // Either argument can be null, and then the membership check does not apply.
            Contract.Requires(fields == null || existingField == null || fields.Contains(existingField));

            if (fields != null && existingField != null)
                exporterViewModel.PACustomField = new ViewModels.CustomField.ListItemMapper().MapToModel(existingField);
        }
        #endregion

    }
}
