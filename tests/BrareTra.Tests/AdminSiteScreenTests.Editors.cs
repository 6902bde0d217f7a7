/*
 * Checks that import and export task definitions created, edited, listed and deleted on the admin
 * screens are stored through IPATaskService and read back as the right task types. Each test seeds
 * tasks or settings directly through the services and acts through freshly built controllers. It
 * then checks both the returned view model and what is stored. Deletes are also tried on a task of
 * another kind, which must be refused and left in place.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The stored task definitions created on the admin site's screens.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>The custom field import screen with the posted form fields.</summary>
        private CustomFieldImportExportController CustomFieldImportForm(params string[] fields)
        {
            // Callers pass the fields as name, value pairs, such as "Name", "Projects in".
            return WithForm(CustomFieldImports(), fields);
        }

        [Fact]
        public void CustomFieldImportCreatedOnTheScreenIsListedAndReadBackByTheTaskRunner()
        {
            // The field is created first so it has a FieldId for the form to refer to.
            var field = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };
            _kernel.Get<ICustomFieldService>().CreateField(field);
            var imports = CustomFieldImportForm("Name", "Projects in", "Import.FieldId", field.FieldId.ToString(), "Import.OverrideExisting", "true", "Import.Source.UNCPath", Path.GetTempPath());

            // A successful create redirects to ImportStart with the new task's id in importId.
            var created = (RedirectToRouteResult)imports.CreateImport(PACustomFieldImporterType.GenericCSVFile, PAImportSourceType.NetworkFolder);

            Assert.Equal("ImportStart", created.RouteValues["action"]);
            var tasks = _kernel.Get<IPATaskService>();
            // Stores two runs: a Running one started now and a Successful one started an hour
            // earlier. The listing is expected to report Running, the state of the later run.
            foreach (var run in new[] { PATaskState.Running, PATaskState.Successful })
                tasks.CreateStatus(new PATaskStatus { TaskId = (int)created.RouteValues["importId"], Name = "Projects in", TaskClass = PATaskClass.CustomFieldImport, State = run, StartTimeStamp = run == PATaskState.Running ? DateTime.Now : DateTime.Now.AddHours(-1) });
            var listed = ((IndexViewModel)((ViewResult)CustomFieldImports().Index()).Model).Imports.Single();
            Assert.Equal(new object[] { created.RouteValues["importId"], "Projects in", "Project", PATaskState.Running }, new object[] { listed.TaskId, listed.TaskName, listed.FieldCaption, listed.Status.State });
            int runId; bool repeats;
            // FromDefinition rebuilds the task from its stored definition. The cast confirms the
            // CSV importer type was stored, and the following asserts confirm the field, override
            // flag and folder came through. The runId and repeats outputs are not used.
            var import = (GenericCSVCustomFieldValuesFileImporter)PATask.FromDefinition(tasks.GetStatus(listed.TaskId, out runId, out repeats));
            Assert.Equal(field.FieldId, import.FieldId);
            Assert.True(import.OverrideExisting);
            Assert.Equal(Path.GetTempPath(), ((FileImportSourceNetworkFolder)import.Source).UNCPath);
        }

        [Fact]
        public void CustomFieldImportIsRenamedAndDeletedOnTheScreen()
        {
            // Per the later format-change test, this import is a CSV importer named "Projects in"
            // for field 1, reading the temp folder.
            int importId = StoredCustomFieldImport();
            // A task of another kind, used to show that Delete on this screen refuses ids that are
            // not custom field tasks.
            var otherTask = new BrareTra.RALNOTEC.JobMerge.JobMergeImporter { Name = "Merge in", Source = new FileImportSourceNetworkFolder { UNCPath = Path.GetTempPath() } };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(otherTask);
            var imports = CustomFieldImports();

            // Renames through the inline edit and reads the new name back from the edit screen.
            Assert.Equal(BrareTra.Web.Infrastructure.AjaxResultStatus.Success, Field(imports.UpdateImportInline(importId, "Name", "Projects 2025"), "ResultStatus"));
            Assert.Equal("Projects 2025", ((BaseCustomFieldImporter)((ViewResult)imports.EditImport(importId)).Model).Name);
            Assert.False((bool)Field(imports.Delete(otherTask.TaskId), "success"));
            Assert.True((bool)Field(imports.Delete(importId), "success"));
            Assert.Empty(((IndexViewModel)((ViewResult)imports.Index()).Model).Imports);
            Assert.NotNull(_kernel.Get<IPATaskService>().GetTask(otherTask.TaskId));
        }

        [Fact]
        public void CustomFieldImportRunsWithAnUploadedFile()
        {
            // The working and payload paths both point at a unique folder written straight into
            // the settings, so the uploaded file lands there; finally removes it.
            string folder = Path.Combine(Path.GetTempPath(), "braretra-cfupload-" + Guid.NewGuid().ToString("N"));
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder } });
            var import = new GenericCSVCustomFieldValuesFileImporter { Name = "Projects in", FieldId = 1, Source = new FileImportSourceUpload() };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(import);
            try
            {
                // Without a file, ImportStart returns the upload dialog for the task, with the
                // text for column 1.
                var dialog = (ViewResult)CustomFieldImports().ImportStart(new BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskUploadAndRunViewModel { TaskId = import.TaskId });
                Assert.Equal(new object[] { "ImportUploadDialog", import.TaskId, "Column 1: the entry type" }, new object[] { dialog.ViewName, ((BrareTra.RALNOTEC.Web.ViewModels.Shared.ImportUploadDialogViewModel)dialog.Model).ImporterId, ((BrareTra.RALNOTEC.Web.ViewModels.Shared.ImportUploadDialogViewModel)dialog.Model).Column1Enumeration });

                // With a file, the content is saved unchanged as the only file in the task's
                // upload folder. A run is also scheduled: asking for schedules due up to a minute
                // ahead includes one due now.
                var started = (ViewResult)CustomFieldImports().ImportStart(new BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskUploadAndRunViewModel { TaskId = import.TaskId, File = new PostedFile("values.csv", "4,1,Apollo\n") });
                Assert.Equal("AjaxOperationStart", started.ViewName);
                Assert.Equal("4,1,Apollo\n", File.ReadAllText(Directory.GetFiles(FileImportSourceUpload.UploadFolder(folder, import.TaskId)).Single()));
                Assert.Contains(_kernel.Get<IPATaskService>().GetPendingSchedules(DateTime.Now.AddMinutes(1)), s => s.TaskId == import.TaskId);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CustomFieldExportDestinationFormIsTheDestinationsOwn()
        {
            // A network folder gets its own new destination object as the partial's model; Email
            // gets no model.
            var folder = (PartialViewResult)CustomFieldImports().DestinationConfig(PAExportDestinationType.NetworkFolder);
            Assert.Equal("_ExportDestinationConfig", folder.ViewName);
            Assert.IsType<FileExportDestinationNetworkFolder>(folder.Model);
            Assert.Null(((PartialViewResult)CustomFieldImports().DestinationConfig(PAExportDestinationType.Email)).Model);
        }

        [Fact]
        public void CustomFieldImportSourceFormIsTheSourcesOwn()
        {
            var folder = (PartialViewResult)CustomFieldImports().SourceConfig(PAImportSourceType.NetworkFolder);
            Assert.Equal("_ImportSourceConfig", folder.ViewName);
            Assert.IsType<FileImportSourceNetworkFolder>(folder.Model);
            Assert.IsType<FileImportSourceUpload>(((PartialViewResult)CustomFieldImports().SourceConfig(PAImportSourceType.Upload)).Model);
            // An HTTP download source has no form model.
            Assert.Null(((PartialViewResult)CustomFieldImports().SourceConfig(PAImportSourceType.HttpDownload)).Model);
        }

        [Fact]
        public void StoredCustomFieldExportIsListedAndDeletedOnTheScreen()
        {
            var field = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };
            _kernel.Get<ICustomFieldService>().CreateField(field);
            var export = new PA7CustomFieldValuesFileExporter { Name = "Projects out", FieldId = field.FieldId, Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() } };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(export);
            // A stored run, so the delete can be shown to remove the export's run history too.
            var run = new PATaskStatus { TaskId = export.TaskId, Name = export.Name, TaskClass = export.TaskClass, State = PATaskState.Successful, StartTimeStamp = System.DateTime.Now };
            _kernel.Get<IPATaskService>().CreateStatus(run);
            var exports = CustomFieldImports();

            var listed = ((IndexViewModel)((ViewResult)exports.Index()).Model).Exports.Single();
            Assert.Equal(new object[] { export.TaskId, "Projects out", "Project", PAExportDestinationType.NetworkFolder }, new object[] { listed.TaskId, listed.TaskName, listed.FieldCaption, listed.ExportDestinationType });
            Assert.True((bool)Field(exports.Delete(export.TaskId), "success"));
            Assert.Empty(((IndexViewModel)((ViewResult)exports.Index()).Model).Exports);
            Assert.Null(_kernel.Get<IPATaskService>().GetStatusById(run.TaskStatusId)); // its run history goes with it
        }

        [Fact]
        public void CustomFieldImportFileFormatIsChangedOnTheScreenOnceConfirmed()
        {
            int importId = StoredCustomFieldImport();
            var imports = CustomFieldImports();

            // The GET form is prefilled from the stored import.
            var form = (EditImportViewModel)((PartialViewResult)imports.ChangeImporterConfig(importId)).Model;
            Assert.Equal(new object[] { importId, "Projects in", PACustomFieldImporterType.GenericCSVFile, 1 }, new object[] { form.ImportId, form.Name, form.ImporterType, form.ImporterViewModel.FieldId });

            // Without the confirm flag the change is an error, and the stored task keeps its CSV
            // type.
            var unconfirmed = (AjaxResult)((JsonResult)imports.ChangeImporterConfig(form, PACustomFieldImporterType.BrareTra5File, PAImportSourceType.NetworkFolder)).Data;
            Assert.Equal(AjaxResultStatus.Error, unconfirmed.ResultStatus);
            Assert.IsType<GenericCSVCustomFieldValuesFileImporter>(_kernel.Get<IPATaskService>().GetTask(importId));

            // Confirmed, the stored task is replaced by a PA5 importer that keeps the name, field
            // and source folder.
            var changed = (AjaxResult)((JsonResult)imports.ChangeImporterConfig(form, PACustomFieldImporterType.BrareTra5File, PAImportSourceType.NetworkFolder, true)).Data;
            Assert.Equal(AjaxResultStatus.Success, changed.ResultStatus);
            var import = Assert.IsType<PA5CustomFieldValuesFileImporter>(_kernel.Get<IPATaskService>().GetTask(importId));
            Assert.Equal(new object[] { "Projects in", 1, Path.GetTempPath() }, new object[] { import.Name, import.FieldId, ((FileImportSourceNetworkFolder)import.Source).UNCPath });
        }

        [Fact]
        public void CustomFieldImporterFormShowsTheChosenField()
        {
            int fieldId = CustomFieldWithCaption("Project");

            // Passing a field id loads that field into the importer model, so its caption can be
            // shown.
            var shown = (PartialViewResult)CustomFieldImports().ImporterConfig(PACustomFieldImporterType.BrareTra5File, fieldId);

            Assert.Equal("_ImportImporterConfig", shown.ViewName);
            var importer = Assert.IsType<PA5ValuesFileImporterViewModel>(shown.Model);
            Assert.Equal("Project", importer.PACustomField.Caption);
        }

        [Fact]
        public void CustomFieldExportFileFormatIsNotChangedForAnImport()
        {
            int importId = StoredCustomFieldImport();

            // Asking to change an export's format for an import id gives the error dialog, and the
            // confirmed post is also an error; the import stays stored as it was.
            var refused = CustomFieldImports().ChangeExporterConfig(importId);

            Assert.Equal("TaskErrDialog", ((PartialViewResult)refused).ViewName);
            Assert.Equal(AjaxResultStatus.Error, ((AjaxResult)((JsonResult)CustomFieldImports().ChangeExporterConfig(new EditExportViewModel { ExportId = importId }, PACustomFieldExporterType.ZalnoBexFile, PAExportDestinationType.NetworkFolder, true)).Data).ResultStatus);
            Assert.IsType<GenericCSVCustomFieldValuesFileImporter>(_kernel.Get<IPATaskService>().GetTask(importId));
        }

        [Fact]
        public void CustomFieldImportOfAKindThatReadsNoFolderIsRefused()
        {
            var imports = CustomFieldImportForm("Name", "Projects in", "Import.FieldId", "1", "Import.Source.UNCPath", Path.GetTempPath());

            // The LanneTiaFile kind with a network folder source is refused: success is false and
            // nothing is stored.
            var refused = imports.CreateImport(PACustomFieldImporterType.LanneTiaFile, PAImportSourceType.NetworkFolder);

            Assert.False((bool)Field(refused, "success"));
            Assert.Empty(((IndexViewModel)((ViewResult)CustomFieldImports().Index()).Model).Imports);
        }

        [Fact]
        public void StoredJobExportIsListedAndDeletedOnTheScreen()
        {
            // A job export with one column; the service's result must report success before the
            // screen is used.
            var exporter = new BrareTra.RALNOTEC.JobExport.JobXmlFileExporter
            {
                Name = "Monthly jobs",
                DateFormat = "yyyy-MM-dd",
                TimeFormat = "HH:mm",
                SearchCriteria = new JobSearchCriteria(),
                Columns = new System.Collections.Generic.List<BrareTra.RALNOTEC.JobExport.JobExportColumn> { new BrareTra.RALNOTEC.JobExport.JobExportColumn { ColumnKey = "UserName", DisplayName = "User" } },
                Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            Assert.True(_kernel.Get<BrareTra.RALNOTEC.JobExport.IJobExportService>().Create(exporter).Success);
            int otherTask = StoredCustomFieldImport();
            var exports = Controller<JobExportController>();

            var listed = ((BrareTra.RALNOTEC.Web.ViewModels.JobExport.IndexViewModel)((ViewResult)exports.Index()).Model).Exports.Single();
            Assert.Equal(new object[] { exporter.TaskId, "Monthly jobs", PAExportDestinationType.NetworkFolder }, new object[] { listed.TaskId, listed.TaskName, listed.ExportDestinationType });
            // The custom field import is refused here and, as checked last, stays stored.
            Assert.False((bool)Field(exports.Delete(otherTask), "success"));
            Assert.True((bool)Field(exports.Delete(exporter.TaskId), "success"));
            Assert.Empty(((BrareTra.RALNOTEC.Web.ViewModels.JobExport.IndexViewModel)((ViewResult)exports.Index()).Model).Exports);
            Assert.NotNull(_kernel.Get<IPATaskService>().GetTask(otherTask));
        }

        [Fact]
        public void StoredJobMergesAreListedAndDeletedOnTheScreen()
        {
            var tasks = _kernel.Get<IPATaskService>();
            // One merge export and one merge import, plus a custom field import as the task of
            // another kind.
            var export = new BrareTra.RALNOTEC.JobMerge.JobMergeExporter { Name = "Merge to head office", MergeCode = "BR1", Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() } };
            var import = new BrareTra.RALNOTEC.JobMerge.JobMergeImporter { Name = "Merge from branch 1", Source = new FileImportSourceNetworkFolder { UNCPath = Path.GetTempPath() } };
            tasks.CreateTemporaryTask(export);
            tasks.CreateTemporaryTask(import);
            int otherTask = StoredCustomFieldImport();
            var merges = Controller<JobMergeController>();

            Assert.Equal(new[] { "Merge to head office" }, ((System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>)((PartialViewResult)merges.ExporterList()).Model).Select(m => m.Name));
            Assert.Equal(new object[] { "Merge from branch 1", PAImportSourceType.NetworkFolder }, ((System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>)((PartialViewResult)merges.ImporterList()).Model).SelectMany(m => new object[] { m.Name, m.SourceType }));
            // Gives this controller's route data a controller value before the view is rendered
            // through it.
            merges.RouteData.Values["controller"] = "JobMerge";
            // The rendered list shows the source type by its enum name in a table cell.
            Assert.Contains("<td>NetworkFolder</td>", Render(merges, "~/Views/JobMerge/ImporterExporterList.cshtml", ((PartialViewResult)merges.ImporterList()).Model));
            // This Delete returns an AjaxResult directly rather than a JSON-wrapped one.
            Assert.Equal(AjaxResultStatus.Error, ((AjaxResult)merges.Delete(otherTask)).ResultStatus);
            Assert.Equal(AjaxResultStatus.Success, ((AjaxResult)merges.Delete(export.TaskId)).ResultStatus);
            Assert.Equal(AjaxResultStatus.Success, ((AjaxResult)merges.Delete(import.TaskId)).ResultStatus);
            // A deleted merge export is still stored but disabled, and it drops out of both lists.
            Assert.False(((BrareTra.RALNOTEC.JobMerge.JobMergeExporter)tasks.GetTask(export.TaskId)).IsEnabled);
            Assert.Empty((System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>)((PartialViewResult)merges.ExporterList()).Model);
            Assert.Empty((System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>)((PartialViewResult)merges.ImporterList()).Model);
            Assert.NotNull(tasks.GetTask(otherTask));
        }
    }
}
