/*
 * Runs job merging between two schema databases through stored tasks, with a temporary "share"
 * folder as the only link between them. An exporter task writes a branch's jobs into the share. An
 * importer task, run against a second database, reads the share into that database. The `Run`
 * helper fetches each task back from `PATaskService` and executes it with a `TaskConcierge` in its
 * own working folder, so each run sees only its stored settings. The first test checks a full
 * export, an import with a remapped custom field and a repeated import. The second checks that a
 * since-last-export run leaves out jobs already written.
 */
using System;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Tasks;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job merge between servers, run as stored tasks (PATask.ExecuteAsync) as the task runner runs them.
    /// </summary>
    [Collection("Database")]
    public class JobMergeTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own folder named
        /// by a fresh GUID: 32 hex digits with no hyphens.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-merge-" + Guid.NewGuid().ToString("N"));

        public JobMergeTests()
        {
            // The share is both the exporter's destination and the importer's source, so the two
            // databases never touch each other directly.
            Directory.CreateDirectory(Path.Combine(_folder, "share"));
            Directory.CreateDirectory(Path.Combine(_folder, "work"));
        }

        public void Dispose()
        {
            // The recursive delete also removes each run's working folder that `Run` created under
            // this folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void JobsExportedFromOneServerAreMergedIntoAnother()
        {
            var tasks = new PATaskService();
            using (var source = new SchemaDatabase())
            {
                // The branch has two users on device 10. Ann's memo.docx carries a value for field
                // 201, whose merge code is PRJ. Bob's job points at company 2.
                source.Execute(@"
INSERT INTO User (UserId, UserName, NetworkName, DisplayName, DateModified, DateLastPrint) VALUES (7, 'ann', 'ann', 'Ann', '2026-01-01', '2026-11-02');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted, BWPages, ColorPages, TotalCost) VALUES
 (1, 7, 10, 1, 'plan.pdf', '2026-11-02 09:00:00', 4, 2, 1.4),
 (2, 7, 10, 1, 'memo.docx', '2026-11-03 10:00:00', 3, 0, 0.3);
INSERT INTO CustomField (FieldId, Caption, MergeCode, DateModified) VALUES (201, 'Project', 'PRJ', '2026-01-01');
INSERT INTO JobCustomValue (JobId, FieldId, ValueId, Code, Description) VALUES (2, 201, 5, 'P-17', 'Project 17');
INSERT INTO Printer (DeviceId, Name, Host, MACAddress) VALUES (10, 'Branch laser', 'br1-print', '00:11:22:33:44:55');
INSERT INTO Company (CompanyId, Name) VALUES (2, 'Merged earlier');
INSERT INTO User (UserId, UserName, NetworkName, DateModified) VALUES (8, 'bob', 'bob', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted, CompanyId) VALUES (3, 8, 10, 1, 'bob.pdf', '2026-11-04 10:00:00', 2);");
                // An `All` export writes every job, not only those printed since a stored time.
                var exporter = new JobMergeExporter
                {
                    Name = "Merge to head office",
                    MergeCode = "BR1",
                    ExportType = PAJobMergeExportType.All,
                    Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
                };
                // Success is asserted before `TaskId` is read back for the lookup on the next
                // line.
                Assert.True(tasks.CreateTemporaryTask(exporter).Success);
                // Running the stored copy instead of the in-memory exporter checks that every
                // setting survives storage, as it must for the task runner.
                var stored = tasks.GetTask(exporter.TaskId);
                Run(stored, "work");
                // The same instance run again writes the same files, its merge code decorated once.
                Run(stored, "rerun");
                // Two runs leave exactly two files, so the rerun overwrote rather than added.
                // Ordinal ordering puts "BR1.txt" first because '.' (0x2E) sorts before '_'
                // (0x5F).
                Assert.Equal(new[] { "BR1.txt", "BR1_All_" + DateTime.Now.ToString("yyyyMMdd") + ".mfo" }, Directory.GetFiles(Path.Combine(_folder, "share")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            }

            // The source database is disposed before this one opens; only the share's files carry
            // data across.
            using (var target = new SchemaDatabase())
            {
                // The head office already has a user and a job of its own.
                target.Execute(@"
INSERT INTO User (UserId, UserName, NetworkName, DisplayName, DateModified) VALUES (1, 'zoe', 'zoe', 'Zoe', '2026-01-01');
INSERT INTO Printer (DeviceId, Name, Host) VALUES (3, 'Head office laser', 'ho-print');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 1, 3, 1, 'own.pdf', '2026-11-01 08:00:00');
INSERT INTO CustomField (FieldId, Caption, MergeCode, DateModified) VALUES (201, 'Cost centre', 'CC', '2026-01-01'), (202, 'Project', 'PROJECT', '2026-01-01');");
                // Here field 201 is "Cost centre" with code CC, so matching by id alone would put
                // the branch's PRJ values on the wrong field. The override gives field 202 the
                // code PRJ, and the value lands on 202, as the check on memo.docx's custom value
                // shows.
                var importer = new JobMergeImporter
                {
                    Name = "Merge from branch 1",
                    ImportAsCompany = 1,
                    // this server's Project field takes the branch's merge code
                    OverriddenFieldMergeCodes = new System.Collections.Generic.List<CustomFieldMergeCode> { new CustomFieldMergeCode { FieldId = 202, MergeCode = "PRJ" } },
                    Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
                };
                Assert.True(tasks.CreateTemporaryTask(importer).Success);
                // The importer also runs from its stored copy, in a working folder of its own.
                Run(tasks.GetTask(importer.TaskId), "import");

                // Jobs are listed in JobId order: the head office's own job 1 stays first, and the
                // three imported jobs follow. Ann, Bob and the "Branch laser" printer are found by
                // name in the joined rows, so they were created in this database.
                Assert.Equal("own.pdf|zoe|Head office laser;plan.pdf|ann|Branch laser;memo.docx|ann|Branch laser;bob.pdf|bob|Branch laser", target.Query("SELECT group_concat(DocumentName || '|' || u.NetworkName || '|' || p.Name, ';') FROM (SELECT j.DocumentName, j.UserId, j.DeviceId FROM Job j ORDER BY j.JobId) j JOIN User u ON u.UserId = j.UserId JOIN Printer p ON p.DeviceId = j.DeviceId"));
                Assert.Equal("202|P-17", target.Query("SELECT v.FieldId || '|' || v.Code FROM JobCustomValue v JOIN Job j ON j.JobId = v.JobId WHERE j.DocumentName = 'memo.docx'"));
                // Imported jobs 2 and 3 keep their page counts and costs: 1.4 and 0.3 read back as
                // 1.40 and 0.30 through printf('%.2f').
                Assert.Equal("4|2|1.40;3|0|0.30", target.Query("SELECT group_concat(BWPages || '|' || ColorPages || '|' || printf('%.2f', TotalCost), ';') FROM (SELECT BWPages, ColorPages, TotalCost FROM Job WHERE JobId IN (2, 3) ORDER BY JobId)"));

                // The same file merged again: the jobs already stored are not duplicated.
                Run(tasks.GetTask(importer.TaskId), "again");
                // Four jobs means one own job plus three imported, with nothing added by the
                // second import.
                Assert.Equal("4", target.Query("SELECT count(*) FROM Job"));
                // Two printers means the head office laser plus one branch laser, which the second
                // import did not add again.
                Assert.Equal("2", target.Query("SELECT count(*) FROM Printer"));
            }
        }

        [Fact]
        public void AnExportSinceTheLastExportWritesOnlyTheJobsPrintedSinceTheStoredRun()
        {
            var tasks = new PATaskService();
            using (var source = new SchemaDatabase())
            {
                source.Execute(@"
INSERT INTO User (UserId, UserName, NetworkName, DisplayName, DateModified, DateLastPrint) VALUES (7, 'ann', 'ann', 'Ann', '2026-01-01', '2026-11-02');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (1, 7, 10, 1, 'plan.pdf', '2026-11-02 09:00:00');");
                // With `LastExported` set to 1 November, the first run takes plan.pdf, printed on
                // 2 November.
                var exporter = new JobMergeExporter
                {
                    Name = "Merge to head office",
                    MergeCode = "BR1",
                    ExportType = PAJobMergeExportType.SinceLastExport,
                    LastExported = new DateTime(2026, 11, 1),
                    Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
                };
                Assert.True(tasks.CreateTemporaryTask(exporter).Success);
                Run(tasks.GetTask(exporter.TaskId), "first");
                // The new job is dated five minutes past the present, so it falls after any time
                // the first run could have recorded.
                source.Execute("INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (2, 7, 10, 1, 'memo.docx', '" + DateTime.Now.AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss") + "');");

                // The second run overwrites BR1.txt in the share, so the file holds only this
                // run's rows.
                Run(tasks.GetTask(exporter.TaskId), "second");

                // Only lines with more than 20 tab-separated columns count as job rows; column
                // index 9 holds the document name.
                var jobRows = File.ReadAllLines(Path.Combine(_folder, "share", "BR1.txt")).Select(l => l.Split('\t')).Where(c => c.Length > 20);
                // Plan.pdf, written by the first run, is absent, so only the job printed after
                // that run was exported.
                Assert.Equal(new[] { "memo.docx" }, jobRows.Select(c => c[9]));
            }
        }

        /// <summary>
        /// Each call gets its own working folder, so files from one run cannot be mistaken for
        /// another's.
        /// </summary>
        private void Run(PATask task, string workFolder)
        {
            Directory.CreateDirectory(Path.Combine(_folder, workFolder));
            var concierge = new TaskConcierge(Path.Combine(_folder, workFolder));
            // `.Result` blocks until the task completes, so the assertions that follow see its
            // output.
            var result = task.ExecuteAsync(concierge).Result;
            // On failure, the concierge's collected events become the assertion message.
            Assert.True(result.State == PATaskResultState.Success, string.Join(Environment.NewLine, concierge.Events));
        }
    }
}
