/*
 * Two test classes. ReleaseServiceTests drives the card reader against a TCP listener that plays
 * the network device, and EMFJobRelease printing a zip package into a printer folder.
 * ReleaserTests builds a database from BrareTra.sql with queue server 4 (host "relhost",
 * PayloadPath set to the test folder) and queue 7 printing to Floor3. It moves held jobs through
 * SecureService, ReleaseService and the Releaser loop, and also runs the expiry clean-up and the
 * spool monitor. Background workers are polled in bounded sleep loops and stopped before the
 * asserts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.ReleaseProcessor;
using BrareTra.RALNOTEC.ReleaseService;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The release service's card reader (a network reader on this machine) and its print
    /// engines (printing to the spooler stand-in's printer folders).
    /// </summary>
    public class ReleaseServiceTests : IDisposable
    {
        private readonly string _work = Path.Combine(Path.GetTempPath(), "braretra-release-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Output for the printer named Floor2 lands here; Dispose deletes it so a file left by one
        /// run can't break Single() in the next.
        /// </summary>
        private readonly string _printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printers", "Floor2");

        public ReleaseServiceTests()
        {
            Directory.CreateDirectory(_work);
        }

        public void Dispose()
        {
            Directory.Delete(_work, true);
            if (Directory.Exists(_printer))
                Directory.Delete(_printer, true);
        }

        private class SwipeHandler : ICardHandler
        {
            /// <summary>
            /// The swipe arrives on the reader's own thread; a blocking collection lets the test
            /// wait for it with a timeout.
            /// </summary>
            public readonly BlockingCollection<string> Cards = new BlockingCollection<string>();

            public Task ProcessCardSwipeAsync(CardReader currentReader, string cardData)
            {
                Cards.Add(currentReader.QueueId + ":" + cardData);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void ASwipeAtANetworkReaderReachesTheCardHandlerWithItsQueue()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var handler = new SwipeHandler();
            // The reader connects out as a client; the listener's accepted socket is the device
            // that the test controls.
            var reader = new CardReader(handler) { QueueId = 7, Address = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
            reader.Connect();
            // AcceptTcpClient returns once Connect has opened the connection.
            using (var device = listener.AcceptTcpClient())
            {
                var stream = device.GetStream();
                var prompt = Encoding.ASCII.GetBytes("\n\rCustomer:");
                stream.Write(prompt, 0, prompt.Length);
                // the reader reads the prompt after its start-up wait, then the swipes
                System.Threading.Thread.Sleep(8000);
                // The card number goes out in two writes, "0042" and then "17\r". The handler
                // receives "004217", so the reader joins the pieces up to the carriage return,
                // drops it and prefixes the queue id 7.
                var swipe = Encoding.ASCII.GetBytes("0042");
                stream.Write(swipe, 0, swipe.Length);
                stream.Write(Encoding.ASCII.GetBytes("17\r"), 0, 3);

                string card;
                // The test waits at most 5 seconds for the handler to receive the card.
                Assert.True(handler.Cards.TryTake(out card, 5000));
                Assert.Equal("7:004217", card);
            }
            // The reader is disconnected before the listener stops.
            reader.Disconnect();
            listener.Stop();
        }

        [Fact]
        public void EmfPackageIsPrintedToTheQueuePrinterAndItsFilesRemoved()
        {
            // The package pairs a metadata XML and an EMF entry with the same base name as the
            // zip.
            var package = Path.Combine(_work, "job1.zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                // Its PdlType property of Pcl is what ends up in submission.PDLType.
                using (var writer = new StreamWriter(zip.CreateEntry("job1.xml").Open()))
                    writer.Write("<MetaData><Property Name=\"PdlType\" Value=\"Pcl\"/></MetaData>");
                using (var writer = new StreamWriter(zip.CreateEntry("job1.emf").Open()))
                    writer.Write("EMF DATA");
            }
            var submission = new JobSubmission { JobDescription = "Report" };

            uint spoolJobId;
            Assert.True(new EMFJobRelease().Release("Floor2", "Report.docx", package, submission, out spoolJobId));

            // A nonzero spool id, one printed file holding the EMF bytes and an empty work folder
            // show that the job was printed and the zip and its extracted files were removed.
            Assert.NotEqual(0u, spoolJobId);
            Assert.Equal(PdlType.Pcl, submission.PDLType);
            var printed = Directory.GetFiles(_printer).Single();
            Assert.Equal("EMF DATA", File.ReadAllText(printed));
            Assert.Empty(Directory.GetFiles(_work));
        }
    }

    /// <summary>
    /// The release of held jobs on the programs' database: a release to a queue and the releaser
    /// of the queue's server printing it.
    /// </summary>
    [Collection("Database")]
    public class ReleaserTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-releaser-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Output for the printer named Floor3, the PrintSpoolName of queue 7.
        /// </summary>
        private readonly string _printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printers", "Floor3");

        public ReleaserTests()
        {
            Directory.CreateDirectory(_folder);
            // The releaser and services open the database through this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // The schema and the two rows go in one command; @payloads makes the test
                    // folder the payload path of queue server 4.
                    command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")) +
                        "INSERT INTO QueueServer (QueueServerId, Host, PayloadPath) VALUES (4, 'relhost', @payloads);" +
                        "INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName) VALUES (7, 1, 4, 'Floor3');";
                    command.Parameters.AddWithValue("@payloads", _folder);
                    command.ExecuteNonQuery();
                }
            }
            if (NLog.LogManager.Configuration == null)
                NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
        }

        public void Dispose()
        {
            // Pooled connections hold the database file open, so the folder could not be deleted
            // without clearing them first.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
            if (Directory.Exists(_printer))
                Directory.Delete(_printer, true);
        }

        [Fact]
        public void AReleasedHeldJobIsPrintedToTheQueuePrinterByTheReleaser()
        {
            // A raw job for user 5 that may be released once and expires tomorrow.
            var job = new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = 5, DocumentName = "Report.docx", DataType = PASecureJobDataType.Raw, TotalPageCount = 2, MaxReleaseCount = 1, DateSubmitted = DateTime.Now, DateExpires = DateTime.Now.AddDays(1) };
            Directory.CreateDirectory(Path.Combine(_folder, "Queue-7"));
            // The payload sits under the server's PayloadPath in Queue-<QueueId>, named
            // job_<identifier>.GhostScript; the next test shows that the release fails while this
            // file is missing.
            File.WriteAllText(Path.Combine(_folder, "Queue-7", "job_" + job.JobIdentifier + ".GhostScript"), "RAW DATA");
            var queue = new RALNOTEC.Models.Queue { QueueId = 7, PrinterSpoolName = "Floor3" };
            ISecureService secureService = new SecureService();
            // This records the job as held on queue 7; it is not yet released.
            secureService.CreateSecureJob(job, queue);
            var releaseService = new RALNOTEC.Secure.ReleaseService();

            // what the client web API's securejobs/releaseall does for the user at a card reader
            var result = releaseService.ReleaseMultipleJobs(secureService.GetReleasableJobsForUser(5), queue, new AuthenticatedUser { UserId = 5 });
            // One job released; with MaxReleaseCount 1 the user has nothing left to release.
            Assert.Equal(1, result.ReleasedCount);
            Assert.Empty(secureService.GetReleasableJobsForUser(5));

            // The host name matches QueueServer 4's Host, so this releaser handles the release
            // queued for queue 7.
            var releaser = new Releaser("relhost", releaseService, new QueueService(), new WebApiServiceFactory(), null);
            releaser.Start(new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset));
            // The test polls for up to 10 seconds (100 × 100 ms) until a printed file appears in
            // the printer folder.
            for (int i = 0; i < 100 && !(Directory.Exists(_printer) && Directory.GetFiles(_printer).Any()); i++)
                System.Threading.Thread.Sleep(100);
            releaser.Stop();

            Assert.Equal("RAW DATA", File.ReadAllText(Directory.GetFiles(_printer).Single()));
            // The release record is Complete, carries a spooler job id and the releasing user, and
            // is no longer returned when the second argument is true.
            var printed = releaseService.GetReleaseJobsForServer("relhost", false).Single();
            Assert.Equal(FenvoVoJobStatus.Complete, printed.ReleaseStatus);
            Assert.NotEqual(0, printed.SpoolerJobId);
            Assert.Equal(5, printed.ReleasedByUserId);
            Assert.Empty(releaseService.GetReleaseJobsForServer("relhost", true));
        }

        [Fact]
        public void AFailedReleaseRetriedIsPrintedByTheRunningReleaser()
        {
            var job = new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = 5, DocumentName = "Report.docx", DataType = PASecureJobDataType.Raw, TotalPageCount = 2, MaxReleaseCount = 1, DateSubmitted = DateTime.Now, DateExpires = DateTime.Now.AddDays(1) };
            var queue = new RALNOTEC.Models.Queue { QueueId = 7, PrinterSpoolName = "Floor3" };
            ISecureService secureService = new SecureService();
            secureService.CreateSecureJob(job, queue);
            var releaseService = new RALNOTEC.Secure.ReleaseService();
            releaseService.ReleaseMultipleJobs(secureService.GetReleasableJobsForUser(5), queue, new AuthenticatedUser { UserId = 5 });
            // The lambda queries again on each call, so the loops below see the releaser's status
            // changes.
            Func<ReleaseJob> release = () => releaseService.GetReleaseJobsForServer("relhost", false).Single();

            var releaser = new Releaser("relhost", releaseService, new QueueService(), new WebApiServiceFactory(), null);
            releaser.Start(new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset));
            // its payload is not there yet: the release fails
            for (int i = 0; i < 100 && release().ReleaseStatus != FenvoVoJobStatus.QueueFailed; i++)
                System.Threading.Thread.Sleep(100);
            Directory.CreateDirectory(Path.Combine(_folder, "Queue-7"));
            File.WriteAllText(Path.Combine(_folder, "Queue-7", "job_" + job.JobIdentifier + ".GhostScript"), "RAW DATA");
            // the failed jobs page's Retry
            releaseService.UpdateReleaseJobStatus(release().ReleaseJobId, FenvoVoJobStatus.Pending);
            // Setting the status back to Pending is enough: the releaser that is still running
            // picks the release up again, now with its payload present.
            for (int i = 0; i < 100 && release().ReleaseStatus != FenvoVoJobStatus.Complete; i++)
                System.Threading.Thread.Sleep(100);
            releaser.Stop();

            Assert.Equal(FenvoVoJobStatus.Complete, release().ReleaseStatus);
            Assert.Equal("RAW DATA", File.ReadAllText(Directory.GetFiles(_printer).Single()));
        }

        [Fact]
        public void AReleaseCodeNoHeldJobHasReleasesNothingAndSaysSo()
        {
            // A code that matches no held job returns a Cancel result that is not a success.
            var result = new RALNOTEC.Secure.ReleaseService().ReleaseJobForCode("0000", new RALNOTEC.Models.Queue { QueueId = 7 }, new AuthenticatedUser { UserId = 5 }, false);
            Assert.Equal(FenvoVoJobResult.Cancel, result.Result);
            Assert.False(result.Success);
        }

        [Fact]
        public void TheSecureJobCleanUpCancelsThePendingSyncTaskOfAnExpiredHeldJob()
        {
            // The job expired a day ago.
            var job = new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = 5, DocumentName = "Old.docx", MaxReleaseCount = 1, DateSubmitted = DateTime.Now.AddDays(-30), DateExpires = DateTime.Now.AddDays(-1) };
            ((ISecureService)new SecureService()).CreateSecureJob(job, new RALNOTEC.Models.Queue { QueueId = 8, PrinterSpoolName = "Cleanup1" });
            // Secure settings with automatic clean-up turned on, stored before the clean-up task
            // starts.
            new SettingsService().UpdateSecureSettings(new SecureSettings { DeviceType = KioskType.ctSecureServer, AutoCleanupEnabled = true });
            var taskId = Guid.NewGuid();
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // this machine's queue server and the queue named by the QueueName app setting
                    command.CommandText = "INSERT INTO QueueServer (QueueServerId, Host) VALUES (5, @host);" +
                        "INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName) VALUES (8, 1, 5, 'Cleanup1');";
                    // The machine name is also the host passed to the clean-up task below, which
                    // ties the task to queue 8.
                    command.Parameters.AddWithValue("@host", Environment.MachineName);
                    command.ExecuteNonQuery();
                }
            }

            using (var db = new BrareTraEntities())
            {
                // A pending sync task for queue 8, linked to the expired job by its SecureJobId.
                db.CloudSyncTasks.Add(new CloudSyncTask { TaskId = taskId, QueueId = 8, SecureId = job.SecureJobId, DocumentName = "Old.docx", StatusId = (byte)RALNOTEC.TaskStatus.Pending });
                db.SaveChanges();
            }

            // as ReleaseService.OnStart builds and starts it
            var cleanup = new SecureJobCleanupTask(Environment.MachineName);
            cleanup.Start();
            var queueService = new QueueService();
            // The test waits up to 10 seconds for a cancelled task to appear on queue 8.
            for (int i = 0; i < 100 && queueService.GetTaskByStatus(8, RALNOTEC.TaskStatus.Cancelled, true) == null; i++)
                System.Threading.Thread.Sleep(100);
            cleanup.Stop();

            var task = queueService.GetTaskByStatus(8, RALNOTEC.TaskStatus.Cancelled, true);
            // The same task was cancelled with the expiry message, one retry counted and the
            // secure job marked processed.
            Assert.Equal(taskId, task.TaskId);
            Assert.Equal("Job expired.", task.LogMessage);
            Assert.Equal(1, task.RetryCount);
            Assert.True(task.IsSecureJobProcessed);
        }

        [Fact]
        public void AJobWrittenToASecureQueueIsHeldAndHandedToItsHandler()
        {
            // A spool folder for the printer SpoolSecure: the .spl file holds the job data, and
            // the .shd file holds its properties as Name=Value lines.
            var spool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "spool", "SpoolSecure");
            Directory.CreateDirectory(spool);
            File.WriteAllText(Path.Combine(spool, "00007.spl"), "SPOOLED");
            File.WriteAllText(Path.Combine(spool, "00007.shd"), "Document=Plan.pdf\nUserName=alice\nPages=2\n");
            // as ReleaseService.OnStart builds and starts it, here before this machine's print server
            // is recorded: its passes wait for the record
            var monitor = RALNOTEC.SpoolMonitor.SpoolJobMonitor.ForServer(Environment.MachineName);
            monitor.Start(null);
            // The monitor makes passes for one second while no print server record exists yet.
            System.Threading.Thread.Sleep(1000);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Queue 9 on this machine's new server 6 prints to SpoolSecure, so the next
                    // passes find the spooled job.
                    command.CommandText = "INSERT INTO QueueServer (QueueServerId, Host) VALUES (6, @host);" +
                        "INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, QueueType, PrintSpoolName) VALUES (9, 1, 6, 1, 'SpoolSecure');";
                    command.Parameters.AddWithValue("@host", Environment.MachineName);
                    command.ExecuteNonQuery();
                }
            }

            // no client web API answers, so the job's rules can't be applied and its handler
            // cancels it, telling the user's desktop client
            var desktopClient = new StandIns.DesktopClientStandIn("BrareTra.DesktopClient.Tests");
            // The desktop client is started to collect the commands sent to it.
            desktopClient.Start();
            // A snapshot of the job as it is now, replayed below once its handling has ended.
            var seen = RALNOTEC.SpoolMonitor.PrintSpooler.FindJobsForPrinter("SpoolSecure").Single();
            bool held = false;
            // The test polls up to 15 seconds (300 × 50 ms) until the .spl file is gone, and
            // records whether the .shd file ever showed Status=1 on the way.
            for (int i = 0; i < 300 && File.Exists(Path.Combine(spool, "00007.spl")); i++)
            {
                held |= File.Exists(Path.Combine(spool, "00007.shd")) && File.ReadAllText(Path.Combine(spool, "00007.shd")).Contains("Status=1");
                System.Threading.Thread.Sleep(50);
            }
            // a later pass that saw the job held before its handling ended hands it on no more
            System.Threading.Thread.Sleep(1000);
            // A pass is replayed with the earlier snapshot; the count of 1 below shows that it
            // sent no second cancellation.
            monitor.CheckPausedJob(seen.JobID, seen, new ApiServerService().GetServer(Environment.MachineName), null, null, true, "SpoolSecure", 0);
            monitor.Stop();
            string received;
            int told = 0;
            // The test drains every command until none arrives for 5 seconds and counts each
            // JobCancelled.
            while (desktopClient.Commands.TryTake(out received, 5000))
                told += received == "JobCancelled" ? 1 : 0;
            desktopClient.Stop();
            Directory.Delete(spool, true);

            Assert.True(held);
            Assert.False(File.Exists(Path.Combine(spool, "00007.spl")));
            // The job was held, then removed from the spool, and the user's client was told
            // exactly once.
            Assert.Equal(1, told);
        }
    }
}
