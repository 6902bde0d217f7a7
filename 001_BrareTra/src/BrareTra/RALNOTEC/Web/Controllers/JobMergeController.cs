using System;
using System.Collections.Generic;
#if JOB_MERGE_OTHER_VERSION
using System.IO.Compression;
#endif
using System.Linq;
#if JOB_MERGE_OTHER_VERSION
using System.Data.Entity.Validation;
#endif
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
#if JOB_MERGE_OTHER_VERSION
using AutoMapper;
#endif
#if JOB_MERGE_OTHER_VERSION
using AutoMapper.QueryableExtensions;
#endif
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Models;
#if JOB_MERGE_OTHER_VERSION
using BrareTra.RALNOTEC.Models.JobMerge;
#endif
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Helpers;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires the job-accounting management policy and the Analyze license
    /// feature, because the attribute sits on the class.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting, RequireFeature = PALicenseFeatures.Analyze)]
    public class JobMergeController : BaseTaskController
    {
        private IJobMergeExportService exportService;
        private IJobMergeImportService importService;
        private ICustomFieldService customFieldService;
        private ICompanyService companyService;

        /// <summary>
        /// The parameterless constructor wires in the default service implementations. The other
        /// constructor lets callers supply their own.
        /// </summary>
        public JobMergeController()
            : this(new JobMergeImportService(),
                new JobMergeExportService(),
                new CustomFieldService(),
                new CompanyService(),
                new PATaskService(),
                new WinEventNotifyTaskService(),
                new CachedSettings())
        {
            
        }

        /// <summary>
        /// The task, notify and settings services go to the base controller. The four merge-related
        /// services stay on this class.
        /// </summary>
        public JobMergeController(IJobMergeImportService importService, IJobMergeExportService exportService, ICustomFieldService fieldService, ICompanyService companyService, 
            IPATaskService taskService, INotifyTaskService notifyService, ISettingsRetrieveService settingsService) : base(taskService, notifyService, settingsService)
        {
            this.importService = importService;
            this.exportService = exportService;
            this.customFieldService = fieldService;
            this.companyService = companyService;
        }

        [HttpGet]
        public ActionResult Index()
        {
#if JOB_MERGE_OTHER_VERSION
            return DefaultView();
#else
            // This version's page: the stored merge exports and imports (ExporterList, ImporterList).
            return View();
#endif
        }

        #region Configuration

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // The stored task's kind chooses the branch; the id is then passed on as the record
            // id to look up.
            var type = _taskService.GetTask(id)?.TaskClass;

            switch (type)
            {
                case PATaskClass.JobMergeExport:
                    return DeleteExport(id);
                case PATaskClass.JobMergeImport:
                    return DeleteImport(id);
            }

            // Any id that is neither a merge export nor a merge import ends up here, and nothing is
            // changed.
            return AjaxErrorNotification("Failed to delete because the task type is not supported.", id);
        }

        /// <summary>
        /// This is a soft delete. The export row stays in place but is disabled and flagged
        /// deleted, so it no longer runs.
        /// </summary>
        private AjaxResult DeleteExport(int id)
        {
            var toDelete = exportService.GetExport(id);

            if (toDelete == null)
            {
                const string failureMessage = "Failed to delete export because it could not be found.";

                return AjaxErrorNotification(failureMessage, id);
            }

            // The record is disabled as well as flagged deleted, so a scheduler that checks only
            // IsEnabled also skips it.
            toDelete.IsEnabled = false;
            toDelete.IsDeleted = true;

            exportService.UpdateExport(toDelete);

            const string successMessage = "Export was deleted.";

            return AjaxSuccessNotification(successMessage, id);
        }

        /// <summary>
        /// This is a soft delete matching DeleteExport. The import row is kept, disabled and
        /// flagged deleted.
        /// </summary>
        private AjaxResult DeleteImport(int id)
        {
            var toDelete = importService.GetImport(id);

            if (toDelete == null)
            {
                const string failureMessage = "Failed to delete import because it could not be found.";

                return AjaxErrorNotification(failureMessage, id);
            }

            toDelete.IsEnabled = false;
            toDelete.IsDeleted = true;

            importService.UpdateImport(toDelete);

            const string successMessage = "Import was deleted.";

            return AjaxSuccessNotification(successMessage, id);
        }

        #endregion

        #region Export


        [HttpGet]
        public ActionResult Config()
        {
#if JOB_MERGE_OTHER_VERSION
            return NotImplemented();
#else
            // The default company, the custom fields' merge codes and the companies.
            return View(new ConfigViewModel { DefaultCompanyName = companyService.GetDefaultCompany()?.Name, FieldMergeCodes = MergeCodes(), Companies = Companies() });
#endif
        }


        [HttpGet]
        public ActionResult ExporterList()
        {
#if JOB_MERGE_OTHER_VERSION
            return NotImplemented();
#else
            // The stored merge exports with their latest runs.
            return PartialView("ImporterExporterList", new TaskExportListItemMapper().MapToModel(exportService.GetExportersWithStatus()));
#endif
        }

        [HttpGet]
        public ActionResult ImporterList()
        {
#if JOB_MERGE_OTHER_VERSION
            return NotImplemented();
#else
            // The stored merge imports (the newest 25) with their latest runs.
            return PartialView("ImporterExporterList", new TaskImportListItemMapper().MapToModel(importService.GetImportersWithStatus()));
#endif
        }


