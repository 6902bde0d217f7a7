/*
 * Runs the user import and export tasks end to end. Each test gets a new SchemaDatabase and a temp
 * folder: its "share" subfolder serves as source or destination, and its "work" subfolder is the
 * TaskConcierge's working path. Most tasks are saved with PATaskService.CreateTemporaryTask and
 * fetched again with GetTask, so each run uses the task as read from storage. Results are checked
 * through the counts in the result message, the users read back with UserService, and the file,
 * mail or payload produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using FileServerStandIn;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// User import from a CSV file (in a folder or on a web server) or from a directory, and user
    /// export to a folder, by mail or for download, run as tasks (PATask.ExecuteAsync).
    /// </summary>
    [Collection("Database")]
    public class UserImportExportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test creates its own SchemaDatabase
        /// here and disposes it in Dispose.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// The GUID in "N" form makes the folder unique to each test instance, so no test sees
        /// another's files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-files-" + Guid.NewGuid().ToString("N"));
        private readonly TaskConcierge _concierge;

        public UserImportExportTests()
        {
            // Both subfolders must exist before a task runs, because sources and folder
            // destinations use "share" and the concierge works in "work".
            Directory.CreateDirectory(Path.Combine(_folder, "share"));
            Directory.CreateDirectory(Path.Combine(_folder, "work"));
            _concierge = new TaskConcierge(Path.Combine(_folder, "work"));
        }

        public void Dispose()
        {
            _database.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CsvFileUsersAreStoredAndBadRowsAreCountedAsErrors()
        {
            // Of the three rows, the first two are expected to be stored and the 3-field row to
            // count as the one error. The asserts expect the field after the 0 back as IsActive,
            // and the last two fields of the 21-field row back as AccountNo and
            // BWAllowanceBalance.
            File.WriteAllLines(Path.Combine(_folder, "share", "users.csv"), new[]
            {
                ",CORP\\jsmith,jsmith@example.com,John,Smith,Staff,0,True,CORP,Sales,False,False,False",
                ",mjones,mjones@example.com,Mary,Jones,Staff,0,False,,Print,False,False,True,x,x,0,True,x,x,ACC-7,12.5",
                ",short,row",
            });
            // Stored as the program stores a task, and read back as the task runner reads it.
            var tasks = new PATaskService();
            // The source names only the folder, so the importer is expected to find users.csv in
            // it. The test expects SecurityProfileId 2 to come back as the profile named "Users".
            var stored = new LanneTiaUserImporter
            {
                Name = "Staff import",
                UserImportType = PAUserImporterTypes.LanneTia,
                Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
                SecurityProfileId = 2,
            };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            PATask importer = tasks.GetTask(stored.TaskId);

            var result = importer.ExecuteAsync(_concierge).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            Assert.Contains("new users: 2", result.Message);
            Assert.Contains("errors: 1", result.Message);
            var users = new UserService();
            // The file gives this user as CORP, a backslash and then the name. The lookup by the
            // bare name and the Domain assert expect the importer to split the two.
            var john = users.GetByNetworkName("jsmith", true);
            Assert.Equal("John Smith", john.DisplayName);
            Assert.Equal("CORP", john.Domain);
            Assert.Equal("jsmith@example.com", john.PrimaryEmailAddress);
            Assert.True(john.IsActive);
            Assert.Equal("Users", john.SecurityProfile.Name);
            var mary = users.GetByNetworkName("mjones");
            Assert.False(mary.IsActive);
            Assert.Equal("ACC-7", mary.AccountNo);
            Assert.Equal(12.5m, mary.BWAllowanceBalance);

            // A second run updates the users it already holds; the PIN and card the file has no column for stay.
            _database.Execute("UPDATE User SET PIN = '4711', CardData = 'CARD-7' WHERE NetworkName = 'jsmith'");
            // Running the stored task again over the same file finds both users present, so the
            // run counts 0 new and 2 changed.
            result = importer.ExecuteAsync(_concierge).Result;
            Assert.Contains("new users: 0, changed users: 2", result.Message);
            Assert.Equal("4711", users.GetByPINOrCard("CARD-7", false)?.PIN);
        }

        [Fact]
        public void TabSeparatedFileUsersAreStoredWithTheirBalances()
        {
            // All 32 fields start empty, so string.Join writes 31 tabs and only the indexes set
            // below carry values.
            var row = new string[32];
            for (var i = 0; i < row.Length; i++) row[i] = "";
            // The asserts expect index 1 as the network name, 3 and 4 as the name parts, 11 and 12
            // as the two balances and 31 as AccountNo.
            row[1] = "akim"; row[3] = "Ann"; row[4] = "Kim"; row[10] = "1";
            // Index 17 holds commas inside one tab-separated field, and the row is still expected
            // to import as one user.
            row[11] = "10"; row[12] = "2"; row[13] = "0"; row[14] = "0"; row[17] = "Staff,x,0,1"; row[31] = "ACC-1";
            // The second line has only two fields and is the expected error.
            File.WriteAllLines(Path.Combine(_folder, "share", "users.txt"), new[] { string.Join("\t", row), "akim2\tshort" });
            PATask importer = new ZalnoBexUserImporter { Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };

            var result = importer.ExecuteAsync(_concierge).Result;

            // The counts are matched as one string, so their order and wording in the message
            // matter.
            Assert.Contains("new users: 1, changed users: 0, errors: 1", result.Message);
            var ann = new UserService().GetByNetworkName("akim");
            Assert.Equal("Ann Kim", ann.DisplayName);
            Assert.Equal(10m, ann.BWAllowanceBalance);
            Assert.Equal(2m, ann.ColorAllowanceBalance);
            Assert.Equal("ACC-1", ann.AccountNo);
            Assert.False(ann.MustResetPINPassword);
        }

        [Fact]
        public void UsersAreExportedToTheDestinationFolder()
        {
            var users = new UserService();
            // One user has a PIN and a balance of 3, the other only card data; the asserts find
            // these values by field position.
            users.CreateUser(new User { UserName = "jsmith", NetworkName = "jsmith", PIN = "4711", BWAllowanceBalance = 3 });
            users.CreateUser(new User { UserName = "mjones", NetworkName = "mjones", CardData = "CARD9" });
            var tasks = new PATaskService();
            var stored = new ZalnoBexUserExporter { Name = "Users out", Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            PATask exporter = tasks.GetTask(stored.TaskId);

            var result = exporter.ExecuteAsync(_concierge).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            // The exporter picks the file name itself, and one line per user is expected, in
            // creation order.
            var lines = File.ReadAllLines(Path.Combine(_folder, "share", "BaseUserExport.txt"));
            Assert.Equal(2, lines.Length);
            // Field 0 is skipped. Fields 1 to 4 are expected as the network name, the PIN and two
            // empty fields; index 3 holds the card data that only the other user has.
            Assert.Equal(new[] { "jsmith", "4711", "", "" }, lines[0].Split('\t').Skip(1).Take(4));
            // The balance uses the current culture's "N" format, e.g. 3 becomes "3.00" under
            // en-US, so the expected text is built the same way.
            Assert.Equal(3m.ToString("N"), lines[0].Split('\t')[5]);
            Assert.Equal("CARD9", lines[1].Split('\t')[3]);
        }

        /// <summary>
        /// Stored as the program stores a task, and read back as the task runner reads it.
        /// </summary>
        private static PATask StoredAndReadBack(PATask task)
        {
            var tasks = new PATaskService();
            Assert.True(tasks.CreateTemporaryTask(task).Success);
            // GetTask takes the TaskId read from the passed task after CreateTemporaryTask, so
            // this relies on that call filling it in.
            return tasks.GetTask(task.TaskId);
        }

        [Fact]
        public void UsersAreExportedByMailWithTheFileAttached()
        {
            new UserService().CreateUser(new User { UserName = "jsmith", NetworkName = "jsmith", PIN = "4711" });
            // Port 0 lets the system pick a free loopback port, which is read back from
            // LocalEndpoint for PortNumber.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var receiving = NotificationTests.ReceiveOneMail(listener);
            // To holds two addresses separated by "; ", and the asserts expect one RCPT TO command
            // for each.
            var exporter = StoredAndReadBack(new ZalnoBexUserExporter
            {
                Name = "Users by mail",
                Destination = new FileExportDestinationEmail { SmtpServer = "127.0.0.1", PortNumber = ((IPEndPoint)listener.LocalEndpoint).Port, From = "braretra@localhost", To = "hr@localhost; it@localhost" },
            });

            var result = exporter.ExecuteAsync(_concierge).Result;
            var mail = receiving.Result;
            // The listener is stopped only after the received mail text is in hand.
            listener.Stop();

            Assert.Equal(PATaskResultState.Success, result.State);
            Assert.Contains("RCPT TO:<hr@localhost>", mail);
            Assert.Contains("RCPT TO:<it@localhost>", mail);
            // The export file's name is expected in the mail text.
            Assert.Contains("BaseUserExport.txt", mail);
        }

        [Fact]
        public void UsersExportedForDownloadAreTheRunsPayload()
        {
            new UserService().CreateUser(new User { UserName = "jsmith", NetworkName = "jsmith", PIN = "4711" });
            // CustomFilename has no extension. ".txt" is expected to be added and the file written
            // in the concierge's working path.
            var exporter = StoredAndReadBack(new ZalnoBexUserExporter { Name = "Users to download", Destination = new FileExportDestinationDownload { CustomFilename = "users" } });

            var result = exporter.ExecuteAsync(_concierge).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            // Payload keeps the name last passed to NotifyPayload, here without a folder.
            Assert.Equal("users.txt", _concierge.Payload);
            Assert.Contains("jsmith\t4711", File.ReadAllText(Path.Combine(_folder, "work", "users.txt")));
        }

        [Fact]
        public void UsersAreImportedFromAFileOnAWebServer()
        {
            // The probe only finds a free port; it is stopped so FileServer can bind that port
            // through the URL.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using (var server = new FileServer(url, "import", "secret"))
            {
                server.Files["/in/users.csv"] = Encoding.UTF8.GetBytes(",mjones,mjones@example.com,Mary,Jones,Staff,0,True,CORP,Sales,False,False,False\n");
                var importer = new LanneTiaUserImporter { Source = new FileImportSourceHttpDownload { Url = url + "in/users.csv", Username = "import", Password = "secret" } };

                var result = importer.ExecuteAsync(_concierge).Result;

                Assert.Contains("new users: 1", result.Message);
                Assert.Equal("Mary Jones", new UserService().GetByNetworkName("mjones").DisplayName);

                // Only the password changes, so the Failed state comes from the rejected
                // credentials. The failure arrives as a result state, since reading .Result on a
                // faulted task would throw.
                importer.Source = new FileImportSourceHttpDownload { Url = url + "in/users.csv", Username = "import", Password = "wrong" };
                Assert.Equal(PATaskResultState.Failed, importer.ExecuteAsync(_concierge).Result.State);
            }
        }

        [Fact]
        public void DirectoryUsersOfAnOrganizationalUnitAreImportedWithTheirGroups()
        {
            using (var directory = new AdminSiteScreenTests.TestDirectory())
            {
                // A local group named Sales exists before the import, and only one of the two
                // imported users is expected to join it.
                var groups = new BrareTra.RALNOTEC.DataLayer.GroupService(new BrareTra.RALNOTEC.DataLayer.UnitOfWorkFactory(), new BrareTra.RALNOTEC.DataLayer.RepositoryFactory());
                var sales = new Group { Name = "Sales", Type = PAGroupMembershipType.User };
                Assert.True(groups.Create(sales).Success);
                var tasks = new BrareTra.RALNOTEC.Tasks.PATaskService();
                // OrganizationalUnitOnly limits the import to the listed distinguished name, which
                // is expected to hold two users.
                var stored = new BrareTra.RALNOTEC.UserImportExport.ActiveDirectoryUserImporter
                {
                    Name = "Directory users",
                    DomainName = directory.Server,
                    SourceFilterType = PAImportExportADSourceFilterType.OrganizationalUnitOnly,
                    ActiveDirectoryOrganizationalUnits = new List<string> { "ou=People,dc=braretra,dc=test" },
                    SecurityProfileId = 2,
                };
                Assert.True(tasks.CreateTemporaryTask(stored).Success);
                var importer = tasks.GetTask(stored.TaskId);

                var result = importer.ExecuteAsync(_concierge).Result;

                Assert.Contains("new users: 2", result.Message);
                var users = new BrareTra.RALNOTEC.DataLayer.UserService();
                var bob = users.GetByNetworkName("bob", true);
                Assert.Equal("Bob Baker", bob.DisplayName);
                Assert.Equal("Users", bob.SecurityProfile.Name);
                Assert.True(users.IsMemberOfGroup(bob.UserId, sales.GroupId));
                Assert.False(users.IsMemberOfGroup(users.GetByNetworkName("alice").UserId, sales.GroupId));
                Assert.Contains("new users: 0, changed users: 2", importer.ExecuteAsync(_concierge).Result.Message);

                // the members of a security group (by its guid) only
                var salesGuid = new BrareTra.RALNOTEC.DirectoryServices.DirectoryService().GetDomainGroupStructure(directory.Server).Keys.Single(g => g.Name == "Sales").Guid;
                // SecurityGroupsOnly takes group GUIDs, here looked up by name. Both users already
                // exist, so only the group's one member is counted as changed.
                stored = new BrareTra.RALNOTEC.UserImportExport.ActiveDirectoryUserImporter { Name = "Sales", DomainName = directory.Server, SourceFilterType = PAImportExportADSourceFilterType.SecurityGroupsOnly, ActiveDirectoryGroups = new List<string> { salesGuid }, SecurityProfileId = 2 };
                Assert.True(tasks.CreateTemporaryTask(stored).Success);
                Assert.Contains("new users: 0, changed users: 1", tasks.GetTask(stored.TaskId).ExecuteAsync(_concierge).Result.Message);
            }
        }
    }

    /// <summary>
    /// The task runner's side of a task run, for the tests: a working folder and a logger that
    /// keeps the events.
    /// </summary>
    internal sealed class TaskConcierge : IPATaskConcierge, IPATaskLogger
    {
        /// <summary>
        /// Collects every Error and Event message in call order, formatted when parameters come
        /// with it.
        /// </summary>
        public readonly List<string> Events = new List<string>();

        public TaskConcierge(string workingPath, string dataPath = null)
        {
            WorkingPath = workingPath;
            DataPath = dataPath ?? workingPath;
        }

        /// <summary>
        /// All three cancel properties read this flag, which stays false until RequestCancel sets
        /// it.
        /// </summary>
        public bool CancelRequested { get; private set; }
        public bool ShouldCancel => CancelRequested;
        public bool IsCancelled => CancelRequested;
        /// <summary>
        /// Logger returns this object, so the task's log calls land in Events.
        /// </summary>
        public IPATaskLogger Logger => this;
        public int TaskStatusId => 1;
        public string WorkingPath { get; }
        public string DataPath { get; }
        public DateTime TaskStarted { get; } = DateTime.Now;
        private BrareTra.Common.DataLayer.IUnitOfWork _handle;
        /// <summary>
        /// The unit of work is created on the first Handle read and reused after that. Dispose
        /// releases it and skips that step when it was never created.
        /// </summary>
        public BrareTra.Common.DataLayer.IUnitOfWork Handle => _handle ?? (_handle = new UnitOfWorkFactory().CreateUnitOfWork());
        /// <summary>
        /// The notify methods do nothing except NotifyPayload, which keeps the file name and
        /// ignores the payload type.
        /// </summary>
        public void NotifyFinish(PATaskState state, string message) { }
        public void NotifyProgress(string message) { }
        public void NotifyProgress(string message, int currentProgress, int? maxProgress = null) { }
        public void NotifyStart(string message = null) { }
        public string Payload;
        public void NotifyPayload(string payloadFileName, PATaskStatusPayloadType payloadType) { Payload = payloadFileName; }
        public void NotifyGeneratedObjectId(int? objectId) { }
        public void RequestCancel() { CancelRequested = true; }
        public BrareTra.RALNOTEC.Notifications.INotificationService NotificationService => new BrareTra.RALNOTEC.Notifications.NotificationService(new SettingsRetrieveService());
        public void Dispose() { _handle?.Dispose(); }

        public void Error(string message) { Events.Add(message); }
        public void Error(Exception ex) { Events.Add(ex.Message); }
        public void Error(string message, params object[] parameters) { Events.Add(string.Format(message, parameters)); }
        public void Event(string message) { Events.Add(message); }
        public void Event(string message, params object[] parameters) { Events.Add(string.Format(message, parameters)); }
        public bool HasErrorLog => false;
        public bool HasEventLog => true;
        public string EventLogName => null;
        public string ErrorLogName => null;
    }
}
