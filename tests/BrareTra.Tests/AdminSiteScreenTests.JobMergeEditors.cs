/*
 * Tests the job merge screen through JobMergeController. Merge exports and imports are created
 * from posted forms, run directly with a TaskConcierge working folder, and checked against the
 * database. Data takes a round trip: seeded jobs are written to a merge file by the export, the
 * Job table is emptied, and the import, reading a shared folder or an uploaded file, must bring
 * the job back. Other tests cover merge companies, inline export settings, per-field merge code
 * overrides, and the partial views for destination and source details. Tests that write files use
 * a Guid-named temporary folder deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job merge exports and imports created on the job merge screen.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void MergeExportAndImportAreCreatedOnTheScreenAndRun()
        {
            string folder = Path.Combine(Path.GetTempPath(), "braretra-merge-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Seeds a user, the printer and one printed job, the least data a merge export needs
            // to write one job.
            _database.Execute(@"INSERT INTO User (UserId, UserName, NetworkName, DateModified, DateLastPrint) VALUES (7, 'ann', 'ann', '2026-01-01', '2026-11-02');
INSERT INTO Printer (DeviceId, Name, Host) VALUES (10, 'Branch laser', 'br1-print');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 7, 10, 1, 'plan.pdf', '2026-11-02 09:00:00');");
            try
            {
                // The export posts merge code BR1 and export type All to a network folder; the id
                // is read from the JSON result.
                int exportId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "To head office", "MergeCode", "BR1", "ExportType", "All", "Destination.UNCPath", folder)
                    .CreateExport(PAExportDestinationType.NetworkFolder), "id");
                // The import reads the same folder the export writes to and files what it reads
                // under company 1.
                int importId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "From branch 1", "ImportAsCompany", "1", "Source.UNCPath", folder)
                    .CreateImport(PAImportSourceType.NetworkFolder), "id");
                // A CustomService import posted with only a name is refused with success false.
                Assert.False((bool)Field(WithForm(Controller<JobMergeController>(), "Name", "Nowhere").CreateImport(PAImportSourceType.CustomService), "success"));

                var tasks = _kernel.Get<IPATaskService>();
                // The export runs with its own out working folder so its temporary files stay
                // apart from the shared folder.
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(exportId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "out")).FullName)).Result.State);
                // Emptying Job means the job the query finds below can only have come from the
                // merge file.
                _database.Execute("DELETE FROM Job");
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(importId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "in")).FullName)).Result.State);
                // The SQLite || operator joins the document name and the user's network name, so
                // the single value shows the imported job was linked to the user again.
                Assert.Equal("plan.pdf|ann", _database.Query("SELECT DocumentName || '|' || u.NetworkName FROM Job j JOIN User u ON u.UserId = j.UserId"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MergeImportRunsOnAnUploadedMergeFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "braretra-mergeupload-" + Guid.NewGuid().ToString("N"));
            // Stores the task working and payload folders in the settings.
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder } });
            // Loads the stored settings into CachedSettings before the upload runs, since the
            // controller is driven without the site's startup code.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            CachedSettings.RefreshSettings();
            _database.Execute(@"INSERT INTO User (UserId, UserName, NetworkName, DateModified, DateLastPrint) VALUES (7, 'ann', 'ann', '2026-01-01', '2026-11-02');
INSERT INTO Printer (DeviceId, Name, Host) VALUES (10, 'Branch laser', 'br1-print');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 7, 10, 1, 'plan.pdf', '2026-11-02 09:00:00');");
            try
            {
                var tasks = _kernel.Get<IPATaskService>();
                // The export writes into a share subfolder, from which the test later reads the
                // merge file to upload.
                int exportId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "To head office", "MergeCode", "BR1", "ExportType", "All", "Destination.UNCPath", Directory.CreateDirectory(Path.Combine(folder, "share")).FullName)
                    .CreateExport(PAExportDestinationType.NetworkFolder), "id");
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(exportId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "out")).FullName)).Result.State);
                _database.Execute("DELETE FROM Job");
                // An Upload import is created with no source path, because its file arrives with
                // the run request.
                int importId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "Uploaded branch", "ImportAsCompany", "1").CreateImport(PAImportSourceType.Upload), "id");

                var dialog = (PartialViewResult)Controller<JobMergeController>().ImportUploadDialog(importId);
                Assert.Equal(importId, ((TaskUploadAndRunViewModel)dialog.Model).TaskId);
                // Uploads the exported BR1.txt's contents as a posted file, and the start answers
                // with the AjaxOperationStart view.
                var started = (ViewResult)Controller<JobMergeController>().ImportStart(new TaskUploadAndRunViewModel { TaskId = importId, File = new PostedFile("BR1.txt", File.ReadAllText(Path.Combine(folder, "share", "BR1.txt"))) });
                Assert.Equal("AjaxOperationStart", started.ViewName);
                // Starting the upload leaves a schedule for the import that is pending within the
                // next minute.
                Assert.Contains(tasks.GetPendingSchedules(DateTime.Now.AddMinutes(1)), s => s.TaskId == importId);
                // the task runner's run (its status, the first, and its data folder)
                Assert.True(tasks.CreateStatus(new PATaskStatus { TaskId = importId, Name = "Uploaded branch", State = PATaskState.Running, StartTimeStamp = DateTime.Now }).Success);
                // Runs the import with a working folder named 1, next to the status row just
                // created, the way the existing comment describes the runner's run.
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(importId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "1")).FullName)).Result.State);
                Assert.Equal("plan.pdf", _database.Query("SELECT DocumentName FROM Job"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MergeCompaniesAreAddedRenamedAndDeletedOnTheSettingsScreen()
        {
            var merges = Controller<JobMergeController>();
            // Creates a company and reads its id from the JSON result.
            int id = (int)Field(merges.CreateCompany(new CompanyViewModel { Name = "Branch 1", MergeCode = "BR1" }), "id");
            // A second company with the same name is refused even with a different merge code.
            Assert.False((bool)Field(merges.CreateCompany(new CompanyViewModel { Name = "Branch 1", MergeCode = "BR2" }), "success"));
            // Renaming keeps the merge code, and the config page below lists the new name with
            // BR1.
            Assert.True((bool)Field(merges.EditCompany(id, new CompanyViewModel { Name = "Branch one", MergeCode = "BR1" }), "success"));
            var config = (ConfigViewModel)((ViewResult)merges.Config()).Model;
            Assert.Equal("Default", config.DefaultCompanyName);
            // An inline default-company update with no field and no value is answered as an error.
            Assert.Equal(AjaxResultStatus.Error, ((AjaxResult)merges.UpdateDefaultCompanyInline(id, null, null)).ResultStatus);
            Assert.Contains(config.Companies, c => c.Name == "Branch one" && c.MergeCode == "BR1");
            // Deleting company 1 is refused, while the new company's delete succeeds and the
            // service then returns null for its id.
            Assert.False((bool)Field(merges.DeleteCompany(1), "success"));
            Assert.True((bool)Field(merges.DeleteCompany(id), "success"));
            Assert.Null(_kernel.Get<ICompanyService>().GetCompany(id));
        }

        [Fact]
        public void MergeExportSettingIsChangedInPlace()
        {
            var export = new BrareTra.RALNOTEC.JobMerge.JobMergeExporter { Name = "To head office", MergeCode = "BR1", Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() } };
            // Stored as a temporary task, so the controller edits an exporter that was never
            // created through the form.
            _kernel.Get<IPATaskService>().CreateTemporaryTask(export);
            var merges = Controller<JobMergeController>();
            // The inline update returns EmptyResult and writes its JSON to the response, which the
            // next line reads from the test's StatusResponse.
            Assert.IsType<EmptyResult>(merges.ExportUpdateInline(export.TaskId, "MergeCode", "BR2"));
            Assert.Contains("\"success\":true", ((StatusResponse)merges.HttpContext.Response).Written.ToString());
            Assert.Equal("BR2", ((BrareTra.RALNOTEC.JobMerge.JobMergeExporter)_kernel.Get<IPATaskService>().GetTask(export.TaskId)).MergeCode);
            // Changing ExportType inline is refused with an error result.
            Assert.Equal(AjaxResultStatus.Error, ((AjaxResult)merges.ExportUpdateInline(export.TaskId, "ExportType", "SinceLastExport")).ResultStatus);
            // a custom field's merge code overridden for the export (the built-in fields, below 200, take none)
            var field = new CustomField { Caption = "Project", MergeCode = "PRJ" };
            _kernel.Get<ICustomFieldService>().CreateField(field);
            // Overrides the new field's merge code for this export only; the edit page's list
            // shows the override marked as overridden.
            Assert.True((bool)Field(Controller<JobMergeController>().OverrideExportMergeCode(export.TaskId, new CustomFieldViewModel { FieldId = field.FieldId, MergeCode = "PROJ" }), "success"));
            Assert.Contains(((System.Collections.Generic.List<CustomFieldViewModel>)((ViewResult)Controller<JobMergeController>().EditExport(export.TaskId)).ViewBag.FieldMergeCodes), c => c.Caption == "Project" && c.MergeCode == "PROJ" && c.Overridden);
        }

        [Fact]
        public void MergeFormsHoldTheDestinationAndSourceSettings()
        {
            // Choosing FTP upload yields an empty FileExportDestinationFtpUpload as the form's
            // model.
            Assert.IsType<FileExportDestinationFtpUpload>(((PartialViewResult)Controller<JobMergeController>().GetExportDestinationDetails(PAExportDestinationType.FtpUpload)).Model);
            // HTTP download yields no model for the source form.
            Assert.Null(((PartialViewResult)Controller<JobMergeController>().GetImportSourceDetails(PAImportSourceType.HttpDownload)).Model);
            // The create-import form's company list includes the Default company.
            Assert.Contains((System.Collections.Generic.List<CompanyViewModel>)((PartialViewResult)Controller<JobMergeController>().CreateImport()).ViewBag.Companies, c => c.Name == "Default");
            int importId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "From branch 1", "ImportAsCompany", "1", "Source.UNCPath", @"\\br1\merge").CreateImport(PAImportSourceType.NetworkFolder), "id");
            // The import's source form reads back the UNC path exactly as it was posted.
            Assert.Equal(@"\\br1\merge", ((FileImportSourceNetworkFolder)((PartialViewResult)Controller<JobMergeController>().ImportEditSource(importId)).Model).UNCPath);
        }
    }
}
