#pragma warning disable 1591
#pragma warning disable 618
#region Imports

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Web;
using System.Web.Mvc;
#if CUSTOM_FIELD_IMPORT_RECORDS
using AutoMapper;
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

#endregion

namespace BrareTra.RALNOTEC.Web.Controllers
{
    public partial class CustomFieldImportExportController
    {
        #region Change Importer

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ChangeImporterConfig(int id)
        {
            // Only a schedulable import can have its importer changed. Anything else gets an error
            // dialog.
            BaseCustomFieldImporter import = _service.GetImporter(id);

            if (import == null || !import.IsSchedulable)
                return TaskErrDialog(AjaxFormErrorTypeEnum.EditImportCannotChangeImporter);

            EditImportViewModel viewModel = new EditImportInlineMapper().MapToModel(import);
            var importer = BuildImporterViewModel(import.ImportType, import);
            ImporterViewModelSetupHelper(importer);
            viewModel.ImporterViewModel = importer;

            return PartialView("_ImportEditImporterType", viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult ChangeImporterConfig(EditImportViewModel toUpdate, PACustomFieldImporterType importerType,
            PAImportSourceType sourceType, bool confirmedSchedulableChange = false)
        {
            BaseCustomFieldImporter import = _service.GetImporter(toUpdate.ImportId);
            // A schedulable import needs the client to confirm the change first. Without that
            // flag, nothing is updated.
            if (import == null || (import.IsSchedulable && !confirmedSchedulableChange))
                return TaskErrResult(null);

            _service.UpdateImportImporter(toUpdate.ImportId, importerType);

            // A non-schedulable import goes back to the create page. A schedulable one goes to its
            // edit page with a "msg" flag in the query string.
            string url = Url.Action("CreateImport");
            if (import.IsSchedulable)
            {
                url = string.Format("{0}?msg=importImporterChanged", Url.Action("EditImport", new { id = import.Id }));
            }

            return Json(new AjaxResult
            {
                ResultStatus = AjaxResultStatus.Success,
                StatusMessage = Resources.Services.Tasks.CustomFieldImportExport.ManageImports.ChangeImportImporter.Success,
                PartialId = url
            });
        }
        #endregion

        #region Create Import


        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateImport()
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            // The create page carries one importer model per importer type and one source model
            // per source type: FTP, directory and uploaded template file.
            CreateImportViewModel viewModel = new CreateImportViewModel(_settingsService);

            // build and add Importer ViewModels 
            var importReportable = BuildImporterViewModel(PACustomFieldImporterType.ReportableCsv);
            // With no field list and no existing field, the helper leaves PACustomField unchanged.
            ImporterViewModelSetupHelper(importReportable);
            viewModel.ImportReportable = importReportable;
            var importUser = BuildImporterViewModel(PACustomFieldImporterType.UserCsv);
            ImporterViewModelSetupHelper(importUser);
            viewModel.ImportUser = importUser;

            // build and add Source ViewModels 
            viewModel.Ftp = SourceViewModelSetupHelper(BuildImportSourceViewModel(PAImportSourceType.Ftp));
            viewModel.Directory = SourceViewModelSetupHelper(BuildImportSourceViewModel(PAImportSourceType.Directory));
            viewModel.File = SourceViewModelSetupHelper(BuildImportSourceViewModel(PAImportSourceType.ImportTemplate));

            return View(viewModel);
#else
            // This version's create form: a name, the importer kind, the field it fills and the
            // network folder its files come from; the fields to choose from go to the view.
            return View(_customFieldService.GetAllFields());
#endif
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
#if CUSTOM_FIELD_IMPORT_RECORDS
        public ActionResult CreateImport(CreateImportViewModel viewModel, PACustomFieldImporterType importerType,
            PAImportSourceType sourceType)
        {
#else
        public ActionResult CreateImport(PACustomFieldImporterType importerType, PAImportSourceType sourceType)
        {
#endif
#if CUSTOM_FIELD_IMPORT_RECORDS
            // An invalid model returns a data-integrity error before any type or contract checks
            // run.
            if (!ModelState.IsValid) return TaskErrResult(PAErrorType.DataIntegrity);

            // require importer & source to be of the correct logical type
            Type expectedImporterType = viewModel.Import != null && viewModel.Import.Importer != null
                ? viewModel.Import.Importer.GetType().BaseType
                : BuildImporterViewModel(importerType).GetType();
            Type expectedSourceType = viewModel.Import != null && viewModel.Import.Source != null
                ? viewModel.Import.Source.GetType().BaseType
                : BuildImportSourceViewModel(sourceType).GetType();

            // These contracts run after the expected types are worked out, and the checks above
            // already tolerate a null Import.
            Contract.Requires(viewModel != null);
            Contract.Requires(viewModel.Import != null);
            Contract.Requires(viewModel.Import.Importer != null);
            Contract.Requires(viewModel.Import.Source != null);

            Contract.Requires(viewModel.Import.Importer.GetType().BaseType == expectedImporterType);
            Contract.Requires(viewModel.Import.Source.GetType().BaseType == expectedSourceType);


            // The import is scheduled here, and ImportStart schedules it again by import id after
            // the redirect.
            var id = _taskService.Schedule(viewModel.Import, viewModel.Import.Source);

            return RedirectToAction("ImportStart", new { importId = viewModel.Import.ImportId, redirect = true });
#else
            // This version's form model reads its importer kind through its importer view model, so
            // it is made with the posted kind's before the form (the name) is bound into it.
            var viewModel = new CreateImportViewModel { ImporterViewModel = ImporterFactory.CreateViewModel(importerType) };
            TryUpdateModel(viewModel);

            // The importer is a stored task: the kind's importer with the posted field and options
            // (Import.*) and the network folder its files come from (Import.Source.*), stored
            // through the import/export service and then run by ImportStart.
            BaseCustomFieldImporter import = ImporterFactory.CreateDomainModel(importerType);
            var source = new FileImportSourceNetworkFolder();
            TryUpdateModel(import, "Import", new[] { "FieldId", "OverrideExisting", "SetMissingInactive", "SendEmailNotification" });
            TryUpdateModel(source, "Import.Source", new[] { "UNCPath", "Username" });
            import.Name = viewModel.Name;
            import.Source = source;
            import.CreatorName = User.Identity.Name;

            if (!BaseCustomFieldImporter.GetValidSourceTypes(importerType).Contains(sourceType))
                ModelState.AddModelError("sourceType", "This importer does not read files from that source.");
            ValidateResult result = ModelState.IsValid ? _service.CreateImporter(import) : new ValidateResult();
            if (!ModelState.IsValid || !result.Success)
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).Concat(result.Errors.Select(e => e.Message)) });

            return RedirectToAction("ImportStart", new { importId = import.TaskId, redirect = true });
#endif
        }
        #endregion

