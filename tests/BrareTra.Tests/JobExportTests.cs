/*
 * Checks that stored job export tasks write the two seeded jobs to a file in a network-folder
 * destination. The constructor seeds users and jobs into a schema database and creates a temporary
 * folder with share and work subfolders; Dispose removes both. Each test builds an exporter,
 * registers it with CreateTemporaryTask, looks it up again by its TaskId and runs it with a
 * TaskConcierge over the work folder. It then reads the written file from the share folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Tasks;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job export to a file, run as a stored task (PATask.ExecuteAsync).
    /// </summary>
    [Collection("Database")]
    public class JobExportTests : IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// The GUID in "N" format makes the folder name unique, so each test instance writes into
        /// its own empty folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-files-" + Guid.NewGuid().ToString("N"));

        public JobExportTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "share"));
            Directory.CreateDirectory(Path.Combine(_folder, "work"));
            // Job 1's document name contains a comma, which the delimited test needs quoted and
            // the fixed-width test cuts; jobs 1 and 2 belong to ann and bob.
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01'), (2, 'bob', 'Bob', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan, v2.pdf', 4, 4, 0.4, '2026-11-02 09:00:00'),
 (2, 2, 10, 1, 'memo.docx',    2, 1, 0.1, '2026-11-03 10:00:00');");
        }

        public void Dispose()
        {
            _database.Dispose();
            // The recursive delete also removes the export files written into the share folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void JobsAreWrittenToADelimitedFileAtTheDestination()
        {
            var tasks = new PATaskService();
            var stored = new JobStringDelimitedFileExporter
            {
                Name = "Accounting export",
                SearchCriteria = new JobSearchCriteria(),
                Columns = new List<JobExportColumn>
                {
                    new JobExportColumn { ColumnKey = "UserName", DisplayName = "User", SortDirection = PASortDirection.Ascending },
                    new JobExportColumn { ColumnKey = "DocumentName", DisplayName = "Document" },
                    new JobExportColumn { ColumnKey = "TotalCost", DisplayName = "Cost", ColumnType = PAColumnType.Cost },
                },
                DateFormat = "yyyy-MM-dd",
                TimeFormat = "HH:mm",
                DecimalPlaces = 2,
                FieldDelimiter = ";",
                EscapeFields = true,
                WriteColumnHeaders = true,
                Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
            };
            // The exporter has to be stored as a task before GetTask can return it by its TaskId.
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            PATask exporter = tasks.GetTask(stored.TaskId);

            var result = exporter.ExecuteAsync(new TaskConcierge(Path.Combine(_folder, "work"))).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            // EscapeFields quotes every field, header included, and ann's row comes first because
            // of the ascending sort on user name. Cost uses two decimal places with the current
            // culture's separator, so 0.4 is expected as 0.4m.ToString("0.00"), "0.40" under an
            // invariant culture.
            Assert.Equal(new[]
            {
                "\"User\";\"Document\";\"Cost\"",
                "\"ann\";\"plan, v2.pdf\";\"" + 0.4m.ToString("0.00") + "\"",
                "\"bob\";\"memo.docx\";\"" + 0.1m.ToString("0.00") + "\"",
            }, File.ReadAllLines(Path.Combine(_folder, "share", "job.csv")));

            // After the run, the same exporter must still pass validation with a tab as its field
            // delimiter.
            stored.FieldDelimiter = "\t";
            Assert.True(stored.Validate().Success);
        }

        [Fact]
        public void AFixedWidthExportCutsAValueLongerThanItsColumn()
        {
            var tasks = new PATaskService();
            // Values are padded to their column width with no separator between columns: "ann"
            // padded to 4 plus "plan, v2.pdf" cut to 6 gives "ann plan, ".
            var stored = new JobFixedWidthFileExporter
            {
                Name = "Fixed-width export",
                SearchCriteria = new JobSearchCriteria(),
                Columns = new List<JobExportColumn>
                {
                    new JobExportColumn { ColumnKey = "UserName", DisplayName = "User", Width = 4, SortDirection = PASortDirection.Ascending },
                    new JobExportColumn { ColumnKey = "DocumentName", DisplayName = "Document", Width = 6 },
                },
                DateFormat = "yyyy-MM-dd",
                TimeFormat = "HH:mm",
                RowDelimiterType = PAJobExportRowDelimiterType.CarriageReturnLineFeed,
                Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
            };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            PATask exporter = tasks.GetTask(stored.TaskId);

            var result = exporter.ExecuteAsync(new TaskConcierge(Path.Combine(_folder, "work"))).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            // "plan, v2.pdf" is cut to the column's 6 characters, so every line keeps its layout;
            // each row ends with the chosen CR-LF
            Assert.Equal("ann plan, \r\nbob memo.d\r\n", File.ReadAllText(Path.Combine(_folder, "share", "job.txt")));
        }
    }
}
