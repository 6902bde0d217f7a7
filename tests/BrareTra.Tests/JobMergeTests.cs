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
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-merge-" + Guid.NewGuid().ToString("N"));

        public JobMergeTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "share"));
            Directory.CreateDirectory(Path.Combine(_folder, "work"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void JobsExportedFromOneServerAreWrittenToTheMergeFile()
        {
            using (var source = new SchemaDatabase())
            {
                source.Execute(@"
INSERT INTO User (UserId, UserName, NetworkName, DisplayName, DateModified, DateLastPrint) VALUES (1, 'ann', 'ann', 'Ann', '2026-01-01', '2026-11-02');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan.pdf', '2026-11-02 09:00:00'),
 (2, 1, 10, 1, 'memo.docx', '2026-11-03 10:00:00');");
                var tasks = new PATaskService();
                var stored = new JobMergeExporter
                {
                    Name = "Merge to head office",
                    MergeCode = "BR1",
                    ExportType = PAJobMergeExportType.All,
                    Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
                };
                Assert.True(tasks.CreateTemporaryTask(stored).Success);

                var concierge = new TaskConcierge(Path.Combine(_folder, "work"));
                var result = tasks.GetTask(stored.TaskId).ExecuteAsync(concierge).Result;

                Assert.True(result.State == PATaskResultState.Success, string.Join(Environment.NewLine, concierge.Events));
                var lines = File.ReadAllLines(Path.Combine(_folder, "share", "BR1.txt"));
                Assert.Equal(new[] { "plan.pdf", "memo.docx" }, lines.Where(l => !l.StartsWith("--")).Select(l => l.Split('\t')).Where(c => c.Length > 20).Select(c => c[9]));
                Assert.Contains(lines, l => l.StartsWith("1\tann\t"));
            }
        }
    }
}
