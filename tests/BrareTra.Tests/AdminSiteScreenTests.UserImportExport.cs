/*
 * Checks user importers and exporters that are stored through the user import/export controller
 * and run as tasks. Each test creates an importer or exporter, reads its task id from the
 * redirect, and runs it through IPATaskService's ExecuteAsync with a TaskConcierge over a working
 * folder, then checks the users or files it produced. The CSV test stores task settings through a
 * unit of work and refreshes the settings cache before anything reads them. It also follows an
 * upload from quick import through the run's status, stop link and cancellation. Temporary folders
 * are removed in finally blocks even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// User importers and exporters stored on the user import/export screen and run as the task
    /// runner runs them.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// A fake upload held in memory; its content is stored as UTF-8 bytes, so ContentLength
        /// counts bytes, not characters.
        /// </summary>
        private sealed class PostedFile : HttpPostedFileBase
        {
            private readonly byte[] _content;
            public PostedFile(string name, string content) { FileName = name; _content = Encoding.UTF8.GetBytes(content); }
            public override string FileName { get; }
            public override int ContentLength => _content.Length;
            public override void SaveAs(string filename) { File.WriteAllBytes(filename, _content); }
            /// <summary>
            /// Each read returns a new stream positioned at the start, so the file can be read more
            /// than once.
            /// </summary>
            public override Stream InputStream => new MemoryStream(_content);
        }

        private int StoredTaskId(ActionResult created)
        {
            // The cast throws, and fails the test, if creation did not redirect; the new task's id
            // is read from the "id" route value.
            return (int)((RedirectToRouteResult)created).RouteValues["id"];
        }

        [Fact]
        public void CsvUserImportsFromAFolderAndFromAnUploadAreStoredAndRun()
        {
            // A GUID in the folder name keeps runs from sharing or colliding with leftover
            // folders.
            string folder = Path.Combine(Path.GetTempPath(), "braretra-userimport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "share"));
            File.WriteAllText(Path.Combine(folder, "share", "users.csv"), ",jsmith,jsmith@example.com,John,Smith,Staff,0,True,CORP,Sales,False,False,False\n");
            // The working and payload folders are saved as system settings in one unit of work.
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder } });
            // The cache is set up and then refreshed, so the controllers and tasks see the folders
            // just saved.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            CachedSettings.RefreshSettings();
            try
            {
                // The folder source reads from the share subfolder that holds users.csv.
                int fromFolder = StoredTaskId(Controller<UserImportExportController>().CreateImport(new CreateImportViewModel { Name = "Staff", ImportType = RALNOTEC.UserImportExport.PAUserImporterTypes.LanneTia }, RALNOTEC.ImportExport.PAImportSourceType.NetworkFolder, new RALNOTEC.ImportExport.FileImportSourceNetworkFolder { UNCPath = Path.Combine(folder, "share") }, null, 2));
                int fromUpload = StoredTaskId(Controller<UserImportExportController>().CreateImport(new CreateImportViewModel { Name = "Upload", ImportType = RALNOTEC.UserImportExport.PAUserImporterTypes.LanneTia }, RALNOTEC.ImportExport.PAImportSourceType.Upload, null, null, 2));
                var list = (List<ListImportViewModel>)((ViewResult)Controller<UserImportExportController>().Index()).Model;
                // Both imports are listed, in the order they were created.
                Assert.Equal(new[] { RALNOTEC.ImportExport.PAImportSourceType.NetworkFolder, RALNOTEC.ImportExport.PAImportSourceType.Upload }, list.ConvertAll(i => i.ImportSourceType).ToArray());

                var tasks = _kernel.Get<IPATaskService>();
                // Running the folder import creates exactly one new user.
                Assert.Contains("new users: 1", tasks.GetTask(fromFolder).ExecuteAsync(new TaskConcierge(folder)).Result.Message);
                Assert.Equal("John Smith", new UserService().GetByNetworkName("jsmith").DisplayName);

                // Run now with an upload: the run collects the uploaded file.
                Assert.True((bool)Field(Controller<UserImportExportController>().QuickImport(fromUpload, new List<HttpPostedFileBase> { new PostedFile("more.csv", ",mjones,mjones@example.com,Mary,Jones,Staff,0,True,,Print,False,False,False\n") }), "success"));
                // Quick import queues the task: a schedule for it is pending within the next
                // minute.
                Assert.Contains(tasks.GetPendingSchedules(DateTime.Now.AddMinutes(1)), s => s.TaskId == fromUpload);
                // the task runner's run: its status (the first, 1) and its data folder
                Assert.True(tasks.CreateStatus(new PATaskStatus { TaskId = fromUpload, Name = "Upload", State = PATaskState.Running, StartTimeStamp = DateTime.Now }).Success);
                // The import list shows the latest status of each task.
                var latest = ((List<ListImportViewModel>)((ViewResult)Controller<UserImportExportController>().Index()).Model).Find(i => i.TaskId == fromUpload).Status;
                Assert.Equal(new object[] { PATaskState.Running, fromUpload }, new object[] { latest.State, latest.TaskId });
                // the status page's Stop link names the run
                var imports = Controller<UserImportExportController>();
                // A single route plus a controller route value is enough for the controller's
                // UrlHelper to build the stop link.
                var routes = new System.Web.Routing.RouteCollection();
                routes.MapRoute("Pages", "{controller}/{action}");
                imports.ControllerContext.RouteData.Values["controller"] = "UserImportExport";
                imports.Url = new UrlHelper(imports.ControllerContext.RequestContext, routes);
                // The stop link carries both the import and the status id in its query.
                Assert.EndsWith("/UserImportExport/ImportStop?importId=" + fromUpload + "&taskStatusId=1", ((BrareTra.Web.Infrastructure.AjaxOperationStatusOptions)((ViewResult)imports.ImportStatus(fromUpload)).Model).StopTaskPartialId);
                // the other import's stop leaves this run alone; its own asks it to stop
                Controller<UserImportExportController>().ImportStop(fromFolder, 1);
                Assert.Equal(PATaskState.Running, tasks.GetStatusById(1).State);
                Controller<UserImportExportController>().ImportStop(fromUpload, 1);
                // A matching stop only marks the run as CancelPending; it does not end it.
                Assert.Equal(PATaskState.CancelPending, tasks.GetStatusById(1).State);
                // The run gets a working folder named after status 1, and importing the uploaded
                // file succeeds there.
                Directory.CreateDirectory(Path.Combine(folder, "1"));
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(fromUpload).ExecuteAsync(new TaskConcierge(Path.Combine(folder, "1"))).Result.State);
                Assert.Equal("Mary Jones", new UserService().GetByNetworkName("mjones").DisplayName);
            }
            finally
            {
                // Removes the whole temporary tree, share and run folders included.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DirectoryUserImportIsStoredAndRun()
        {
            // TestDirectory is disposable and provides the directory server the import reads from.
            using (var directory = new TestDirectory())
            {
                // the users whose surname is one of the form's values (its filter)
                var form = new ActiveDirectoryImporterViewModel { ADSourceFilter = PAImportExportADSourceFilterType.DirectoryAttribute, DirectoryAttributeName = "sn", DirectoryAttributeValues = "Baker, Smith" };
                // The directory server and the filter form are passed to CreateImport.
                int id = StoredTaskId(Controller<UserImportExportController>().CreateImport(new CreateImportViewModel { Name = "Directory", ImportType = RALNOTEC.UserImportExport.PAUserImporterTypes.ActiveDirectory }, 0, null, directory.Server, 2, 0, form));
                Assert.Equal("Directory", ((EditImportViewModel)((ViewResult)Controller<UserImportExportController>().EditImport(id)).Model).Name);

                // Runs with the temp folder as the working folder; this import reads from the
                // directory, not from a file.
                var result = _kernel.Get<IPATaskService>().GetTask(id).ExecuteAsync(new TaskConcierge(Path.GetTempPath())).Result;

                Assert.Equal(PATaskResultState.Success, result.State);
                // The trailing comma makes this match a count of exactly 1 rather than one that
                // starts with 1.
                Assert.Contains("new users: 1,", result.Message);
                Assert.Equal("Bob Baker", new UserService().GetByNetworkName("bob").DisplayName);
                // An account the surname filter does not select is not imported.
                Assert.Null(new UserService().GetByNetworkName("alice"));
            }
        }

        [Fact]
        public void UserExportIsStoredAndWritesToItsFolder()
        {
            // Work is the run's working folder, and old is the first destination that is later
            // replaced.
            string folder = Path.Combine(Path.GetTempPath(), "braretra-userexport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "work"));
            Directory.CreateDirectory(Path.Combine(folder, "old"));
            // The user is created directly, so the export has a row to write.
            new UserService().CreateUser(new User { UserName = "jsmith", NetworkName = "jsmith", PIN = "4711" });
            try
            {
                int id = StoredTaskId(Controller<UserImportExportController>().CreateExport(new CreateExportViewModel { Name = "Users out" }, new RALNOTEC.ImportExport.FileExportDestinationNetworkFolder { UNCPath = Path.Combine(folder, "old") }));
                var exports = Controller<UserImportExportController>();
                // EditExport gets a UrlHelper over an empty route table before it is called.
                exports.Url = new UrlHelper(exports.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());
                var edit = (EditExportViewModel)((ViewResult)exports.EditExport(id)).Model;
                // The edit page shows the stored name and destination folder.
                Assert.Equal(new object[] { "Users out", Path.Combine(folder, "old") }, new object[] { edit.Name, edit.Exporter.Settings.UNCPath });
                // the edit page's destination form (ZalnoBexDestinationSettings) posts the new folder alone
                exports.EditExport(new EditExportViewModel { Id = id }, new RALNOTEC.ImportExport.FileExportDestinationNetworkFolder { UNCPath = folder }, RALNOTEC.ImportExport.PAExportDestinationType.NetworkFolder);

                // The run happens in the work subfolder.
                Assert.Equal(PATaskResultState.Success, _kernel.Get<IPATaskService>().GetTask(id).ExecuteAsync(new TaskConcierge(Path.Combine(folder, "work"))).Result.State);
                // The file appears in the root folder, so the edited destination replaced the old
                // one.
                Assert.Contains("jsmith", File.ReadAllText(Path.Combine(folder, "BaseUserExport.txt")));
                // Posting only the id left the export's stored name unchanged.
                Assert.Equal("Users out", ((EditExportViewModel)((ViewResult)exports.EditExport(id)).Model).Name);
                // kept with its creator, whom the task runner's e-mail notice goes to
                Assert.Equal("admin", _kernel.Get<IPATaskService>().GetTask(id).CreatorName);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