#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult CreateExport()
        {
            const string failureMessage = "Failed to create export because the creation form could not be built.";
            // The fallback is built up front. CheckResult returns it when the partial view cannot
            // be produced.
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                var model = new CreateExportViewModel
                    {
                        ConfigurationTypes = PAExportDestinations.AsTypes()
                    };

                return AjaxResult.CheckResult(PartialView("_EditModal", model), fallbackResult);
            }
            catch (Exception ex)
            {
                // Any exception is reported with its message appended to the fixed failure text
                // instead of propagating.
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult CreateExport()
        {
            // The creation form: the export's own fields and its destination's settings
            // (GetExportDestinationDetails), posted to CreateExport.
            return PartialView("_CreateExport", new JobMergeExporter());
        }
#endif

        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
#if JOB_MERGE_OTHER_VERSION
        public ActionResult CreateExport(CreateExportViewModel toCreate)
        {
            const string failureMessage = "Failed to create export because the creation form could not be built.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                if (ModelState.IsValid)
                {
                    var mapper = AutoMapper.Mapper.Instance;

                    ExportDbRecord entity;
                    // DestinationType arrives as a form value and is converted to the enum through
                    // an int. A value that is not numeric throws and ends in the catch below.
                    switch ((PAExportDestinationType)Convert.ToInt32(toCreate.DestinationType))
                    {
                        case PAExportDestinationType.MySQL:                        
                            // A MySQL destination is stored as a Company record, so later code
                            // casts the export back to Company for this type.
                            entity = mapper.Map<CreateExportViewModel, Company>(toCreate);
                            break;
                        case PAExportDestinationType.PrgxBillBack:
                            entity = mapper.Map<CreateExportViewModel, PrgxBillBack>(toCreate);
                            break;
                        default:
                            // A destination type with no mapping leaves entity null, and the form
                            // is shown again without saving.
                            entity = null;
                            break;
                    }

                    if (entity != null)
                    {
                        var query = exportService;

                        // The task type and enabled flag are set here rather than by the mapping,
                        // so every new export starts enabled as an ExportJobs task.
                        entity.TaskType = PATaskType.ExportJobs;
                        entity.IsEnabled = true;

                        query.Add(entity);
                        const string successMessage = "Export was created.";
                        return AjaxSuccessNotification(successMessage);
                    }

                    return AjaxResult.CheckResult(PartialView("_EditModal", toCreate), fallbackResult);
                }

                return AjaxResult.CheckResult(PartialView("_EditModal", toCreate), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        public ActionResult CreateExport(PAExportDestinationType destinationType)
        {
            // The form's export (its name, merge code, kind, date and custom fields) and the
            // settings of its destination (Destination.*), stored as a task the task runner runs.
            var exporter = new JobMergeExporter { Destination = CreateDestination(destinationType) };
            TryUpdateModel(exporter, null, ExportFields);
            return MergeResultJson(exporter.Destination, () => BindDestination(exporter.Destination), () => exportService.CreateExport(exporter));
        }
#endif

        [HttpGet]
        public ActionResult EditExport(int id)
        {
#if JOB_MERGE_OTHER_VERSION
            var exp = exportService.Find(id);

            if (exp == null)
            {
                return HttpNotFound();
            }

            switch (exp.DestinationType)
            {
                case PAExportDestinationType.MySQL:                   
                    // The cast relies on DestinationType matching the stored subtype: MySQL
                    // exports are Company, PrgxBillBack exports are PrgxBillBack.
                    return View("EditExportCompany", Mapper.Map<Company, EditExportViewModel>((Company)exp));
                case PAExportDestinationType.PrgxBillBack:
                    return View("EditExportPrgxBillback", Mapper.Map<PrgxBillBack, EditExportViewModel>((PrgxBillBack)exp));
            }

            // A known record with an unhandled destination type is reported as not found.
            return HttpNotFound();
#else
            var exporter = exportService.GetExport(id);
            if (exporter == null)
                return HttpNotFound();
            ViewBag.FieldMergeCodes = exportService.GetExportFieldMergeCodesAll(exporter).Select(c => new CustomFieldMergeCodeMapper().MapToModel(c)).ToList();
            return View(exporter);
#endif
        }

        [HttpPost, ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult ExportUpdateInline(int id, string name, string value)
        {
            const string failureMessage = "Failed to update export because the edit form could not be updated.";
            var fallbackResult = AjaxErrorNotification(failureMessage, id);

            try
            {
                var entity = exportService.GetExport(id);

                if (entity == null)
                {
                    return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);
                }

                // name selects the property and value is its new text. The helper applies the
                // value according to the property's type.
                ObjectUpdateHelper.UpdateByType(entity, name, value);

                exportService.Attach(entity);

                const string successMessage = "Export was updated.";
                var result = AjaxSuccessNotification(successMessage, id);
                // The success notification is written straight to the response here. EmptyResult
                // is returned afterwards so nothing more is added to it.
                result.ExecuteResult(ControllerContext);

            }
            catch (Exception ex)
            {
                // A missing record or a failed update both render the NotFound partial, with the
                // error notification as fallback.
                return AjaxResult.CheckResult(PartialView("NotFound"), AjaxErrorNotification(failureMessage + " " + ex.Message, id));
            }

            return new EmptyResult();
        }

#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ExportEditDestination(int id)
        {
            var exp = exportService.Find(id);

            // An unknown id yields the not-implemented result here, not a 404.
            if (exp == null)
                return NotImplemented();
            
            var mapper = Mapper.Instance;
            PartialViewResult result;

            switch (exp.DestinationType)
            {
                case PAExportDestinationType.MySQL:
                    result = PartialView("ExportEditDestination", mapper.Map<Company, DatabaseDestinationViewModel>((Company)exp));
                    break;

                case PAExportDestinationType.PrgxBillBack:
                    result = PartialView("ExportEditDestination", mapper.Map<PrgxBillBack, PrgxBillBackViewModel>((PrgxBillBack)exp));
                    break;

                default:
                    return HttpNotFound();
            }
            return result;
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ExportEditDestination(int id)
        {
            // The stored export's destination settings, for its edit form.
            var exporter = exportService.GetExport(id);
            if (exporter == null)
                return HttpNotFound();
            return PartialView(DestinationDetailsView, exporter.Destination);
        }
#endif

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
#if JOB_MERGE_OTHER_VERSION
        public ActionResult ExportEditDestination(EditExportViewModel toUpdate)
        {
            const string failureMessage = "Failed to edit export because the edit form could not be built.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                if (ModelState.IsValid)
                {
                    var entity = exportService.Find(toUpdate.Id);

                    if (entity != null)
                    {
                        var mapper = AutoMapper.Mapper.Instance;

                        // Enum.ToObject accepts any integer, so values outside the enum reach the
                        // default branch and return an error without saving.
                        var type =
                                (PAExportDestinationType)Enum.ToObject(typeof(PAExportDestinationType), toUpdate.DestinationType);

                        switch (type)
                        {
                            case PAExportDestinationType.MySQL:                                
                                // The mapping writes the form values onto the tracked entity in
                                // place. Attach then persists that same instance.
                                mapper.Map(toUpdate, (Company)entity);
                                break;
                            case PAExportDestinationType.PrgxBillBack:
                                mapper.Map(toUpdate, (PrgxBillBack)entity);
                                break;
                            default:
                                return AjaxErrorNotification(failureMessage);
                        }

                        exportService.Attach(entity);

                        const string successMessage = "Export was updated.";
                        return AjaxSuccessNotification(successMessage);
                    }

                    return AjaxResult.CheckResult(PartialView("_EditModal", toUpdate), fallbackResult);
                }

                return AjaxResult.CheckResult(PartialView("_EditModal", toUpdate), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        public ActionResult ExportEditDestination(int id, PAExportDestinationType destinationType)
        {
            // The export's destination: the type's settings posted (Destination.*).
            var exporter = exportService.GetExport(id);
            if (exporter == null)
                return MergeResultJson(null, null, null);
            if (exporter.Destination == null || exporter.Destination.DestinationType != destinationType)
                exporter.Destination = CreateDestination(destinationType);
            return MergeResultJson(exporter.Destination, () => BindDestination(exporter.Destination), () => exportService.UpdateExport(exporter));
        }
#endif

#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult GetExportDestinationDetails(PAExportDestinationType destinationType)
        {
            switch (destinationType)
            {
                case PAExportDestinationType.MySQL:
                    return PartialView("_ExportMySqlDatabaseParameters");

                case PAExportDestinationType.PrgxBillBack:
                    return PartialView("_ExportPrgxBillBackParameters");
            }

            // An unknown destination type returns an empty body, so the client shows no parameter
            // fields.
            return new EmptyResult();
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult GetExportDestinationDetails(PAExportDestinationType destinationType)
        {
            // A new destination's settings of the type; none for a type no merge export writes to.
            return PartialView(DestinationDetailsView, CreateDestination(destinationType));
        }
#endif


        #endregion


        #region Import

#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult CreateImport()
        {
            const string failureMessage = "Failed to create import because the edit form could not be built.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                var settingsService = SettingsService();
                var model = new CreateImportViewModel();

                // When the log-server import setting is on, every source type is listed, and the
                // configured message is passed along as the disabled reason.
                var pafSupport = settingsService.GetSetting("Import_Log_Server_Enabled", false);

                if (pafSupport)
                {
                    var pafSupportMsg = settingsService.GetSetting("Import_Log_Server_Disabled_Message", "");
                    model.ConfigurationTypes = PAImportSources.AsTypes();
                    model.DisabledReason = pafSupportMsg;
                } else if (!PAImportSources.MicrosoftSqlServer.IsEnabled())
                {
                    // Without SQL Server support, that source type is removed from the choices so
                    // it cannot be selected.
                    model.ConfigurationTypes = PAImportSources.AsTypes().Where(type => type.SourceType != PAImportSourceType.MicrosoftSqlServer);
                }
                else
                {
                    model.ConfigurationTypes = PAImportSources.AsTypes();
                }

                return AjaxResult.CheckResult(PartialView("_EditModal", model), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult CreateImport()
        {
            // The creation form: the import's own fields, the companies it can import into and its
            // source's settings (GetImportSourceDetails), posted to CreateImport.
            ViewBag.Companies = Companies();
            return PartialView("_CreateImport", new JobMergeImporter());
        }
#endif

        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
#if JOB_MERGE_OTHER_VERSION
        public ActionResult CreateImport(CreateImportViewModel toCreate)
        {
            const string failureMessage = "Failed to create import because the creation form could not be saved.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                if (ModelState.IsValid)
                {
                    var mapper = AutoMapper.Mapper.Instance;

                    ImportDbRecord entity;
                    
                    // Only the MySQL database source is mapped. Any other source type leaves
                    // entity null, and the form is shown again.
                    switch ((PAImportSourceType)Convert.ToInt32(toCreate.SourceType))
                    {
                        case PAImportSourceType.MysqllDatabase:
                            entity = mapper.Map<CreateImportViewModel, Company>(toCreate);
                            break;
                        default:
                            entity = null;
                            break;
                    }

                    if (entity != null)
                    {
                        var query = importService;

                        // New imports always start enabled and are tagged ImportJobs, independent
                        // of what the form posted.
                        entity.TaskType = PATaskType.ImportJobs;
                        entity.IsEnabled = true;

                        query.Add(entity);

                        const string successMessage = "Import was created.";
                        return AjaxSuccessNotification(successMessage);
                    }

                    return AjaxResult.CheckResult(PartialView("_EditModal", toCreate), fallbackResult);
                }

                return AjaxResult.CheckResult(PartialView("_EditModal", toCreate), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        public ActionResult CreateImport(PAImportSourceType sourceType, string newCompanyName = "", string newCompanyMergeCode = "")
        {
            // The form's import (its name, the company it imports into or a new one, duplicates,
            // custom fields) and the settings of its source (Source.*), stored as a task.
            var importer = new JobMergeImporter { Source = CreateSource(sourceType) };
            TryUpdateModel(importer, null, ImportFields);
            return MergeResultJson(importer.Source, () => BindSource(importer.Source), () => importService.CreateImport(importer, newCompanyName, newCompanyMergeCode));
        }
#endif

        [HttpGet]
        public ActionResult EditImport(int id)
        {
#if JOB_MERGE_OTHER_VERSION
            var imp = importService.Find(id);

            if (imp == null)
            {
                return HttpNotFound();
            }

            switch(imp.SourceType)
            {
                case PAImportSourceType.MysqllDatabase:
                    // Only MySQL database imports have an edit page. Other source types get a 404.
                    return View("EditImportCompany", Mapper.Map<Company, EditImportViewModel>((Company)imp));
            }

            return HttpNotFound();
#else
            var importer = importService.GetImport(id);
            if (importer == null)
                return HttpNotFound();
            ViewBag.FieldMergeCodes = importService.GetImportFieldMergeCodes(importer).Select(c => new CustomFieldMergeCodeMapper().MapToModel(c)).ToList();
            ViewBag.Companies = Companies();
            return View("EditImportSettings", importer);
#endif
        }

        [HttpPost, ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult ImportUpdateInline(int id, string name, string value)
        {
            // The property name is included in the failure notification, so the client can tell
            // which inline field failed.
            var fallbackResult = AjaxErrorNotification("Import was not updated.", id, name);
            
            try
            {
                var entity = importService.GetImport(id);

                if (entity == null)
                {
                    return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);
                }

                ObjectUpdateHelper.UpdateByType(entity, name, value);

                importService.Attach(entity);
            }
            catch
            {
                return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);
            }

            return new EmptyResult();
        }

#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportEditSource(int id)
        {
            const string failureMessage = "Failed to edit import because the import source could not be found.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                var imp = importService.Find(id);
                if (imp == null)
                    return new HttpNotFoundResult();

                var mapper = AutoMapper.Mapper.Instance;
                PartialViewResult result;

                switch (imp.SourceType)
                {
                    case PAImportSourceType.MysqllDatabase:
                        result = PartialView("ImportEditSource", mapper.Map<Company, ImportMysqlDatabaseViewModel>((Company)imp));
                        break;
                    default:
                        // Source types without an edit view fall back to the NotFound partial.
                        return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);
                }
                return result;
            }
            catch (Exception ex)
            {
                return AjaxResult.CheckResult(PartialView("NotFound"), 
                    AjaxErrorNotification(failureMessage + " " + ex.Message));
            }
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportEditSource(int id)
        {
            // The stored import's source settings, for its edit form.
            var importer = importService.GetImport(id);
            if (importer == null)
                return HttpNotFound();
            return PartialView("_ImportSourceDetails", importer.Source);
        }
#endif

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
#if JOB_MERGE_OTHER_VERSION
        public ActionResult ImportEditSource(EditImportViewModel toUpdate, bool confirmedChange=false)
        {
            const string failureMessage = "Failed to edit import because the edit form could not be built.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                if (ModelState.IsValid)
                {
                    var entity = importService.Find(toUpdate.Id);

                    if (entity != null)
                    {
                        // The flag records whether this save switched the import off, so the
                        // confirmation view is shown instead of the edit form.
                        var wasDisabledByConfigurationChange = false;
                        switch (entity.SourceType)
                        {
                            case PAImportSourceType.MysqllDatabase:

                                // Pointing an enabled import at a different data source without
                                // confirmation disables it in the same save. It does not keep
                                // running against the new source.
                                if (!confirmedChange && ((ImportMysqlDatabaseViewModel)toUpdate).DataSourceId != ((Company)entity).DataSourceId
                                    && ((Company)entity).IsEnabled)
                                {
                                    wasDisabledByConfigurationChange = true;
                                    toUpdate.IsEnabled = false;
                                }

                                // The mapping runs after IsEnabled may have been cleared on the
                                // view model, so the disabled state is written to the entity.
                                Mapper.Map(toUpdate, (Company)entity);
                                break;

                            default:
                                return AjaxErrorNotification(failureMessage);
                        }

                        importService.Attach(entity);

                        if (wasDisabledByConfigurationChange)
                        {
                            // The saved import is already disabled at this point. The confirmation
                            // view only informs the user and offers to go on.
                            return PartialView("_EditSourceConfirmationTaskUpdate", "Import");
                        }
                        else
                        {
                            return AjaxResult.CheckResult(PartialView("_EditModal", toUpdate), fallbackResult);
                        }
                    }

                    return AjaxResult.CheckResult(PartialView("_EditModal", toUpdate), fallbackResult);
                }

                return AjaxResult.CheckResult(PartialView("_EditModal", toUpdate), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
        }
#else
        public ActionResult ImportEditSource(int id, PAImportSourceType sourceType)
        {
            // The import's source: the type's settings posted (Source.*).
            var importer = importService.GetImport(id);
            if (importer == null)
                return MergeResultJson(null, null, null);
            if (importer.Source == null || importer.Source.SourceType != sourceType)
                importer.Source = CreateSource(sourceType);
            return MergeResultJson(importer.Source, () => BindSource(importer.Source), () => importService.UpdateImport(importer));
        }
#endif

        #endregion

        #region CompanyConfig

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult CreateCompany()
        {
#if JOB_MERGE_OTHER_VERSION
            return NewCompany();
#else
            return PartialView("Company/_Edit", new CompanyViewModel());
#endif
        }

        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
        public ActionResult CreateCompany(CompanyViewModel toCreate)
        {
#if JOB_MERGE_OTHER_VERSION
            const string editModalView = "_EditModal";
            const string failureMessage = "Failed to create customer.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                if (ModelState.IsValid)
                {
                    var mapper = AutoMapper.Mapper.Instance;

                    // Only the company name from the mapped entity is used. Both services add it
                    // by name, and an existing name is not added twice.
                    var entity = mapper.Map<CompanyViewModel, Company>(toCreate);

                    exportService.AddCompanyByNameIfNotExists(entity.CompanyName);
                    importService.AddCompanyByNameIfNotExists(entity.CompanyName);

                    const string successMessage = "Customer was added.";
                    var message = AjaxSuccessNotification(successMessage, toCreate.Id);

                    // Pass a CompanyViewModel back to edit import/ export so company id can be stored in select list
                    TempData["toCreate"] = toCreate;

                    return PartialView("_EditModal", message);
                }

                // When validation fails, both services still make sure their company lists are
                // complete before the form is shown again.
                exportService.EnsureAllCompanies();
                importService.EnsureAllCompanies();

                return PartialView(editModalView, toCreate);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message);
            }
#else
            if (!ModelState.IsValid)
                return PartialView("Company/_Edit", toCreate);
            return ResultJson(companyService.CreateCompany(new Company { Name = toCreate.Name, MergeCode = toCreate.MergeCode }));
#endif
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult EditCompany(int id)
        {
#if JOB_MERGE_OTHER_VERSION
            // The GET shares the POST logic. A null model makes the POST branch bind values from
            // the request itself.
            return EditCompany(id, null);
#else
            var company = companyService.GetCompany(id);
            if (company == null)
                return HttpNotFound();
            return PartialView("Company/_Edit", new CompanyViewModel { CompanyId = company.CompanyId, Name = company.Name, MergeCode = company.MergeCode });
#endif
        }

        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
        public ActionResult EditCompany(int id, CompanyViewModel toUpdate)
        {
#if JOB_MERGE_OTHER_VERSION
            const string editModalView = "_EditModal";
            const string failureMessage = "Failed to update customer.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            if (toUpdate == null)
            {
                toUpdate = new CompanyViewModel();
                // TryUpdateModel fills the new model from the request values. The route id then
                // becomes the security group id.
                TryUpdateModel(toUpdate);

                toUpdate.CompanySecurityGroupId = id;
            }

            try
            {
                if (ModelState.IsValid)
                {
                    var entity = companyService.Find(id);

                    if (entity == null)
                    {
                        const string modelNotExistMessage = "Customer could not be found.";
                        return AjaxResult.CheckResult(PartialView("NotFound", new { Message = modelNotExistMessage }), fallbackResult); 
                    }
                    
                    // The old name is captured before it is overwritten. Exports and imports link
                    // to companies by name, and only entries that still carry the old name are
                    // renamed.
                    var previousName = entity.CompanyName;

                    entity.CompanyName = toUpdate.CompanyName;
                    entity.CompanyDescription = toUpdate.CompanyDescription;

                    exportService.ChangeCompanyNameIfMatches(previousName, toUpdate.CompanyName);
                    importService.ChangeCompanyNameIfMatches(previousName, toUpdate.CompanyName);

                    companyService.Attach(entity);

                    const string successMessage = "Customer was successfully updated.";
                    return AjaxSuccessNotification(successMessage, id);
                }

                // An invalid model re-renders the company edit partial, not the shared edit modal.
                return AjaxResult.CheckResult(PartialView("Company/_Edit", toUpdate), fallbackResult);
            }
            catch (Exception ex)
            {
                return AjaxErrorNotification(failureMessage + " " + ex.Message, id);
            }
#else
            var company = companyService.GetCompany(id);
            if (company == null)
                return HttpNotFound();
            if (!ModelState.IsValid)
                return PartialView("Company/_Edit", toUpdate);
            company.Name = toUpdate.Name;
            company.MergeCode = toUpdate.MergeCode;
            return ResultJson(companyService.UpdateCompany(company));
#endif
        }

        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
        public ActionResult DeleteCompany(int id)
        {
#if JOB_MERGE_OTHER_VERSION
            var toDelete = companyService.Find(id);

            if (toDelete == null)
            {
                const string modelNotExistMessage = "Customer is not found.";

                return AjaxErrorNotification(modelNotExistMessage, id);
            }

            // Deletion is refused unless at least two enabled customers exist. For example, with
            // one enabled customer the count is 1 < 2 and nothing is removed, so one always
            // remains for exports and imports.
            if (!companyService.Any() || companyService.Count(e => e.IsEnabled) < 2)
            {
                const string mustBeGreaterThanOneMessage = "Customer was not deleted because one or more exports or imports must be assigned to a customer.";

                return AjaxErrorNotification(mustBeGreaterThanOneMessage, id);
            }

            // Export and import configuration tied to the company name is removed before the
            // company is soft deleted, while the name still matches.
            exportService.RemoveConfigurationOnDeleteCompany(toDelete.CompanyName);
            importService.RemoveConfigurationOnDeleteCompany(toDelete.CompanyName);

            toDelete.IsEnabled = false;
            toDelete.IsDeleted = true;

            companyService.Update(toDelete);

            const string successMessage = "Customer was successfully deleted.";

            return AjaxSuccessNotification(successMessage, id);
#else
            return ResultJson(companyService.DeleteCompany(id));
#endif
        }       

        #endregion


        #region Task Management

        /// <summary>
        /// This overload supplies an empty string for the third argument of the base TaskStatus.
        /// </summary>
        private ActionResult TaskStatus(int id, string updateUrl)
        {
            return TaskStatus(id, updateUrl, string.Empty);
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportStatus(int id, string updateUrl)
        {
            return TaskStatus(id, updateUrl);
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportStart(int id, bool redirect = false)
        {
            // The string names the task-manager operation that the base TaskStart invokes for this
            // id.
            return TaskStart(id, redirect, "ITaskManager.ImportStart");
        }


        [HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
        public ActionResult ImportStart(TaskUploadAndRunViewModel model)
        {
            // This POST variant starts an import from the upload-and-run dialog model, not from a
            // bare id.
            return TaskStart(model, "ITaskManager.ImportStart");
        }
        

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportStop(int id, int taskStatusId)
        {
            // taskStatusId identifies the running instance to stop. id identifies the import
            // configuration.
            return TaskStop(id, taskStatusId);
        }


        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ImportUploadDialog(int id, bool redirect = false)
        {
            return PartialView("_ImportUploadAndRunModal", new TaskUploadAndRunViewModel
                {
                    TaskId = id,
                    Redirect = redirect
                });
        }

#if JOB_MERGE_OTHER_VERSION
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult GetImportSourceDetails(PAImportSourceType sourceType)
        {
            switch (sourceType)
            {
                case PAImportSourceType.MysqllDatabase:
                    return PartialView("_ImportMysqlDatabaseParameters");
            }

            return new EmptyResult();
        }
#else
        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult GetImportSourceDetails(PAImportSourceType sourceType)
        {
            // A new source's settings of the type; none for a type no merge import reads from.
            return PartialView("_ImportSourceDetails", CreateSource(sourceType));
        }
#endif

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateDefaultCompanyInline(int id, string name, string value)
        {
            const string failureMessage = "Failed to set the Default company.";
            var fallbackResult = AjaxErrorNotification(failureMessage);

            try
            {
                // Both services apply the new default, so export and import stay on the same
                // default company. name and value are accepted but not used.
                exportService.UpdateDefaultCompanyInline(id);
                importService.UpdateDefaultCompanyInline(id);

                const string successMessage = "Default company was changed.";
                return AjaxSuccessNotification(successMessage, id);
            }
            catch (Exception ex)
            {
                return AjaxResult.CheckResult(PartialView("NotFound"),
                    AjaxErrorNotification(failureMessage + " " + ex.Message));
            }
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult OverrideExportMergeCode(int exportId, CustomFieldViewModel viewModel)
        {
#if JOB_MERGE_OTHER_VERSION
            const string failureMessage = "Failed to override the merge code on target export.";
            // viewModel is dereferenced before the try, so a null model throws outside the
            // handler.
            var fallbackResult = AjaxErrorNotification(failureMessage, viewModel.Id);

            try
            {
                // The override is stored per export/import pair. For export 5 and imports 1, 2 and
                // 3, three overrides are written: (5,1), (5,2) and (5,3).
                var allImports = importService.ToList();

                // With no imports there is no pair to store, and NotFound is returned.
                if (!allImports.Any())
                    return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);

                allImports
                    .ForEach(a => SettingsExtensions.UpdateMergeCodeOverride(exportId, a.Id, viewModel.SourceName, viewModel.MergeCode));

                const string successMessage = "Merge code overriden.";
                return AjaxSuccessNotification(successMessage, viewModel.Id);
            }
            catch (Exception ex)
            {
                return AjaxResult.CheckResult(PartialView("NotFound"),
                    AjaxErrorNotification(failureMessage + " " + ex.Message));
            }
#else
            // The export writes the field's values under this merge code.
            return ResultJson(exportService.OverrideExportFieldMergeCode(exportId, viewModel.FieldId, viewModel.MergeCode));
#endif
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult OverrideImportMergeCode(int importId, CustomFieldViewModel viewModel)
        {
#if JOB_MERGE_OTHER_VERSION
            const string failureMessage = "Failed to override the merge code on target import.";
            var fallbackResult = AjaxErrorNotification(failureMessage, viewModel.Id);

            try
            {
                // This mirrors OverrideExportMergeCode. One override is written for each export
                // paired with the given import.
                var allExports = exportService.ToList();

                if (!allExports.Any())
                    return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);

                allExports
                    .ForEach(e => SettingsExtensions.UpdateMergeCodeOverride(e.Id, importId, viewModel.SourceName, viewModel.MergeCode));
                const string successMessage = "Merge code overriden.";
                return AjaxSuccessNotification(successMessage, viewModel.Id);
            }
            catch(Exception ex)
            {
                return AjaxResult.CheckResult(PartialView("NotFound"),
                    AjaxErrorNotification(failureMessage + " " + ex.Message));
            }
#else
            // The import reads the field's values under this merge code.
            return ResultJson(importService.OverrideImportFieldMergeCode(importId, viewModel.FieldId, viewModel.MergeCode));
#endif
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateMergeCode(CustomFieldViewModel viewModel)
        {
#if JOB_MERGE_OTHER_VERSION
            const string failureMessage = "Failed to update the merge code.";
            // The fallback can only carry the model id when a model was bound, so a null model
            // gets a notification without an id.
            var fallbackResult = viewModel == null
                ? AjaxErrorNotification(failureMessage)
                : AjaxErrorNotification(failureMessage, viewModel.Id);

            try
            {
                if (viewModel == null)
                    return AjaxResult.CheckResult(PartialView("NotFound"), fallbackResult);

                if (viewModel.IsImport)
                {
                    // Every import entry whose source name matches receives the new merge code.
                    // IsImport decides whether imports or exports are touched.
                    importService
                        .ForEach(viewModel.Custom.SourceName, i => i.MergeCode = viewModel.MergeCode);
                }
                else
                {
                    exportService
                        .ForEach(viewModel.Custom.SourceName, e => e.MergeCode = viewModel.MergeCode);
                }

                const string successMessage = "Merge code updated.";
                return AjaxSuccessNotification(successMessage, viewModel.Id);
            }
            catch(Exception ex)
            {
                return AjaxResult.CheckResult(PartialView("NotFound"),
                    AjaxErrorNotification(failureMessage + " " + ex.Message));
            }
#else
            // The custom field's own merge code, which the exports and imports use unless overridden.
            var field = viewModel == null ? null : customFieldService.GetField(viewModel.FieldId);
            if (field == null)
                return HttpNotFound();
            field.MergeCode = viewModel.MergeCode;
            return ResultJson(customFieldService.UpdateField(field));
#endif
        }


        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ExportStatus(int id, string updateUrl)
        {
            return TaskStatus(id, updateUrl);
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ExportStart(int id, bool redirect = false)
        {
            // Export start uses the same base TaskStart as import, with the export task-manager
            // operation name.
            return TaskStart(id, redirect, "ITaskManager.ExportStart");
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult ExportStop(int id, int taskStatusId)
        {
            return TaskStop(id, taskStatusId);
        }        

        #endregion        


        #region Private

        /// <summary>
        /// The list gathers merge-code fields from all exports and imports. Entries with null value
        /// collections are skipped rather than failing.
        /// </summary>
        private List<CustomFieldViewModel> MergeCodes()
        {
#if JOB_MERGE_OTHER_VERSION
            var customFields = new List<CustomFieldViewModel>();

            foreach (var export in exportService)
                if (export.SourceValues != null)
                    foreach (var child in export.SourceValues)
                    {
                        // Export entries contribute their SourceValues and are marked false for
                        // import. Imports below contribute DestinationValues and are marked true.
                        NullSafeAddMergeCode(customFields, child, export.Id, false);
                    }

            foreach (var import in importService)
                if (import.DestinationValues != null)
                    foreach (var child in import.DestinationValues)
                    {
                        NullSafeAddMergeCode(customFields, child, import.Id, true);
                    }

            return customFields;
#else
            return exportService.GetDefaultFieldMergeCodes().Select(c => new CustomFieldMergeCodeMapper().MapToModel(c)).ToList();
#endif
        }

        private List<SelectListItem> YesNo(bool defaultValue)
        {
            // The option values come from bool.ToString, so "True" and "False" are posted back and
            // bind to a bool.
            return new List<SelectListItem>
                {
                    new SelectListItem {Text = "Yes", Value = true.ToString(), Selected = defaultValue},
                    new SelectListItem {Text = "No", Value = false.ToString(), Selected = !defaultValue}
                };
        }

        private List<CompanyViewModel> Companies()
        {
#if JOB_MERGE_OTHER_VERSION
            // Disabled and soft-deleted companies are excluded, since deletion clears IsEnabled.
            return companyService.Where(c => c.IsEnabled).Select(c => new CompanyViewModel
                {
                    Id = c.Id,
                    CompanyName = c.CompanyName,
                    CompanyDescription = c.CompanyDescription,
                    CompanyStatus = c.CompanyStatus,
                    IsDefault = c.IsDefault,
                    IsCustom = c.IsCustom,
                    CustomIcon = c.CustomIcon
                }).ToList();
#else
            return companyService.Search("").Select(c => new CompanyViewModel { CompanyId = c.CompanyId, Name = c.Name, MergeCode = c.MergeCode }).ToList();
#endif
        }


        /// <summary>
        /// The export settings the creation forms bind; the import settings likewise.
        /// </summary>
        private static readonly string[] ExportFields = { "Name", "MergeCode", "ExportType", "ExportSince", "IncludeCustomFields", "SendEmailNotification" };
        private static readonly string[] ImportFields = { "Name", "ImportAsCompany", "DuplicateOption", "IncludeCustomFields", "OverwriteFieldValues", "SendEmailNotification" };

        /// <summary>
        /// A destination's settings (Destination.*): the job exporter's form, as the merge export
        /// writes to the same destinations.
        /// </summary>
        private const string DestinationDetailsView = "~/Views/JobExport/_DestinationDetails.cshtml";

        private static IExportDestination CreateDestination(PAExportDestinationType destinationType)
        {
            return JobExportController.CreateDestination(destinationType);
        }

        /// <summary>
        /// A new source of the type, or null for a type no import of this screen reads from.
        /// </summary>
        private static IImportSource CreateSource(PAImportSourceType sourceType)
        {
            switch (sourceType)
            {
                case PAImportSourceType.NetworkFolder:
                    return new FileImportSourceNetworkFolder();
                case PAImportSourceType.FtpDownload:
                    return new FileImportSourceFtpDownload();
                case PAImportSourceType.Upload:
                    return new FileImportSourceUpload();
            }
            return null;
        }

        private void BindDestination(IExportDestination destination)
        {
            TryUpdateModel((dynamic)destination, "Destination");
        }

        private void BindSource(IImportSource source)
        {
            TryUpdateModel((dynamic)source, "Source");
        }

        /// <summary>
        /// Binds the settings (a destination, a source, a task) and stores the task: the result as
        /// JSON; without settings (none of the type, or no task of the id), a refusal.
        /// </summary>
        private JsonResult MergeResultJson(object settings, Action bind, Func<ValidateResult> store)
        {
            var result = new ValidateResult();
            if (settings == null)
                result.AddError("No job merge export or import has the id, or it can't have those settings.");
            else
                bind();
            foreach (var error in ModelState.Values.SelectMany(v => v.Errors))
                result.AddError(error.ErrorMessage);
            return ResultJson(result.Success ? store() : result);
        }

        /// <summary>
        /// The notifications the actions answer: the text and the id they are about.
        /// </summary>
        private static AjaxResult AjaxSuccessNotification(string message, object id = null)
        {
            return new AjaxResult { ResultStatus = AjaxResultStatus.Success, StatusMessage = message, Data = id };
        }

        private static AjaxResult AjaxErrorNotification(string message, object id = null, string name = null)
        {
            return new AjaxResult { ResultStatus = AjaxResultStatus.Error, StatusMessage = message, Data = name == null ? id : new { id, name } };
        }

        private JsonResult ResultJson(ValidateResult result)
        {
            return Json(new { success = result.Success, id = result.SavedId, errors = result.Errors.Select(e => e.Message) });
        }
        #endregion

    }
}
