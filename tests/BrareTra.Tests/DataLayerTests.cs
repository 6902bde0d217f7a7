/*
 * Tests the data layer against a fresh SQLite database for each test. The constructor builds the
 * database from the shipped schema script in a new temporary folder and points the DataDirectory
 * value there, so every UnitOfWorkFactory, repository and service created inside a test opens that
 * file. Most tests open a new unit of work for each step, so a later step reads what earlier steps
 * saved rather than entities still held in memory. Dispose clears pooled connections and then
 * deletes the folder, so no test sees rows left by another.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Sharing the xUnit Database collection with the other database test classes keeps them from
    /// running in parallel, because they all set the same process-wide DataDirectory value.
    /// </summary>
    [Collection("Database")]
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// Unique temporary folder that holds this test's database file; Dispose deletes it with
        /// everything in it.
        /// </summary>
        private readonly string _folder;

        public DataLayerTests()
        {
            // A fresh database made from the shipped schema, where the test config's connection
            // string points (|DataDirectory|).
            _folder = Path.Combine(Path.GetTempPath(), "braretra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            // Must be set before any context is built, because the connection string resolves
            // |DataDirectory| from this AppDomain value.
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            // The schema script has to sit beside the test assembly; if it is missing this line
            // throws and every test in the class fails before it starts.
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql"));
            // The file name has to match the one the test config's connection string names, or the
            // contexts would open a different, empty database.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // The whole script runs as one command, and SQLite executes its statements one
                    // after another, so a single call creates every table.
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            // Pooled connections keep the database file open; clearing them first lets the
            // recursive delete remove the file instead of failing on a lock.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Gives the Entity Framework context behind a unit of work to steps that add rows or run
        /// SQL directly; the cast throws InvalidCastException if the factory returns any other
        /// IUnitOfWork type.
        /// </summary>
        private static BrareTraEntities Context(IUnitOfWork unitOfWork)
        {
            return ((BrareTraUnitOfWork)unitOfWork).DataContext;
        }

        /// <summary>
        /// Builds a new repository bound to the given unit of work, so its reads and writes go
        /// through that unit's context.
        /// </summary>
        private static IQueueRepository Queues(IUnitOfWork unitOfWork)
        {
            return new RepositoryFactory().Create<IQueueRepository>(unitOfWork);
        }

        [Fact]
        public void QueueRepositoryCreatesReadsUpdatesAndDeletes()
        {
            var factory = new UnitOfWorkFactory();
            // Declared outside the first unit of work so that later steps can find the queue by
            // its key alone.
            int id;
            using (var uow = factory.CreateUnitOfWork())
            {
                var queue = new Queue { PrintSpoolName = "Floor 2", QueueGroupId = 3, QueueServerId = 1 };
                Queues(uow).Create(queue);
                // Create has filled QueueId with the key the database generated; the value stays 0
                // if no key comes back, which the next assert catches.
                id = queue.QueueId;
            }
            Assert.NotEqual(0, id);

            using (var uow = factory.CreateUnitOfWork())
            {
                var queue = Queues(uow).Get(id);
                Assert.Equal("Floor 2", queue.PrintSpoolName);
                // ListForServer(1) should return exactly this queue, since it is the only queue
                // stored.
                Assert.Single(Queues(uow).ListForServer(1));
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                // Update is given a new, detached object that carries only the key and the new
                // values, not an entity this unit of work loaded.
                Queues(uow).Update(new Queue { QueueId = id, PrintSpoolName = "Floor 3", QueueGroupId = 3, QueueServerId = 1 });
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                Assert.Equal("Floor 3", Queues(uow).Get(id).PrintSpoolName);
                Queues(uow).Delete(id);
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                Assert.Null(Queues(uow).Get(id));
                // ExistsAny turns false once the only queue has been deleted.
                Assert.False(Queues(uow).ExistsAny());
            }
        }

        [Fact]
        public void QueueRepositoryUpdateGuardsQueueGroupChanges()
        {
            var factory = new UnitOfWorkFactory();
            int withUsers, hub;
            using (var uow = factory.CreateUnitOfWork())
            {
                // Queue with one assigned user; the update attempt below must leave its group
                // unchanged.
                var queue = new Queue { PrintSpoolName = "Staff", QueueGroupId = 1 };
                queue.Users.Add(new QueueUser { QmId = 5 });
                Queues(uow).Create(queue);
                withUsers = queue.QueueId;
                // Hub queue with no users, used for the two hub rules that follow.
                var hubQueue = new Queue { PrintSpoolName = "Hub", QueueGroupId = 1, IsCommunityHub = true };
                Queues(uow).Create(hubQueue);
                hub = hubQueue.QueueId;
            }

            // A queue that has users keeps its group, whatever its hub setting.
            using (var uow = factory.CreateUnitOfWork())
            {
                var error = Assert.Throws<PaUserException>(() =>
                    Queues(uow).Update(new Queue { QueueId = withUsers, PrintSpoolName = "Staff", QueueGroupId = 2, IsCommunityHub = true }));
                Assert.Equal(PaUserExceptionCode.CantMigrateCommunityWithAssignedUsers, error.Code);
            }
            // A hub can't move to another group as a plain queue; the caller's object gets the old group back.
            using (var uow = factory.CreateUnitOfWork())
            {
                // Leaving IsCommunityHub false asks to turn the stored hub into a plain queue
                // while it changes group, which the rule refuses.
                var toUpdate = new Queue { QueueId = hub, PrintSpoolName = "Hub", QueueGroupId = 2 };
                var error = Assert.Throws<PaUserException>(() => Queues(uow).Update(toUpdate));
                Assert.Equal(PaUserExceptionCode.CantMigrateHubToCommunity, error.Code);
                // The request asked for group 2, and the refused update wrote the stored 1 back
                // onto toUpdate.
                Assert.Equal(1, toUpdate.QueueGroupId);
            }
            // A queue without users that stays a hub may move.
            using (var uow = factory.CreateUnitOfWork())
            {
                Queues(uow).Update(new Queue { QueueId = hub, PrintSpoolName = "Hub", QueueGroupId = 2, IsCommunityHub = true });
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                // Afterwards, only the allowed move has taken effect: the queue with users is
                // still in group 1 and the hub is now in group 2.
                Assert.Equal(1, Queues(uow).Get(withUsers).QueueGroupId);
                Assert.Equal(2, Queues(uow).Get(hub).QueueGroupId);
            }
        }

        [Fact]
        public void TransactionRollsBackAndRefusesNesting()
        {
            var factory = new UnitOfWorkFactory();
            using (var uow = factory.CreateUnitOfWork())
            {
                // While one transaction is open, a second BeginTrans on the same unit throws
                // InvalidOperationException instead of nesting.
                uow.BeginTrans();
                Assert.Throws<InvalidOperationException>(() => uow.BeginTrans());
                Context(uow).Queues.Add(new Queue { PrintSpoolName = "Lobby" });
                // SaveChanges writes the row inside the open transaction, so only Rollback can
                // remove it again.
                Context(uow).SaveChanges();
                uow.Rollback();
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                // A new unit of work finds no queue, which shows that the rollback undid a save
                // that had already reached the database.
                Assert.False(Context(uow).Queues.Any());
            }
        }

        [Fact]
        public void PaperSizeServiceListsSizesInTheirOrderAndMovesOne()
        {
            var service = new PaperSizeService();
            Assert.True(service.Create(new BrareTra.RALNOTEC.Models.PaperSize { Description = "Letter", Width = 85, Height = 110 }).Success);
            Assert.True(service.Create(new BrareTra.RALNOTEC.Models.PaperSize { Description = "A4", Width = 210, Height = 297 }).Success);
            var a3 = new BrareTra.RALNOTEC.Models.PaperSize { Description = "A3", Width = 297, Height = 420 };
            Assert.True(service.Create(a3).Success);

            // GetAllPaperSizes returns the sizes in their stored list order, which here is the
            // order they were created.
            Assert.Equal(new[] { "Letter", "A4", "A3" }, service.GetAllPaperSizes().Select(p => p.Description));

            // Moving A3, found by the PaperSizeId that Create filled, to First puts it at the
            // front; Letter and A4 each move down one place and keep their order.
            Assert.True(service.UpdateListPosition(a3.PaperSizeId, BrareTra.RALNOTEC.Models.PAListOrderType.First).Success);
            Assert.Equal(new[] { "A3", "Letter", "A4" }, service.GetAllPaperSizes().Select(p => p.Description));
        }

        [Fact]
        public void PaperSizeServiceRefusesADescriptionAnotherSizeHas()
        {
            var service = new PaperSizeService();
            var letter = new BrareTra.RALNOTEC.Models.PaperSize { Description = "Letter" };
            Assert.True(service.Create(letter).Success);

            // A second size with the same description is refused through the result's Success
            // flag, not by an exception.
            Assert.False(service.Create(new BrareTra.RALNOTEC.Models.PaperSize { Description = "Letter" }).Success);
            // A size keeps its own description on update.
            Assert.True(service.Update(letter).Success);
            // Only the first Letter was stored.
            Assert.Single(service.GetAllPaperSizes());
        }

        [Fact]
        public void UnitOfWorkReportsAConcurrencyConflictAndADuplicateKey()
        {
            var factory = new UnitOfWorkFactory();
            using (var uow = factory.CreateUnitOfWork())
            {
                // a group saved over one that is gone
                new RepositoryFactory().Create<IGroupRepository>(uow).Update(new BrareTra.RALNOTEC.Models.Group { GroupId = 42, Name = "Gone" });
                // Update only records the change; the failure shows up at Commit, as
                // BrareTraDataConcurrencyException, because no stored group has id 42 for the
                // update to change.
                Assert.Throws<BrareTraDataConcurrencyException>(() => uow.Commit());
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                // The same GroupId and ObjectId pair is added twice: the first Commit stores it,
                // and the second is refused as a duplicate key with BrareTraDuplicateException.
                Context(uow).GroupMembers.Add(new BrareTra.RALNOTEC.Models.GroupMember { GroupId = 1, ObjectId = 7 });
                uow.Commit();
                Context(uow).GroupMembers.Add(new BrareTra.RALNOTEC.Models.GroupMember { GroupId = 1, ObjectId = 7 });
                Assert.Throws<BrareTraDuplicateException>(() => uow.Commit());
            }
        }

        [Fact]
        public void ApiServerServiceRegistersAHostOnceAndCountsItsQueuesAndReadyHeldJobs()
        {
            var servers = new ApiServerService();
            var server = new BrareTra.RALNOTEC.Models.ApiServer { Host = "relhost", IsQueueServer = true };
            Assert.True(servers.CreateServer(server).Success);
            // A second server with the same Host is refused.
            Assert.False(servers.CreateServer(new BrareTra.RALNOTEC.Models.ApiServer { Host = "relhost" }).Success);
            // The server is found again by the ServerIdentifier the object carries after
            // CreateServer.
            Assert.Equal("relhost", servers.GetServer(server.ServerIdentifier).Host);

            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
            {
                // The queue group row is inserted with raw SQL so that it exists before the queue
                // that refers to it.
                Context(uow).Database.ExecuteSqlCommand("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 1')");
                // QueueServerId ties the queue to the new server, which gives NumQueues its 1
                // below.
                Queues(uow).Create(new Queue { PrintSpoolName = "Floor 1", QueueGroupId = 1, QueueServerId = server.ApiServerId });
            }
            // Only the key is filled in; 1 is the key of the queue just created, the first row in
            // the fresh table.
            var queue = new BrareTra.RALNOTEC.Models.Queue { QueueId = 1 };
            var secure = new BrareTra.RALNOTEC.Secure.SecureService();
            // Builds a held job that expires a day from now and can be released once; each call
            // gets a new JobIdentifier, so only the release code repeats.
            Func<string, BrareTra.RALNOTEC.Models.SecureJob> job = code => new BrareTra.RALNOTEC.Models.SecureJob { JobIdentifier = Guid.NewGuid(), ReleaseCode = code, DateSubmitted = DateTime.Now, DateExpires = DateTime.Now.AddDays(1), MaxReleaseCount = 1 };
            Assert.True(secure.CreateSecureJob(job("1234"), queue, null).Success);
            // a release code belongs to one held job
            Assert.False(secure.CreateSecureJob(job("1234"), queue, null).Success);

            // The counts cover only this server: one queue and one unreleased held job, because
            // the refused second job was never stored.
            var info = servers.GetSecureInfo(server.ApiServerId);
            Assert.Equal(1, info.NumQueues);
            Assert.Equal(1, info.NumUnreleasedSecureJobs);
        }

        [Fact]
        public void CopierServiceFindsACopierByItsKeyInAnyCaseAndUnderItsParent()
        {
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
            {
                // The key is stored as SN-1 and looked up below in lower case.
                new RepositoryFactory().Create<ICopierRepository>(uow).Create(new BrareTra.RALNOTEC.Models.Copier { Name = "MFP 1", CopierType = BrareTra.RALNOTEC.Models.PACopierType.KyoceraEmbedded, CopierKey = "SN-1", ParentKey = "Floor 1", CompanyId = 1 });
                uow.Commit();
            }

            var copiers = new CopierService();
            // The lookup by type and key ignores the key's case.
            var copier = copiers.GetCopier(BrareTra.RALNOTEC.Models.PACopierType.KyoceraEmbedded, "sn-1");
            Assert.Equal("MFP 1", copier.Name);
            // This is the service's GetType, not object.GetType; it maps the DeviceId back to the
            // copier type.
            Assert.Equal(BrareTra.RALNOTEC.Models.PACopierType.KyoceraEmbedded, copiers.GetType(copier.DeviceId));
            Assert.Single(copiers.GetCopiersForParent(BrareTra.RALNOTEC.Models.PACopierType.KyoceraEmbedded, "Floor 1"));
            // The same key under a different copier type finds nothing, so the type is part of the
            // lookup.
            Assert.Null(copiers.GetCopier(BrareTra.RALNOTEC.Models.PACopierType.XeroxEmbedded, "SN-1"));
        }

        [Fact]
        public void JobValidateReportsEveryRuleItBreaks()
        {
            // JobId is left unset and the 33-character ComputerName is over the 32 limit; Validate
            // collects every broken rule into one result instead of stopping at the first.
            var result = new BrareTra.RALNOTEC.Models.Job { ComputerName = new string('c', 33), DocumentName = "a.pdf" }.Validate();
            Assert.False(result.Success);
            Assert.Contains("JobId is required.", result.ToString());
            Assert.Contains("ComputerName is required and must be 32 characters or less.", result.ToString());
            // A valid DocumentName adds no message.
            Assert.DoesNotContain("DocumentName", result.ToString());
        }

        [Fact]
        public void JobServiceKeepsPendingJobsEventsActivitiesAndJobsThroughTheirRepositories()
        {
            // One raw SQL command seeds a user, one job on DeviceId 3, and a custom value that
            // belongs to that job.
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                Context(uow).Database.ExecuteSqlCommand("INSERT INTO User (UserId, UserName, NetworkName, IsActive, DateModified, SecurityProfileId) VALUES (5, 'ann', 'ann', 1, CURRENT_TIMESTAMP, 2);"
                    + "INSERT INTO Job (JobId, UserId, DeviceId, DocumentName, DatePrinted) VALUES (9, 5, 3, 'a.pdf', CURRENT_TIMESTAMP);"
                    + "INSERT INTO JobCustomValue (JobId, FieldId, ValueId, Code) VALUES (9, 1, 1, 'X');");
            var jobs = new JobService();

            var pending = new BrareTra.RALNOTEC.Models.PendingJob { UserId = 5, DocumentName = "b.pdf", DatePrinted = DateTime.Now };
            Assert.True(jobs.CreatePendingJob(pending).Success);
            Assert.Single(jobs.GetPendingJobsForUser(5));
            // an id of no pending job is passed over
            jobs.DeletePendingJobs(new[] { pending.PendingJobId, 999 });
            // The delete removed the real pending job and skipped id 999 without failing.
            Assert.Empty(jobs.GetPendingJobs());

            jobs.CreateEvent(new BrareTra.RALNOTEC.Models.JobEvent { UserId = 5, EventDate = DateTime.Now.AddDays(-10) });
            jobs.CreateEvent(new BrareTra.RALNOTEC.Models.JobEvent { UserId = 5, EventDate = DateTime.Now });
            // Of one event ten days old and one from now, deleting events older than a day ago
            // keeps only the recent one.
            jobs.DeleteEvents(DateTime.Now.AddDays(-1));
            Assert.Single(jobs.GetEvents(5));

            jobs.CreateActivity(new BrareTra.RALNOTEC.Models.JobActivity { QueueId = 7, MachineName = "ws1", SpoolJobId = 11 });
            // GetDeleteMatchingActivity finds an activity by queue, machine name and spool job id
            // and removes it, so a second call with the same values returns null.
            Assert.NotNull(jobs.GetDeleteMatchingActivity(new BrareTra.RALNOTEC.Models.JobActivity { QueueId = 7, MachineName = "ws1", SpoolJobId = 11 }));
            Assert.Null(jobs.GetDeleteMatchingActivity(new BrareTra.RALNOTEC.Models.JobActivity { QueueId = 7, MachineName = "ws1", SpoolJobId = 11 }));

            // Counts the one seeded job on DeviceId 3.
            Assert.Equal(1, jobs.GetJobCountForPrinter(3));
            // Deleting job 9 must also remove its JobCustomValue row, which is checked through a
            // new unit of work.
            jobs.DeleteJob(9);
            Assert.Null(jobs.GetJob(9));
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                Assert.Empty(Context(uow).JobCustomValues.ToList());
        }

        [Fact]
        public void QueueGroupsRefuseAShortNameAndListTheGroupOfAQueue()
        {
            var queues = new QueueService();
            // A two-character name is refused and a longer one is accepted.
            Assert.False(queues.CreateGroup(new QueueGroup { Name = "F1" }).Success);
            var group = new QueueGroup { Name = "Floor 1" };
            // CreateGroup fills QueueGroupId, which the queue created below uses.
            Assert.True(queues.CreateGroup(group).Success);
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                Queues(uow).Create(new Queue { PrintSpoolName = "Floor 1", QueueGroupId = group.QueueGroupId, QueueServerId = 1 });

            // GetGroups(1) finds the new group through the stored queue.
            Assert.Equal("Floor 1", queues.GetGroups(1).Single().Name);
        }

        [Fact]
        public void PrinterServiceMergesAPrinterIntoAnotherAndAddsItToAGroupOnce()
        {
            var printers = new PrinterService();
            // Two printers with the same name on different hosts.
            var from = new BrareTra.RALNOTEC.Models.Printer { Name = "P1", Host = "ws1" };
            var to = new BrareTra.RALNOTEC.Models.Printer { Name = "P1", Host = "ws2" };
            printers.Create(from);
            printers.Create(to);
            // Records one job on the source printer by its DeviceId.
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                Context(uow).Database.ExecuteSqlCommand("INSERT INTO Job (UserId, DeviceId, JobType, DatePrinted) VALUES (5, " + from.DeviceId + ", 1, CURRENT_TIMESTAMP)");

            // The merge deletes the source printer and moves its job to the target, so the
            // target's job count becomes 1.
            printers.MergePrinter(from.DeviceId, to.DeviceId, BrareTra.RALNOTEC.Models.PAPrintMergeType.Manual);
            Assert.Null(printers.GetPrinterById(from.DeviceId));
            Assert.Equal(1, new JobService().GetJobCountForPrinter(to.DeviceId));

            // a printer already in the group is left as it is
            printers.AddToGroup(to.DeviceId, 3);
            printers.AddToGroup(to.DeviceId, 3);
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                Assert.Single(Context(uow).GroupMembers.ToList());
        }

        [Fact]
        public void JobAccountingRunServiceKeepsARunByItsTaskStatus()
        {
            var runs = new JobAccountingRunService();
            // TaskStatusId is the value GetAccountingRun uses to find the run later.
            var run = new BrareTra.RALNOTEC.Models.JobAccountingRun { AccountedDate = DateTime.Now, TaskStatusId = 4 };
            Assert.True(runs.CreateAccountingRun(run).Success);
            run.AccountedJobCount = 12;
            // UpdateAccountingRun stores the changed count from the same object that Create
            // filled.
            runs.UpdateAccountingRun(run);

            Assert.Equal(12, runs.GetAccountingRun(4).AccountedJobCount);
            Assert.Single(runs.GetAccountingRuns());
        }

        [Fact]
        public void DirectoryCredentialsComeFromTheStoredNetworkSettings()
        {
            var settings = new SettingsService();
            // Reads the stored network settings, replaces only the directory part, and writes them
            // back.
            var network = settings.GetNetworkSettings();
            network.DirectorySettings = new BrareTra.RALNOTEC.Models.ActiveDirectorySettings { DomainUsername = "CN=reader", DomainPassword = "pw" };
            settings.UpdateNetworkSettings(network);

            string user, password;
            // A separate SettingsService is used, so the credentials come from storage and not
            // from the object edited above; the call returns true and fills both out values.
            Assert.True(new DataLayerCredentialsSource(new SettingsService()).GetDirectoryCredentials(out user, out password));
            Assert.Equal("CN=reader", user);
            Assert.Equal("pw", password);
        }
    }
}
