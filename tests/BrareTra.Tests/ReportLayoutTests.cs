/*
 * Renders job data through Telerik report layouts and drives the report builders end to end, each
 * test on its own fresh database. The custom-report tests seed users and jobs with raw SQL, save
 * or build a JobCustomReport, and check the rows that reach the CSV, the HTML, the payload files
 * or an FTP upload. Their assertions show PAJobType.Print selecting the JobType 1 rows and leaving
 * out the JobType 2 ones. The canned-report tests need no seed data: their query, stored procedure
 * and layout go through SqlClient, so each one only checks how the failure is reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Reporting.ReportBuilder;
using BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Report layouts rendered: one given the rows a stored custom job report's criteria and columns
    /// select through the report data service's job search, one whose data set is a stored procedure on
    /// SQL Server; a canned report's stored query run through SqlClient.
    /// </summary>
    [Collection("Database")]
    public class ReportLayoutTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own
        /// SchemaDatabase, released in Dispose. The services below take no connection, and the
        /// tests read their seeded rows back through them.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void ACustomJobReportsRowsFromTheJobSearchRenderThroughALayout()
        {
            // Jobs 1 and 2 are JobType 1 and pass the Print criterion, while job 3 is JobType 2
            // and is left out. Job 2's document name holds a comma so that CSV quoting is
            // exercised.
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan.pdf', 4, 4, 0.40, '2026-11-02 09:00:00'), (2, 1, 10, 1, 'memo, draft', 2, 1, 0.10, '2026-11-03 10:00:00'), (3, 1, 10, 2, 'scan', 1, 1, 0, '2026-11-04 10:00:00');");
            var reports = new JobCustomReportService(new UnitOfWorkFactory(), new RepositoryFactory());
            var saved = reports.Create(new JobCustomReport
            {
                ReportName = "Prints",
                ReportType = PAJobReportType.Full,
                SearchCriteria = new JobSearchCriteria { JobType = PAJobType.Print },
                SelectedColumns = new List<JobColumn> { new JobColumn { ColumnKey = "UserName" }, new JobColumn { ColumnKey = "DocumentName", SortDirection = PASortDirection.Ascending } }
            });
            // Reading the report back by SavedId means the criteria and columns used below are the
            // stored ones, not the object built above.
            var report = reports.GetById(saved.SavedId);

            // Rows come back in the selected column order, UserName then DocumentName, sorted by
            // DocumentName ascending. So "memo, draft" comes before "plan.pdf", since 'm' sorts
            // before 'p'.
            var rows = new ReportDataService().GetAdHocReportData(report, 0).Table;

            var layout = new TopXUsersCostAndVolumeLayout { DataSource = rows };
            // The same layout instance is rendered once per format, and a null deviceInfo takes
            // the renderer's defaults.
            var csv = new ReportProcessor().RenderReport("CSV", new InstanceReportSource { ReportDocument = layout }, null);
            var html = new ReportProcessor().RenderReport("HTML5", new InstanceReportSource { ReportDocument = layout }, null);

            // The comma-bearing value is wrapped in quotes. The expected line breaks are swapped
            // for Environment.NewLine so the text matches whatever line ending the platform uses.
            Assert.Equal("UserName,DocumentName\r\nann,\"memo, draft\"\r\nann,plan.pdf\r\n".Replace("\r\n", Environment.NewLine), Encoding.UTF8.GetString(csv.DocumentBytes));
            Assert.Contains("<tr><td>ann</td><td>plan.pdf</td></tr>", Encoding.UTF8.GetString(html.DocumentBytes));
        }

        [Fact]
        public void ACustomJobReportIsBuiltIntoItsFilesByTheAdHocBuilder()
        {
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan.pdf', 4, 4, 0.40, '2026-11-02 09:00:00'), (2, 1, 10, 2, 'scan', 1, 1, 0, '2026-11-04 10:00:00');");
            var report = new JobCustomReport
            {
                ReportName = "Prints",
                ReportType = PAJobReportType.Full,
                SearchCriteria = new JobSearchCriteria { JobType = PAJobType.Print },
                SelectedColumns = new List<JobColumn> { new JobColumn { ColumnKey = "UserName" }, new JobColumn { ColumnKey = "DocumentName" } }
            };
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                // Build writes its payloads into the given folder and reports the outcome in its
                // result instead of throwing. If Success is false, the result's ToString becomes
                // the assertion message.
                var result = new AdHocReportBuilder(report, new ReportDataService(), new SettingsRetrieveService(), new GroupService(new UnitOfWorkFactory(), new RepositoryFactory())).Build(folder);

                Assert.True(result.Success, result.ToString());
                // The file at PdfPayloadPath is read back as plain text, with the row's two
                // columns separated by a tab.
                Assert.Contains("ann\tplan.pdf", File.ReadAllText(result.PdfPayloadPath));
                // The HTML payload is a zip archive. Single both checks that it holds exactly one
                // entry and opens that entry.
                using (var zip = ZipFile.OpenRead(result.HtmlPayloadPath))
                using (var html = new StreamReader(zip.Entries.Single().Open()))
                    Assert.Contains("<tr><td>ann</td><td>plan.pdf</td></tr>", html.ReadToEnd());

                // The second builder is given the same report object, so switching its criterion
                // to Fax leaves no seeded job to match. That build ends with NoResults and sets no
                // PDF payload path.
                report.SearchCriteria.JobType = PAJobType.Fax;
                var empty = new AdHocReportBuilder(report, new ReportDataService(), new SettingsRetrieveService(), new GroupService(new UnitOfWorkFactory(), new RepositoryFactory())).Build(folder);
                Assert.Equal(ValidationErrorType.NoResults, empty.ErrorType);
                Assert.Null(empty.PdfPayloadPath);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AScheduledReportBuildRunsFromItsStoredTaskIntoAFileHoldingTheRows()
        {
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES (1, 1, 10, 1, 'plan.pdf', 4, 4, 0.40, '2026-11-02 09:00:00');");
            // Empty criteria select every job, so the single seeded row is what the upload must
            // hold.
            int id = new JobCustomReportService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(new JobCustomReport
            {
                ReportName = "Prints", ReportType = PAJobReportType.Full, SearchCriteria = new JobSearchCriteria(),
                SelectedColumns = new List<JobColumn> { new JobColumn { ColumnKey = "UserName" }, new JobColumn { ColumnKey = "DocumentName" } }
            }).SavedId;
            var tasks = new BrareTra.RALNOTEC.Tasks.PATaskService(new UnitOfWorkFactory(), new RepositoryFactory());
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The using statement wraps the whole try, so the FTP server is disposed only after
            // the finally block has deleted the working folder.
            using (var ftp = new FtpServerStandIn.FtpServer("braretra", "secret"))
            try
            {
                var scheduled = new ScheduledReportBuildTask
                {
                    Name = "Prints", ReportId = id, ReportType = ReportType.AdHoc,
                    Destination = new BrareTra.RALNOTEC.ImportExport.FileExportDestinationFtpUpload { Url = "ftp://127.0.0.1:" + ftp.Port + "/reports/monthly-", Username = "braretra", Password = "secret" }
                };
                // CreateTemporaryTask stores the task and fills in TaskId, which GetTask then uses
                // to reload it. The checks below run on that reloaded copy.
                Assert.True(tasks.CreateTemporaryTask(scheduled).Success);
                var task = (ScheduledReportBuildTask)tasks.GetTask(scheduled.TaskId);
                Assert.Equal(PATaskClass.ScheduledAdHocReport, task.TaskClass);
                // The code blocks on ExecuteAsync through Result. The uploaded name is the
                // destination Url with the report name and ".pdf" appended, so "monthly-" +
                // "Prints" + ".pdf".
                var result = (BrareTra.RALNOTEC.ImportExport.ExportFileResult)task.ExecuteAsync(new TaskConcierge(folder)).Result;
                Assert.Equal(BrareTra.RALNOTEC.Tasks.PATaskResultState.Success, result.State);
                Assert.Equal("ftp://127.0.0.1:" + ftp.Port + "/reports/monthly-Prints.pdf", result.ExportedFile);
                Assert.Contains("ann\tplan.pdf", Encoding.UTF8.GetString(ftp.Files["/reports/monthly-Prints.pdf"]));

                // with no file destination nothing is built
                task.Destination = null;
                var refused = task.ExecuteAsync(new TaskConcierge(folder)).Result;
                Assert.Equal(BrareTra.RALNOTEC.Tasks.PATaskResultState.ValidationFailed, refused.State);
                Assert.Equal("No FTP/SFTP Provided", refused.Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ACannedReportQueryIsRunOnSqlServer()
        {
            // The query uses SQL Server syntax: TOP, the dbo schema and a NOLOCK hint. Its failure
            // comes back inside the result, as error code 500 with an empty row list, rather than
            // as an exception.
            var data = new ReportDataService().GetCannedReportData(new ReportQuery { QueryString = "SELECT TOP 10 UserName FROM dbo.[User] WITH (NOLOCK)" }, new Dictionary<string, object>());

            Assert.False(data.Success);
            Assert.Equal(500, data.ErrorCode);
            Assert.Empty(data.DataRows);
        }

        [Fact]
        public void ACannedReportsBuildStopsAtItsStoredProcedureOnSqlServer()
        {
            // Only the template's name, stored procedure and layout file are set. No rows are
            // seeded because the build never reaches any data.
            var container = new CannedReportContainer { Name = "Top printers", Template = new ReportTemplate { Name = "TopXPrinters", StoredProcedureName = "spTopXPrintersByJobs", Layout = "TopXPrinters.trdx" } };
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            var result = new CannedReportBuilder(container).Build(folder);

            Assert.False(result.Success);
            Assert.Null(result.ReportResults);
            // the error is SqlClient's: the stored procedure is called on SQL Server, which SQLite isn't
            Assert.StartsWith("Unable to validate the report", result.Messages.Single().MessageString);
            Assert.Contains("(provider:", result.Messages.Single().MessageString);
            // The test never creates the folder, and the build fails before making it, so nothing
            // needs cleaning up.
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void ACannedLayoutCallsItsStoredProcedureOnSqlServer()
        {
            // The layout is rendered with no DataSource assigned, so its own data source is what
            // runs.
            var layout = new ReportSummaryLayoutStandard_TEL();

            // ThrowsAny accepts ArgumentException or any type derived from it. SqlConnection
            // appearing in the stack trace shows the failure arose while the layout's data was
            // fetched through SqlClient.
            var error = Assert.ThrowsAny<ArgumentException>(() => new ReportProcessor().RenderReport("PDF", new InstanceReportSource { ReportDocument = layout }, null));
            Assert.Contains(typeof(SqlConnection).FullName, error.StackTrace);
        }
    }
}