        #region Edit Import

        [HttpGet]
        public ActionResult EditImport(int id)
        {
#if CUSTOM_FIELD_IMPORT_RECORDS
            CustomFieldImport import = _service.GetImport(id, include: src => src.TaskDefinition);

            // Missing or non-schedulable imports cannot be edited, so the user goes back to the
            // list.
            if (import == null || !import.TaskDefinition.IsSchedulable)
                return RedirectToAction("Index");

            EditImportViewModel viewModel = Mapper.Map<EditImportViewModel>(import);
            var importer = BuildImporterViewModel(import.ImporterType, import);
            ImporterViewModelSetupHelper(importer);
            viewModel.Importer = importer;

            return View("EditImport", viewModel);
#else
            // This version's import is its stored task: the view shows its settings.
            BaseCustomFieldImporter import = _service.GetImporter(id);
            if (import == null || !import.IsSchedulable)
                return RedirectToAction("Index");

            return View("EditImport", import);
#endif
        }
        #endregion

        #region CTAs (Describe Headers, Start Import, Import Status, Stop Import)

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ImporterConfig(PACustomFieldImporterType importerType, int fieldId)
        {
            var importViewModel = BuildImporterViewModel(importerType);
            // Each of this version's file formats fills the one field chosen.
            importViewModel.PACustomField = GetViewModelListItemFieldsSelect(fieldId);
            return PartialView("_ImportImporterConfig", importViewModel);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ImportStart(int importId, bool redirect = false)
        {
            Contract.Requires(importId > 0);

#if CUSTOM_FIELD_IMPORT_RECORDS
            CustomFieldImport import = _service.GetImport(importId, include: src => src.TaskDefinition);
            // Here ViewBag.TaskId holds the task definition id, not the import id.
            ViewBag.TaskId = import.TaskDefinitionId;
#else
            // The import is its stored task definition.
            ViewBag.TaskId = importId;
#endif

            // Only one branch of the conditional is evaluated, so Schedule runs once per request.
            return View("AjaxOperationStart", redirect
                ? (object)new { TaskStatusId = _taskService.Schedule(importId), Redirect = Url.Action("EditImport", new { id = importId }) }
                : new AjaxResult()
                {
                    PartialId = Url.Action("ImportStatus", new { importId = importId }),
                    Data = new
                    {
                        TaskStatusId = _taskService.Schedule(importId)
                    }
                });
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult ImportStart(TaskUploadAndRunViewModel model)
        {
            Contract.Requires(model != null);
            Contract.Requires(model.TaskId > 0);

            // A null TaskId becomes 0.
#if CUSTOM_FIELD_IMPORT_RECORDS
            CustomFieldImport import = _service.GetImport(model.TaskId ?? 0, include: src => src.TaskDefinition);
            ViewBag.TaskId = import.TaskDefinitionId;
#else
            // The import is its stored task: its id is the task's.
            BaseCustomFieldImporter import = _service.GetImporter(model.TaskId ?? 0);
            import.Id = import.TaskId;
            ViewBag.TaskId = import.TaskId;
#endif
            // If a file was uploaded, the import is scheduled with its stream. If not, the upload
            // dialog is shown so the user can provide a file.
            if (model.File != null)
            {
                int taskStatusId = _taskService.Schedule((model.TaskId ?? 0), model.File.InputStream);
                return View("AjaxOperationStart",
                    new AjaxResult
                    {
                        PartialId = Url.Action("ImportStatus", new { importId = import.Id }),
                        Data =
                            new
                            {
                                TaskStatusId = taskStatusId
                            }
                    });
            }
            else
            {
                // The column hints come from the shared ImportExport resources, not the custom
                // field ones.
                return View("ImportUploadDialog",
                    new ImportUploadDialogViewModel()
                    {
                        Column1Enumeration = "Column1Enumeration".GetResource("Web.Controllers.ImportExport"),
                        Column2Enumeration = "Column2Enumeration".GetResource("Web.Controllers.ImportExport"),
                        ImporterId = model.TaskId ?? 0
                    });
            }
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ImportUploadDialog(int importerId, bool redirect = false)
        {
            return View(new ImportUploadDialogViewModel()
            {
                Column1Enumeration = "Column1Enumeration".GetResource("Web.Controllers.ImportExport"),
                Column2Enumeration = "Column2Enumeration".GetResource("Web.Controllers.ImportExport"),
                ImporterId = importerId
            });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ImportStatus(int importId)
        {
            int taskStatusId;
            bool repeatJob;

            PATaskDefinition taskDefinition = _taskService.GetStatus(importId, out taskStatusId, out repeatJob);

            // Here ViewBag.TaskId holds the task definition id taken from the status.
            ViewBag.TaskId = taskDefinition.TaskId;

            return View("AjaxOperationStatus", new AjaxOperationStatusOptions
            {
                TaskDefinition = taskDefinition,
                TaskStatusId = taskStatusId,
                RetryJobStartPartialId = Url.Action("ImportStart", new { importId = importId }),
                StopTaskPartialId = Url.Action("ImportStop", new { importId = importId, taskStatusId = taskStatusId }),
                RepeatJob = repeatJob
            });
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ImportStop(int importId, int taskStatusId)
        {
            // The referrer is used only when Url.IsLocalUrl accepts it. Otherwise the user goes to
            // the import's edit page.
            string redirectUrl = Request.UrlReferrer != null &&
                                Url.IsLocalUrl(Request.UrlReferrer.ToString())
                ? Server.UrlDecode(Request.UrlReferrer.ToString())
                : Url.Action("EditImport", new { id = importId });

            // Stop is passed both the import id and the run's status id.
            _taskService.Stop(importId, taskStatusId);

            return View("AjaxOperationStop", (object)redirectUrl);
        }
        #endregion

        #region Source Config
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult SourceConfig(PAImportSourceType sourceType)
        {
            return PartialView("_ImportSourceConfig", BuildImportSourceViewModel(sourceType, false));
        }
        #endregion

        /// <summary>
        /// A new source of the type for the import forms (create and edit alike): the folder or the
        /// upload that this screen's imports read from; null for the others.
        /// </summary>
        private static IImportSource BuildImportSourceViewModel(PAImportSourceType sourceType, bool forEdit)
        {
            switch (sourceType)
            {
                case PAImportSourceType.NetworkFolder:
                    return new FileImportSourceNetworkFolder();
                case PAImportSourceType.Upload:
                    return new FileImportSourceUpload();
            }
            return null;
        }

        #region Update Import
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateImportInline(int id, string name, string value)
        {
            if (string.IsNullOrWhiteSpace(name))
                return TaskErrResult();

            var import = _service.GetImporter(id);
            // Only the property called "Name" can be edited inline, and string.Equals matches it
            // case-sensitively. The caller must also pass the CanManageCustomFields check for this
            // import.
            if (import == null || !string.Equals(nameof(import.Name), name) || !CanManageImportReportable(import, PAPolicies.CanManageCustomFields))
                return TaskErrResult();

            return Json(SaveImportName(id, value));
        }
        #endregion

        #region Support Methods

        /// <summary>
        /// PACustomField is mapped only when both a field list and an existing field are given. The
        /// contract requires that such a field be in the list.
        /// </summary>
        void ImporterViewModelSetupHelper(BaseCustomFieldImporterViewModel importerViewModel,
            CustomField existingField = null, List<CustomField> fields = null)
        {
            Contract.Requires(importerViewModel != null);
            Contract.Requires(fields == null || existingField == null || fields.Contains(existingField));

            if (fields != null && existingField != null)
                importerViewModel.PACustomField = new ViewModels.CustomField.ListItemMapper().MapToModel(existingField);
        }

        /// <summary>
        /// The view model of the file format, with the stored importer's field and settings when
        /// one is given.
        /// </summary>
        private static BaseCustomFieldImporterViewModel BuildImporterViewModel(PACustomFieldImporterType importerType, BaseCustomFieldImporter import = null)
        {
            BaseCustomFieldImporterViewModel viewModel = ImporterFactory.CreateViewModel(importerType);
            if (import != null)
            {
                viewModel.FieldId = import.FieldId;
                ImporterFactory.GetMapper(importerType).MapToModel((dynamic)viewModel, (dynamic)import);
            }
            return viewModel;
        }

        /// <summary>
        /// The field with the id as the configuration forms list it; null when no field has it.
        /// </summary>
        private ViewModels.CustomField.ListItemViewModel GetViewModelListItemFieldsSelect(int fieldId)
        {
            CustomField field = _customFieldService.GetField(fieldId);
            return field == null ? null : new ViewModels.CustomField.ListItemMapper().MapToModel(field);
        }

        /// <summary>
        /// Whether the signed-in user may change the import (holds the policy).
        /// </summary>
        private bool CanManageImportReportable(BaseCustomFieldImporter import, PAPolicies policy)
        {
            return RALNOTEC.Security.PrincipalExtensions.HasAnyPolicy(User, policy);
        }

        private AjaxResult SaveImportName(int id, string value)
        {
            _service.UpdateImportName(id, value);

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
        #endregion
    }
}
