using System;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job merge exports and imports created on the job merge screen (issue 22).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void MergeExportAndImportAreCreatedOnTheScreenAndRun()
        {
            string folder = Path.Combine(Path.GetTempPath(), "braretra-merge-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            _database.Execute(@"INSERT INTO User (UserId, UserName, NetworkName, DateModified, DateLastPrint) VALUES (7, 'ann', 'ann', '2026-01-01', '2026-11-02');
INSERT INTO Printer (DeviceId, Name, Host) VALUES (10, 'Branch laser', 'br1-print');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 7, 10, 1, 'plan.pdf', '2026-11-02 09:00:00');");
            try
            {
                int exportId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "To head office", "MergeCode", "BR1", "ExportType", "All", "Destination.UNCPath", folder)
                    .CreateExport(PAExportDestinationType.NetworkFolder), "id");
                int importId = (int)Field(WithForm(Controller<JobMergeController>(), "Name", "From branch 1", "ImportAsCompany", "1", "Source.UNCPath", folder)
                    .CreateImport(PAImportSourceType.NetworkFolder), "id");
                Assert.False((bool)Field(WithForm(Controller<JobMergeController>(), "Name", "Nowhere").CreateImport(PAImportSourceType.Upload), "success"));

                var tasks = _kernel.Get<IPATaskService>();
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(exportId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "out")).FullName)).Result.State);
                _database.Execute("DELETE FROM Job");
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(importId).ExecuteAsync(new TaskConcierge(Directory.CreateDirectory(Path.Combine(folder, "in")).FullName)).Result.State);
                Assert.Equal("plan.pdf|ann", _database.Query("SELECT DocumentName || '|' || u.NetworkName FROM Job j JOIN User u ON u.UserId = j.UserId"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
