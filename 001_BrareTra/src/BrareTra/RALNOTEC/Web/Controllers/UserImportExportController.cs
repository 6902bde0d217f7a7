using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The user import/export screen: stored user importers (a CSV or tab-separated file from a
    /// folder or an upload, or the users of a directory) and exporters (to a folder), run now, their
    /// latest runs. The views and links of the site name it (QuickImport, ~/Views/UserImportExport);
    /// only those actions and the ones that store the tasks are here.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers, RequireFeature = PALicenseFeatures.Analyze)]
    public class UserImportExportController : BaseTaskController
    {
        private readonly IUserImportExportService _service;

        public UserImportExportController(IUserImportExportService service, IPATaskService taskService, ISettingsRetrieveService settingsService, INotifyTaskService notifyService)
            : base(taskService, notifyService, settingsService)
        {
            _service = service;
        }

        [HttpGet]
        public ActionResult Index()
        {
            ViewBag.Exports = _service.ListExporterWithStatus().Select(e => new ListExporterMapper().MapToModel(e)).ToList();
            return View(_service.ListImporterWithStatus().Select(i => new ListImportMapper().MapToModel(i)).ToList());
        }

        /// <summary>
        /// Stores an importer: LanneTia (CSV) or ZalnoBex (tab-separated) files from the folder
        /// Source.UNCPath, or uploaded when run (sourceType Upload); ActiveDirectory reads domainName,
        /// all its users or those the directory form's filter picks.
        /// </summary>
        [HttpPost]
        public ActionResult CreateImport(CreateImportViewModel model, PAImportSourceType sourceType, [Bind(Prefix = "Source")] FileImportSourceNetworkFolder source, string domainName, int securityProfileId = 0, int userProfileId = 0,
            [Bind(Prefix = "Directory")] ActiveDirectoryImporterViewModel directory = null)
        {
            UserImporter importer;
            if (model.ImportType == PAUserImporterTypes.ActiveDirectory)
                importer = DirectoryImporter(domainName, directory ?? new ActiveDirectoryImporterViewModel());
            else
                importer = model.ImportType == PAUserImporterTypes.ZalnoBex ? (UserImporter)new ZalnoBexUserImporter() : new LanneTiaUserImporter();
            if (model.ImportType != PAUserImporterTypes.ActiveDirectory)
                importer.Source = sourceType == PAImportSourceType.Upload ? (IImportSource)new FileImportSourceUpload() : source;
            importer.Name = model.Name;
            importer.UserImportType = model.ImportType;
            importer.SecurityProfileId = securityProfileId;
            importer.UserProfileId = userProfileId;
            return Stored(ModelState.IsValid ? _service.CreateImporter(importer) : null, importer, "EditImport");
        }

        /// <summary>
        /// A directory importer of the domain with the form's filter: organizational units (DNs),
        /// security groups, directory linked groups or the values (comma separated) of an attribute.
        /// </summary>
        private static ActiveDirectoryUserImporter DirectoryImporter(string domainName, ActiveDirectoryImporterViewModel form)
        {
            return new ActiveDirectoryUserImporter
            {
                DomainName = domainName ?? form.SelectedDomain,
                SourceFilterType = form.ADSourceFilter,
                ActiveDirectoryOrganizationalUnits = form.SelectedOrganizationalUnit,
                ExcludeChildOU = form.ExcludeSubOUs,
                ActiveDirectoryGroups = form.SelectedSecurityGroups,
                DirectoryLinkedGroups = form.SelectedGroups,
                AttributeName = form.DirectoryAttributeName,
                AttributeValues = form.DirectoryAttributeValues == null ? null : form.DirectoryAttributeValues.Split(',').Select(v => v.Trim()).ToList()
            };
        }

        [HttpGet]
        public ActionResult EditImport(int id)
        {
            UserImporter importer = _service.GetImporter(id);
            if (importer == null)
                return HttpNotFound();
            // A ZalnoBex importer's source settings (ZalnoBexSourceSettingsEdit): its folder, shown by
            // the source's template from this ViewBag.
            ViewBag.SourceFolder = (importer.Source as FileImportSourceNetworkFolder)?.UNCPath;
            var source = importer.UserImportType == PAUserImporterTypes.ZalnoBex && importer.Source != null ? new ZalnoBexImporterViewModel { SourceType = importer.Source.SourceType, TaskID = id } : null;
            return View(new EditImportViewModel { TaskId = id, Name = importer.Name, ImportType = importer.UserImportType, ImporterViewModel = source, SelectedSecurityProfile = importer.SecurityProfileId, SelectedUserProfile = importer.UserProfileId });
        }

        /// <summary>Renames an importer, sets the profiles its new users get and the folder of a folder source (Source.UNCPath).</summary>
        [HttpPost]
        public ActionResult EditImport(EditImportViewModel model, [Bind(Prefix = "Source")] FileImportSourceNetworkFolder source = null)
        {
            UserImporter importer = _service.GetImporter(model.TaskId);
            if (importer == null)
                return HttpNotFound();
            if (importer.Source is FileImportSourceNetworkFolder folder && source?.UNCPath != null)
                folder.UNCPath = source.UNCPath;
            importer.Name = model.Name;
            importer.SecurityProfileId = model.SelectedSecurityProfile;
            importer.UserProfileId = model.SelectedUserProfile;
            return Stored(_service.UpdateImporter(importer), importer, "EditImport");
        }

        /// <summary>
        /// Runs a stored importer now, with the uploaded files for an upload source.
        /// </summary>
        [HttpPost]
        public ActionResult QuickImport(int importId, List<HttpPostedFileBase> uploadedFiles)
        {
            if (_service.GetImporter(importId) == null)
                return HttpNotFound();
            return Started(StartSavedTask(importId, uploadedFiles));
        }

        public ActionResult ImportStatus(int importId)
        {
            // the status page's Stop link (a GET) names the latest run
            _taskService.GetStatus(importId, out int taskStatusId, out bool repeatJob);
            return TaskStatus(importId, Url.Action("QuickImport", new { importId }), Url.Action("ImportStop", new { importId, taskStatusId }));
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public ActionResult ImportStop(int importId, int taskStatusId)
        {
            return TaskStop(importId, taskStatusId);
        }

        /// <summary>Stores an exporter (ZalnoBex) writing to the folder Destination.UNCPath.</summary>
        [HttpPost]
        public ActionResult CreateExport(CreateExportViewModel model, [Bind(Prefix = "Destination")] FileExportDestinationNetworkFolder destination)
        {
            var exporter = new ZalnoBexUserExporter { Name = model.Name, Destination = destination, CreatorName = User.Identity.Name };
            return Stored(ModelState.IsValid ? _service.CreateExporter(exporter) : null, exporter, "EditExport");
        }

        [HttpGet]
        public ActionResult EditExport(int id)
        {
            BaseUserExporter exporter = _service.GetExporter(id);
            if (exporter == null)
                return HttpNotFound();
            // The destination form (ZalnoBexDestinationSettings) posts back here with the folder.
            var destinationType = exporter.DeliverTo?.DestinationType ?? PAExportDestinationType.NetworkFolder;
            var settings = new UserExporterSettingsViewModel { DestinationType = destinationType, UNCPath = (exporter.Destination as FileExportDestinationNetworkFolder)?.UNCPath };
            var form = new ZalnoBexUserExportViewModel { Id = id, PostUrl = Url.Action("EditExport", new { id }), DestinationType = destinationType, Exporter = new UserExporterFormViewModel { Settings = settings } };
            return View(new EditExportViewModel { TaskId = id, Name = exporter.Name, ExporterType = PAUserExporterTypes.ZalnoBex, ExporterViewModel = form, IsSchedulable = exporter.IsSchedulable, SendEmailNotification = exporter.SendEmailNotification });
        }

        /// <summary>
        /// Renames an exporter (its own form) or sets its folder (the destination form, which posts
        /// no name and the folder as Destination.UNCPath).
        /// </summary>
        [HttpPost]
        public ActionResult EditExport(EditExportViewModel model, [Bind(Prefix = "Destination")] FileExportDestinationNetworkFolder destination = null, PAExportDestinationType? destinationType = null)
        {
            BaseUserExporter exporter = _service.GetExporter(model.TaskId);
            if (exporter == null)
                return HttpNotFound();
            if (destinationType.HasValue && destinationType != PAExportDestinationType.NetworkFolder)
                return Json(new { success = false, errors = new[] { "Only a folder destination is set on this form." } });
            if (destination?.UNCPath != null && exporter.Destination is FileExportDestinationNetworkFolder folder)
                folder.UNCPath = destination.UNCPath;
            else if (destination?.UNCPath != null)
                exporter.Destination = destination;
            else
            {
                exporter.Name = model.Name;
                exporter.SendEmailNotification = model.SendEmailNotification;
            }
            return Stored(_service.UpdateExporter(exporter), exporter, "EditExport");
        }

        [HttpPost]
        public ActionResult ExportStart(int exportId)
        {
            if (_service.GetExporter(exportId) == null)
                return HttpNotFound();
            return Started(StartSavedTask(exportId));
        }

        public ActionResult ExportStatus(int exportId)
        {
            // the status page's Stop link (a GET) names the latest run
            _taskService.GetStatus(exportId, out int taskStatusId, out bool repeatJob);
            return TaskStatus(exportId, Url.Action("ExportStart", new { exportId }), Url.Action("ExportStop", new { exportId, taskStatusId }));
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public ActionResult ExportStop(int exportId, int taskStatusId)
        {
            return TaskStop(exportId, taskStatusId);
        }

        /// <summary>Deletes a user importer or exporter with its schedules.</summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            ValidateResult result = _service.DeleteImporterExporter(id);
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }

        /// <summary>The stored task's page; the errors when it was refused (null: the form was invalid).</summary>
        private ActionResult Stored(ValidateResult result, PATask task, string action)
        {
            if (result != null && result.Success)
                return RedirectToAction(action, new { id = task.TaskId });
            IEnumerable<string> errors = result == null ? ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) : result.Errors.Select(e => e.Message);
            return Json(new { success = false, errors });
        }

        private ActionResult Started(StartTaskResult result)
        {
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }
    }
}
