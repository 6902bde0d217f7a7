/*
 * Starts the client web API in memory the way the site starts it, drives it over HTTP through an
 * HttpClient and checks the answers and the rows left in a database built from the shipped schema
 * for each test. A static field runs every mapper's static constructor once. NewServer then gets
 * the Ninject kernel from the private CreateKernel, applies WebApiConfig and wraps the result in
 * an HttpServer. Tests create users and settings through the services, get bearer tokens with
 * Token, call endpoints with Send and read rows with SchemaDatabase. ClientApiListener serves the
 * same pipeline on a loopback port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.ClientServices.App_Start;
using BrareTra.RALNOTEC.DataLayer;
using Newtonsoft.Json.Linq;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The client web API as it starts (WebApiConfig.Register, the kernel NinjectWebCommon builds),
    /// driven in memory over HTTP, on a database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public class ClientServicesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own database, disposed
        /// in Dispose; the Database collection keeps these tests from running in parallel with the
        /// others in it.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        private readonly HttpServer _server;
        private readonly HttpClient _client;
        // the queue server's payload folder of the held job tests
        private readonly string _payloads = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "braretra-payloads-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The static initializer runs StartApplication once per test run; NewServer reads the
        /// field so the maps exist before the first request.
        /// </summary>
        private static readonly object Started = StartApplication();

        /// <summary>What Application_Start does besides configuring the hosted Web API: the mappers' maps.</summary>
        private static object StartApplication()
        {
            // Every type in the API assembly whose name ends in Mapper and which has a static
            // constructor gets that constructor run; RunClassConstructor does nothing for one that
            // already ran.
            foreach (var mapper in typeof(WebApiApplication).Assembly.GetTypes())
            {
                if (mapper.Name.EndsWith("Mapper") && mapper.TypeInitializer != null)
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(mapper.TypeHandle);
            }
            // The value only serves to make Started non-null, which NewServer asserts.
            return true;
        }

        public ClientServicesTests()
        {
            // in memory on Mono, an action that awaits leaves its caller's principal on the test thread
            System.Threading.Thread.CurrentPrincipal = null;
            // Each test gets its own server and kernel, so no bindings or per-request state carry
            // over between tests.
            _server = NewServer();
            _client = new HttpClient(_server) { BaseAddress = new Uri("http://localhost/") };
        }

        /// <summary>The API as it starts, to be driven in memory.</summary>
        internal static HttpServer NewServer()
        {
            Assert.NotNull(Started);
            // CreateKernel is non-public, so it is invoked through reflection to get the same
            // bindings the site builds.
            var kernel = (IKernel)typeof(NinjectWebCommon).GetMethod("CreateKernel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var config = new HttpConfiguration();
            // only the API's own controllers (the test domain also holds the WPF tools' assemblies)
            config.Services.Replace(typeof(IAssembliesResolver), new ApiAssemblies());
            // Register then applies the API's own configuration on top of the replaced assembly
            // resolver.
            WebApiConfig.Register(config);
            // Controllers and their services are then resolved from the site's kernel.
            config.DependencyResolver = new NinjectResolver(kernel);
            // Full error details in every error body, so an assert that prints the response text
            // shows the server's exception.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            return new HttpServer(config);
        }

        /// <summary>
        /// Disposes the client before the server it wraps, then the database; the payload folder
        /// only exists once a test stored held job data, hence the check.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
            _database.Dispose();
            if (System.IO.Directory.Exists(_payloads))
                System.IO.Directory.Delete(_payloads, true);
        }

        /// <summary>
        /// Answers only the API assembly, so controller discovery ignores the other assemblies
        /// loaded in the test domain.
        /// </summary>
        private class ApiAssemblies : IAssembliesResolver
        {
            public ICollection<Assembly> GetAssemblies()
            {
                return new[] { typeof(WebApiConfig).Assembly };
            }
        }

        /// <summary>
        /// Takes alternating name and value arguments, so an odd count indexes past the end. Posts
        /// them form-encoded to the token endpoint, parses the JSON body and adds the HTTP status
        /// under status, so one object carries both a granted token and an OAuth error.
        /// </summary>
        private JObject Token(params string[] form)
        {
            var values = new List<KeyValuePair<string, string>>();
            for (var i = 0; i < form.Length; i += 2)
                values.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            var response = _client.PostAsync("token", new FormUrlEncodedContent(values)).Result;
            var body = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            body["status"] = (int)response.StatusCode;
            return body;
        }

        /// <summary>
        /// Creates an active user with security profile 2 and the given PIN, then sets its PIN
        /// password; CreateUser fills in the UserId that SetPINPassword uses, and each step is
        /// asserted to succeed.
        /// </summary>
        private static BrareTra.RALNOTEC.Models.User NewUser(string pin, string password)
        {
            var users = new UserService();
            var user = new BrareTra.RALNOTEC.Models.User { UserName = "jsmith", NetworkName = "jsmith", DisplayName = "J Smith", IsActive = true, PIN = pin, SecurityProfileId = 2 };
            Assert.True(users.CreateUser(user).Success);
            Assert.True(users.SetPINPassword(user.UserId, password, false).Success);
            return user;
        }

        [Fact]
        public void ClientGetsATokenWithPINAndPassword()
        {
            NewUser("4711", "s3cret");

            // The PIN serves as user name for a password grant.
            var granted = Token("grant_type", "password", "username", "4711", "password", "s3cret");
            Assert.Equal(200, (int)granted["status"]);
            Assert.Equal("bearer", (string)granted["token_type"]);
            Assert.False(string.IsNullOrEmpty((string)granted["access_token"]));

            // A wrong password gives a 400 with the standard invalid_grant error.
            var refused = Token("grant_type", "password", "username", "4711", "password", "wrong");
            Assert.Equal(400, (int)refused["status"]);
            Assert.Equal("invalid_grant", (string)refused["error"]);
        }

        /// <summary>
        /// A null token sends the request without an Authorization header, modelling an anonymous
        /// caller; a body is serialized as UTF-8 JSON.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string path, string token, object body = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (token != null)
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            if (body != null)
                request.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
            return _client.SendAsync(request).Result;
        }

        [Fact]
        public void SignedInClientFetchesItsSettings()
        {
            NewUser("4711", "s3cret");
            // The settings endpoint reports this client authentication option back as
            // AuthenticationType.
            Assert.True(new SettingsService().UpdateClientSettings(new BrareTra.RALNOTEC.Models.ClientSettings { ClientAuthenticate = BrareTra.RALNOTEC.Models.PAAuthenticationOption.PINPassword }).Success);
            Assert.True(new SettingsService().UpdateSecureSettings(new BrareTra.RALNOTEC.Models.SecureSettings { UseReleaseCodes = true, ReleaseCodeLength = 6 }).Success);
            var token = (string)Token("grant_type", "password", "username", "4711", "password", "s3cret")["access_token"];

            var response = Send(HttpMethod.Get, "printapi/settings/PC-1", token);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var settings = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            Assert.Equal((int)BrareTra.RALNOTEC.Models.PAAuthenticationOption.PINPassword, (int)settings["AuthenticationType"]);
            Assert.True((bool)settings["UseReleaseCodes"]);

            // Three refusals: no token, a token with one extra character, and a token written with
            // an expiry a minute in the past.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/settings/PC-1", null).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/settings/PC-1", token + "x").StatusCode);
            var expired = BrareTra.RALNOTEC.ClientServices.Infrastructure.PA7OAuthTokenHandler.WriteToken(1, "jsmith", DateTime.UtcNow.AddMinutes(-1));
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/settings/PC-1", expired).StatusCode);
        }

        [Fact]
        public void CardReaderSignsInTheCardsOwnerOnly()
        {
            var user = NewUser("4711", "s3cret");
            // Reloaded so UpdateUser gets the stored record with the card data added.
            user = new UserService().GetById(user.UserId, false);
            user.CardData = "CARD-77";
            Assert.True(new UserService().UpdateUser(user).Success);
            // auth_type is sent as the enum's numeric value in text.
            var cardReader = ((int)BrareTra.RALNOTEC.Models.PAAuthenticationOption.CardReader).ToString();

            // With the card reader type the password field carries the card data; the same card
            // with another user name is refused, so the card alone does not sign anyone in.
            Assert.Equal(200, (int)Token("grant_type", "password", "username", "jsmith", "password", "CARD-77", "auth_type", cardReader)["status"]);
            Assert.Equal("unknown or invalid card", (string)Token("grant_type", "password", "username", "someone", "password", "CARD-77", "auth_type", cardReader)["error_description"]);
        }

        [Fact]
        public void TokenRequestWithAnotherGrantTypeOrAWindowsSignInIsRefused()
        {
            // A grant type the server does not handle gives the standard unsupported_grant_type,
            // while the windows grant is answered with its own error code and message.
            var answer = Token("grant_type", "authorization_code", "code", "x");
            Assert.Equal(400, (int)answer["status"]);
            Assert.Equal("unsupported_grant_type", (string)answer["error"]);
            answer = Token("grant_type", "windows", "client_id", Guid.NewGuid().ToString());
            Assert.Equal("INVALID_GRANT", (string)answer["error"]);
            Assert.Equal("Authentication, Invalid grant type or Invalid connection.", (string)answer["error_description"]);
        }

        /// <summary>
        /// The job JSON the client sends: simplex, one A4 page set of black-and-white pages at the
        /// given base unit cost, from PC-1 at a fixed date.
        /// </summary>
        private static object PrintJob(string document, int bwPages, decimal bwUnitCost)
        {
            return new
            {
                DocumentName = document,
                ComputerName = "PC-1",
                DatePrinted = new DateTime(2026, 12, 1, 9, 30, 0),
                CostDrivers = new { BaseBWUnitCost = bwUnitCost, IsDuplex = false, PageSets = new[] { new { SizeName = "A4", BWPages = bwPages, ColorPages = 0 } } }
            };
        }

        /// <summary>
        /// Creates the test user, stores its black-and-white allowance balance and returns a fresh
        /// access token; tests then look that user up again by its PIN.
        /// </summary>
        private string SignIn(decimal bwAllowance)
        {
            var user = NewUser("4711", "s3cret");
            user = new UserService().GetById(user.UserId, false);
            user.BWAllowanceBalance = bwAllowance;
            Assert.True(new UserService().UpdateUser(user).Success);
            return (string)Token("grant_type", "password", "username", "4711", "password", "s3cret")["access_token"];
        }

        [Fact]
        public void SignedInClientRecordsAPrintedJobChargedToItsAllowance()
        {
            var token = SignIn(10);

            // 3 pages at 0.10 record a TotalCost of 0.3 and take 3 from the allowance of 10,
            // leaving the 7 checked below.
            var recorded = Send(HttpMethod.Post, "printapi/jobs/createjob", token, PrintJob("report.docx", 3, 0.10m));
            Assert.True(recorded.IsSuccessStatusCode, recorded.Content.ReadAsStringAsync().Result);
            // over the remaining allowance (7 pages): refused, nothing recorded
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "printapi/jobs/createjob", token, PrintJob("book.pdf", 8, 0.10m)).StatusCode);

            var user = new UserService().GetByPINOrCard("4711", false);
            Assert.Equal(7m, user.BWAllowanceBalance);
            // SQLite's || operator joins several columns into one string, so a single Query call
            // checks them all.
            Assert.Equal("report.docx|3|0.3", _database.Query("SELECT DocumentName || '|' || PhysicalPages || '|' || TotalCost FROM Job WHERE UserId = " + user.UserId));
            // One JobPrinted event with 3 pages: the refused 8-page job added none.
            Assert.Equal("1|3", _database.Query("SELECT COUNT(*) || '|' || MAX(BWPages) FROM JobEvent WHERE EventType = " + (int)BrareTra.RALNOTEC.Models.PAJobEventType.JobPrinted));
        }

        [Fact]
        public void SignedInClientRecordsAJobPricedByPageSetAtEachSetsCost()
        {
            var token = SignIn(10);
            // The price option is given by name; each page set carries its own unit cost instead
            // of one base cost for the job.
            var job = new { DocumentName = "sets.pdf", ComputerName = "PC-1", CostDrivers = new { PriceOption = "PerPageByPageSet", IsDuplex = false,
                PageSets = new[] { new { BWPages = 2, BaseBWUnitCost = 0.05m }, new { BWPages = 2, BaseBWUnitCost = 0.07m } } } };

            Assert.True(Send(HttpMethod.Post, "printapi/jobs/createjob", token, job).IsSuccessStatusCode);
            // 2 pages at 0.05 and 2 at 0.07: 0.24, a unit cost of 0.06
            Assert.Equal("4|0.06|0.24", _database.Query("SELECT PhysicalPages || '|' || BWUnitCost || '|' || TotalCost FROM Job WHERE DocumentName = 'sets.pdf'"));
        }

        [Fact]
        public void SignedInClientRecordsJobsPrintedWhileDisconnectedWithoutCharge()
        {
            // A zero allowance: disconnected jobs are recorded anyway, and the balance stays at 0.
            var token = SignIn(0);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, "printapi/disconnectedjobs", token, PrintJob("offline.pdf", 2, 0.10m)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, "printapi/disconnectedjobs", token, PrintJob("later.pdf", 3, 0.10m)).StatusCode);
            // Without a token the same post is refused.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Post, "printapi/disconnectedjobs", null, PrintJob("anyone.pdf", 1, 0.10m)).StatusCode);

            var user = new UserService().GetByPINOrCard("4711", false);
            Assert.Equal(0m, user.BWAllowanceBalance);
            // group_concat over a sorted subquery gives a fixed order for the comparison.
            Assert.Equal("later.pdf,offline.pdf", _database.Query("SELECT group_concat(DocumentName) FROM (SELECT DocumentName FROM Job WHERE UserId = " + user.UserId + " ORDER BY DocumentName)"));
        }

        [Fact]
        public void SignedInClientSavesAJobForLaterAndListsIt()
        {
            var token = SignIn(0);

            // Saved for later rather than recorded as printed; the list below answers exactly this
            // one job.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, "printapi/pendingjobs/savependingjob", token, PrintJob("later.pdf", 2, 0.10m)).StatusCode);

            var response = Send(HttpMethod.Get, "printapi/pendingjobs/getpendingjobs", token);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var pending = Assert.Single(JArray.Parse(response.Content.ReadAsStringAsync().Result));
            Assert.Equal("later.pdf", (string)pending["DocumentName"]);
        }

        [Fact]
        public void SignedInClientHasAJobEvaluatedByTheRules()
        {
            var token = SignIn(0);
            // A rule whose condition matches computer name LAB-PC and whose action stops the job
            // being deducted from balances.
            Assert.True(new BrareTra.RALNOTEC.Rules.RuleService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(new BrareTra.RALNOTEC.Models.Rule
            {
                Name = "Lab computer prints free",
                RuleOrder = 1,
                Enabled = true,
                Conditions = new List<BrareTra.RALNOTEC.Models.RuleCondition> { new BrareTra.RALNOTEC.Rules.RuleConditionComputerName { Operator = BrareTra.RALNOTEC.Models.RuleOperatorType.Is, MatchToValue = "LAB-PC" } },
                Actions = new List<BrareTra.RALNOTEC.Models.RuleAction> { new BrareTra.RALNOTEC.Rules.RuleActionDoNotDeductFromBalance() }
            }).Success);

            // Runs the rule stages from JobInitialization through JobSave on a job from LAB-PC;
            // the answer is the processed job, with the rule's effect in IgnoreBalances.
            var response = Send(HttpMethod.Put, "printapi/rules/process?startStage=JobInitialization&stopAfterStage=JobSave", token, new { ComputerName = "LAB-PC", DocumentName = "lab.pdf" });
            Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
            var result = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            Assert.True((bool)result["IgnoreBalances"]);
            Assert.Equal((int)BrareTra.RALNOTEC.Models.PAJobProcessingStage.JobSave, (int)result["ProcessedToStage"]);

            // A job from another computer does not match the condition, so its balances are not
            // ignored.
            var other = JObject.Parse(Send(HttpMethod.Put, "printapi/rules/process?startStage=JobInitialization&stopAfterStage=JobSave", token, new { ComputerName = "DESK-1" }).Content.ReadAsStringAsync().Result);
            Assert.False((bool)other["IgnoreBalances"]);
        }

        [Fact]
        public void ARulesPriceProfileGivesTheClientItsUnitCosts()
        {
            var token = SignIn(0);
            var profile = new BrareTra.RALNOTEC.Models.PrintProfile { Name = "Lab", BasicRules = new BrareTra.RALNOTEC.Models.BasicRules { PriceProfile = new BrareTra.RALNOTEC.Models.PriceProfile { BWUnitCost = 0.05m, ColorUnitCost = 0.25m } } };
            // Create fills in the price profile's id, which the rule action below refers to.
            Assert.True(new PrintProfileService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(profile).Success);
            Assert.True(new BrareTra.RALNOTEC.Rules.RuleService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(new BrareTra.RALNOTEC.Models.Rule
            {
                Name = "Lab prices",
                RuleOrder = 1,
                Enabled = true,
                Conditions = new List<BrareTra.RALNOTEC.Models.RuleCondition> { new BrareTra.RALNOTEC.Rules.RuleConditionComputerName { Operator = BrareTra.RALNOTEC.Models.RuleOperatorType.Is, MatchToValue = "LAB-PC" } },
                Actions = new List<BrareTra.RALNOTEC.Models.RuleAction> { new BrareTra.RALNOTEC.Rules.RuleActionSetPriceProfile { PriceProfileId = profile.BasicRules.PriceProfile.PriceProfileId } }
            }).Success);

            // The matching rule applies the profile, and the processed job answers its
            // black-and-white and color unit costs.
            var result = JObject.Parse(Send(HttpMethod.Put, "printapi/rules/process?startStage=JobInitialization&stopAfterStage=JobSave", token, new { ComputerName = "LAB-PC" }).Content.ReadAsStringAsync().Result);
            Assert.Equal(0.05m, (decimal)result["BWUnitCost"]);
            Assert.Equal(0.25m, (decimal)result["ColorUnitCost"]);
        }

        [Fact]
        public void SignedInClientReportsAJobTheSpoolerCouldNotCancel()
        {
            var token = SignIn(0);

            // The cancellation reason is the enum value in the path and the message a query
            // argument; the event is stored as JobCancelledRules with that message.
            var response = Send(HttpMethod.Post, "printapi/jobs/cancelevent/" + (int)BrareTra.RALNOTEC.Models.PAJobCancellationReason.Application + "?eventMesg=blocked", token, PrintJob("game.exe", 1, 0m));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("game.exe|blocked", _database.Query("SELECT DocumentName || '|' || CustomCancelMessage FROM JobEvent WHERE EventType = " + (int)BrareTra.RALNOTEC.Models.PAJobEventType.JobCancelledRules));
        }

        [Fact]
        public void ClientReportsAPrinterItSawOnce()
        {
            var token = SignIn(0);
            var seen = new { Name = "HP LaserJet", Host = "PRINTSRV", Port = "IP_10.1.2.3" };

            var first = Send(HttpMethod.Post, "printapi/printers/processprinter", token, seen);
            Assert.True(first.IsSuccessStatusCode, first.Content.ReadAsStringAsync().Result);
            // Differs from the first report in the case of its name and host and in its port; the
            // asserts below show it matched the stored printer anyway and kept the stored port.
            var again = Send(HttpMethod.Post, "printapi/printers/processprinter", token, new { Name = "hp laserjet", Host = "printsrv", Port = "IP_10.9.9.9" });
            Assert.True(again.IsSuccessStatusCode, again.Content.ReadAsStringAsync().Result);

            // the second report matched the first printer (host and name), whose port it answers with
            Assert.Equal("1|IP_10.1.2.3", _database.Query("SELECT COUNT(*) || '|' || MAX(Port) FROM Printer"));
            Assert.Equal("IP_10.1.2.3", (string)JObject.Parse(again.Content.ReadAsStringAsync().Result)["Port"]);
            // both answers carry the stored printer's id: the created one's, then the matched one's
            var stored = _database.Query("SELECT DeviceId FROM Printer");
            Assert.Equal(stored, (string)JObject.Parse(first.Content.ReadAsStringAsync().Result)["Id"]);
            Assert.Equal(stored, (string)JObject.Parse(again.Content.ReadAsStringAsync().Result)["Id"]);
        }

        [Fact]
        public void ClientLearnsWhichReportedPrintersAreVirtual()
        {
            var token = SignIn(0);
            // Only the virtual printer filter matters here; the other general settings are
            // supplied with the update.
            Assert.True(new SettingsService().UpdateGeneralSettings(new BrareTra.RALNOTEC.Models.GeneralSettings { DefaultDateFormat = "M/d/yyyy", DefaultTimeFormat = "HH:mm", DefaultTimeZoneName = "UTC", VirtualPrinterFilter = "pdf|fax|mail" }).Success);
            // Posts a printer report and answers the IsVirtual flag of the reply.
            Func<object, bool> isVirtual = seen => (bool)JObject.Parse(Send(HttpMethod.Post, "printapi/printers/processprinter", token, seen).Content.ReadAsStringAsync().Result)["IsVirtual"];
            var network = new { Name = "HP LaserJet", Host = "PRINTSRV", Port = "IP_10.1.2.3" };

            Assert.False(isVirtual(network));
            // the port the virtual printer filter matches
            Assert.True(isVirtual(new { Name = "Scan Desk", Host = "PRINTSRV", Port = "MAILPORT:" }));
            // the stored printer's type
            _database.Execute("UPDATE Printer SET PrinterType = @type WHERE Name = 'HP LaserJet'", new System.Data.SQLite.SQLiteParameter("@type", (int)BrareTra.RALNOTEC.Models.PAPrintDeviceType.Virtual));
            Assert.True(isVirtual(network));
        }

        /// <summary>A job held at queue 7 for the signed-in user (the one SignIn made).</summary>
        private BrareTra.RALNOTEC.Models.SecureJob HoldJob(string document, int userId, int minutesAgo = 0)
        {
            // INSERT OR IGNORE lets several HoldJob calls in one test share the group, server and
            // queue rows.
            _database.Execute("INSERT OR IGNORE INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 3'); INSERT OR IGNORE INTO QueueServer (QueueServerId, Host) VALUES (4, 'relhost'); INSERT OR IGNORE INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName) VALUES (7, 1, 4, 'Floor3');");
            // Two pages, released at most once, submitted the given number of minutes ago and
            // expiring a day from now.
            var job = new BrareTra.RALNOTEC.Models.SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = userId, DocumentName = document, TotalPageCount = 2, MaxReleaseCount = 1, DateSubmitted = DateTime.Now.AddMinutes(-minutesAgo), DateExpires = DateTime.Now.AddDays(1) };
            BrareTra.RALNOTEC.Secure.ISecureService secure = new BrareTra.RALNOTEC.Secure.SecureService();
            // Stored at queue 7 through SecureService.
            Assert.True(secure.CreateSecureJob(job, new BrareTra.RALNOTEC.Models.Queue { QueueId = 7 }).Success);
            return job;
        }

        [Fact]
        public void SignedInClientReleasesItsHeldJobsToAQueue()
        {
            var token = SignIn(0);
            var userId = new UserService().GetByPINOrCard("4711", false).UserId;
            HoldJob("held.pdf", userId);
            // Held for another user, whose job the signed-in user must not see or release.
            var theirs = HoldJob("someone else's.pdf", userId + 1);
            // The count covers only the caller's held jobs: 1 of the 2.
            Assert.Equal("1", Send(HttpMethod.Get, "printapi/securejobs/count", token).Content.ReadAsStringAsync().Result);
            // another user's job named in a release of several is not released
            Assert.Equal(0, (int)JObject.Parse(Send(HttpMethod.Post, "printapi/securejobs/release/7", token, new[] { theirs.SecureJobId }).Content.ReadAsStringAsync().Result)["ReleasedCount"]);

            // Releases every held job of the caller at queue 7; the other user's job stays held.
            var released = JObject.Parse(Send(HttpMethod.Post, "printapi/securejobs/releaseall/7", token).Content.ReadAsStringAsync().Result);
            Assert.Equal(1, (int)released["ReleasedCount"]);

            // the release service prints it from the pending release job at queue 7's spooler
            Assert.Equal("1|Floor3", _database.Query("SELECT COUNT(*) || '|' || MAX(q.PrintSpoolName) FROM ReleaseJob r JOIN Queue q ON q.QueueId = r.ReleasedToQueueId"));
            // Nothing of the caller's is left held after the release.
            Assert.Equal("0", Send(HttpMethod.Get, "printapi/securejobs/count", token).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void SignedInClientListsItsHeldJobsAtAQueueNewestFirst()
        {
            var token = SignIn(0);
            var userId = new UserService().GetByPINOrCard("4711", false).UserId;
            // Submitted five minutes earlier than the second job, so the newest-first list puts it
            // last.
            HoldJob("first.pdf", userId, 5);
            var second = HoldJob("second.pdf", userId);
            HoldJob("theirs.pdf", userId + 1);

            var listed = JObject.Parse(Send(HttpMethod.Get, "printapi/securejobs/list/queue/7", token).Content.ReadAsStringAsync().Result);
            // The other user's job is not counted.
            Assert.Equal(2, (int)listed["totalCount"]);
            Assert.Equal(new[] { "second.pdf", "first.pdf" }, listed["jobs"].Select(j => (string)j["DocumentName"]));
            // The two trailing path segments select a page of one job; the answer is the older
            // job, second in the full list.
            var page = JObject.Parse(Send(HttpMethod.Get, "printapi/securejobs/list/queue/7/1/1", token).Content.ReadAsStringAsync().Result);
            Assert.Equal("first.pdf", (string)page["jobs"].Single()["DocumentName"]);

            // The job is found at its own queue and not at queue 8.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Get, "printapi/securejobs/queue/7/" + second.SecureJobId, token).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "printapi/securejobs/queue/8/" + second.SecureJobId, token).StatusCode);
        }

        [Fact]
        public void SignedInClientDeletesOnlyItsOwnHeldJob()
        {
            var token = SignIn(0);
            var userId = new UserService().GetByPINOrCard("4711", false).UserId;
            var mine = HoldJob("mine.pdf", userId);
            var theirs = HoldJob("theirs.pdf", userId + 1);

            // Another user's job is answered as not found, not as forbidden.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "printapi/securejobs/delete/" + theirs.SecureJobId, token).StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "printapi/securejobs/delete/" + mine.SecureJobId, token).StatusCode);

            Assert.Equal("theirs.pdf", _database.Query("SELECT group_concat(DocumentName) FROM SecureJob"));
        }

        /// <summary>A held job submitted by the signed-in user for printer 12 (queue 7's), with its data; the file it is in.</summary>
        private string SubmitHeldJob(string token, out JObject submitted)
        {
            // Plain INSERTs, so it runs once per test. Queue 7 has logical queue id 12, the
            // DeviceId the submission names, and its server's PayloadPath is this test's temporary
            // folder.
            _database.Execute("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 3'); INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName, LogicalQueueId) VALUES (7, 1, 4, 'Floor3', 12);" +
                "INSERT INTO QueueServer (QueueServerId, Host, PayloadPath) VALUES (4, 'relhost', '" + _payloads + "');");
            // The answer carries the new job's SecureJobId, JobIdentifier, PayloadUrl and, when
            // release codes are on, its ReleaseCode.
            var response = Send(HttpMethod.Post, "printapi/securejobs/Raw", token, new { DeviceId = 12, DocumentName = "held.pdf", ComputerName = "PC-1" });
            Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
            submitted = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            // The job data goes up in a second request, a PUT of the raw bytes to the PayloadUrl
            // with the same token.
            var put = new HttpRequestMessage(HttpMethod.Put, (string)submitted["PayloadUrl"]) { Content = new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes("RAW DATA")) };
            put.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            Assert.Equal(HttpStatusCode.OK, _client.SendAsync(put).Result.StatusCode);
            // Where the data is expected: the payload folder, a Queue-7 subfolder and a job_ file
            // named by JobIdentifier with a GhostScript extension.
            return System.IO.Path.Combine(_payloads, "Queue-7", "job_" + submitted["JobIdentifier"] + ".GhostScript");
        }

        [Fact]
        public void SignedInClientHoldsAJobAndItsDataWhereTheReleaserReadsIt()
        {
            var token = SignIn(0);
            JObject submitted;
            var payload = SubmitHeldJob(token, out submitted);

            // The file holds exactly the bytes the PUT sent.
            Assert.Equal("RAW DATA", System.IO.File.ReadAllText(payload));
            Assert.Equal("1", Send(HttpMethod.Get, "printapi/securejobs/count", token).Content.ReadAsStringAsync().Result);
            Assert.Equal("held.pdf|7|PC-1", _database.Query("SELECT DocumentName || '|' || SubmittedToQueueId || '|' || SubmittedFrom FROM SecureJob"));
            // A GET on the same PayloadUrl reads the stored data back.
            Assert.Equal("RAW DATA", Send(HttpMethod.Get, (string)submitted["PayloadUrl"], token).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void DeletingAHeldJobRemovesItsData()
        {
            var token = SignIn(0);
            JObject submitted;
            var payload = SubmitHeldJob(token, out submitted);

            // Deleting through the API removes the file as well as the row.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "printapi/securejobs/delete/" + submitted["SecureJobId"], token).StatusCode);
            Assert.False(System.IO.File.Exists(payload));
            Assert.Equal("0", _database.Query("SELECT COUNT(*) FROM SecureJob"));
        }

        [Fact]
        public void AHeldJobWithAReleaseCodeIsReleasedByItsCodeWithoutSignIn()
        {
            // Release codes on with length 6, so the submission answers a six-digit code.
            Assert.True(new SettingsService().UpdateSecureSettings(new BrareTra.RALNOTEC.Models.SecureSettings { UseReleaseCodes = true, ReleaseCodeLength = 6 }).Success);
            JObject submitted;
            SubmitHeldJob(SignIn(0), out submitted);
            var code = (string)submitted["ReleaseCode"];
            Assert.Matches("^[0-9]{6}$", code);

            // No token: the code in the query and the queue in the path are enough to release.
            var released = JObject.Parse(Send(HttpMethod.Post, "printapi/securejobs/releasecode/7?code=" + code, null).Content.ReadAsStringAsync().Result);
            Assert.Equal(1, (int)released["ReleasedCount"]);
            // The release job names queue 7's spool printer.
            Assert.Equal("Floor3", _database.Query("SELECT ReleaseToPrintSpoolName FROM ReleaseJob"));
        }
    

        [Fact]
        public void SignedInClientListsTheSpoolPrintersOfTheQueues()
        {
            var token = SignIn(0);
            // Queues 7 and 8 share spool printer Floor3; queue 9, Lobby, has QueueType 1 and
            // OnAnonymousOption 1.
            _database.Execute("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 3'); INSERT INTO QueueServer (QueueServerId, Host) VALUES (4, 'relhost'); INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName, QueueType, OnAnonymousOption) VALUES (7, 1, 4, 'Floor3', 0, 0), (8, 1, 4, 'Floor3', 0, 0), (9, 1, 4, 'Lobby', 1, 1);");

            var printers = JArray.Parse(Send(HttpMethod.Get, "printapi/spoolprinters/getall", token).Content.ReadAsStringAsync().Result);
            // Queues are grouped by spool printer name and host: Floor3 with two queues and Lobby
            // with one, sorted for the comparison.
            Assert.Equal(new[] { "Floor3|relhost|2", "Lobby|relhost|1" }, printers.Select(p => p["PrinterName"] + "|" + p["PrinterHostName"] + "|" + ((JArray)p["Queues"]).Count).OrderBy(p => p));
            // a queue that holds its jobs (SecureHold) is answered as one, with its anonymous option
            var lobby = printers.Single(p => (string)p["PrinterName"] == "Lobby")["Queues"][0];
            Assert.Equal(new object[] { true, 1 }, new object[] { (bool)lobby["HoldQueue"], (int)lobby["OnAnonymousOption"] });
            // a search by the print server's host name finds its printers
            Assert.Equal(2, JArray.Parse(Send(HttpMethod.Post, "printapi/spoolprinters/search", token, new { SearchFor = "relhost" }).Content.ReadAsStringAsync().Result).Count);
            // An anonymous call here is answered Forbidden, unlike the Unauthorized of the other
            // endpoints.
            Assert.Equal(HttpStatusCode.Forbidden, Send(HttpMethod.Get, "printapi/spoolprinters/getall", null).StatusCode);
        }

        [Fact]
        public void SignedInClientSearchesTheValuesOfACustomField()
        {
            var token = SignIn(0);
            var fields = new CustomFieldService();
            var field = new BrareTra.RALNOTEC.Models.CustomField { Caption = "Project", FieldType = BrareTra.RALNOTEC.Models.PACustomFieldType.Dropdown };
            Assert.True(fields.CreateField(field).Success);
            // Three top-level values, two of them starting with ACME.
            foreach (var code in new[] { "ACME-1", "ACME-2", "OTHER" })
                Assert.True(fields.CreateFieldValue(new BrareTra.RALNOTEC.Models.CustomFieldValue { FieldId = field.FieldId, Code = code, Description = code, IsActive = true }).Success);
            // a second-level value (under ACME-1) is found too
            Assert.True(fields.CreateFieldValue(new BrareTra.RALNOTEC.Models.CustomFieldValue { FieldId = field.FieldId, ParentValueId = fields.GetFieldValue(field.FieldId, 0, "ACME-1").ValueId, Code = "ACME-1.1", Description = "Roof", IsActive = true }).Success);
            var search = new { FieldId = field.FieldId, SearchFor = "ACME", PageSize = 10 };

            var found = JArray.Parse(Send(HttpMethod.Put, "printapi/customfields/values/search", token, search).Content.ReadAsStringAsync().Result);
            // Ordinal order puts ACME-1.1 before ACME-1, since a period sorts before the | that
            // follows ACME-1; OTHER does not match the search.
            Assert.Equal(new[] { "ACME-1.1|Project", "ACME-1|Project", "ACME-2|Project" }, found.Select(v => v["Code"] + "|" + v["CustomFieldName"]).OrderBy(v => v, StringComparer.Ordinal));
            // A page size of 1000 is refused as a bad request.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, "printapi/customfields/values/search", token, new { FieldId = field.FieldId, SearchFor = "ACME", PageSize = 1000 }).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Put, "printapi/customfields/values/search", null, search).StatusCode);
            // The 0 segment matches the parent argument GetFieldValue takes for top-level values.
            var byCode = JObject.Parse(Send(HttpMethod.Get, "printapi/customfields/" + field.FieldId + "/valueforcode/0?code=ACME-2", token).Content.ReadAsStringAsync().Result);
            Assert.Equal("ACME-2", (string)byCode["Code"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "printapi/customfields/" + field.FieldId + "/valueforcode/0?code=NONE", token).StatusCode);
            var valueId = fields.GetFieldValue(field.FieldId, 0, "ACME-1").ValueId;
            Assert.Equal("ACME-1", (string)JObject.Parse(Send(HttpMethod.Get, "printapi/customfields/" + field.FieldId + "/value/" + valueId, token).Content.ReadAsStringAsync().Result)["Code"]);
            // A valid value id under another field id is not found.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "printapi/customfields/" + (field.FieldId + 1) + "/value/" + valueId, token).StatusCode);
        }

        [Fact]
        public void ACopierSessionCarriesTheCopierAndTheSystemsSettings()
        {
            var token = SignIn(0);
            // A copier found by its key SN2; an unknown key SN9 gives NotFound below.
            _database.Execute("INSERT INTO Copier (Name, CopierKey, ParentKey, CopierType) VALUES ('MFP 2', 'SN2', 'Floor 1', 1);");
            Assert.True(new SettingsService().UpdateSecureSettings(new BrareTra.RALNOTEC.Models.SecureSettings { UseReleaseCodes = true, ReleaseCodeLength = 6 }).Success);

            var session = JObject.Parse(Send(HttpMethod.Get, "printapi/copiers/1/SN2/session", token).Content.ReadAsStringAsync().Result);
            Assert.Equal("MFP 2", (string)session["Copier"]["Name"]);
            // the settings are kept in the system settings' parts (here the held job settings)
            Assert.True((bool)session["Settings"]["UseReleaseCodes"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "printapi/copiers/1/SN9/session", token).StatusCode);
        }

        /// <summary>
        /// A minimal HttpContextBase whose request is the site root: app-relative path ~/ and no
        /// path info.
        /// </summary>
        private class RootRequestContext : System.Web.HttpContextBase
        {
            public override System.Web.HttpRequestBase Request { get; } = new RootRequest();

            private class RootRequest : System.Web.HttpRequestBase
            {
                public override string AppRelativeCurrentExecutionFilePath => "~/";
                public override string PathInfo => "";
            }
        }

        [Fact]
        public void TheApiSiteRootIsItsHomePage()
        {
            var routes = new System.Web.Routing.RouteCollection();
            BrareTra.RALNOTEC.ClientServices.RouteConfig.RegisterRoutes(routes);

            // The root URL falls through to the route's default controller and action.
            var route = routes.GetRouteData(new RootRequestContext());
            Assert.Equal("Home", route.Values["controller"]);
            Assert.Equal("Index", route.Values["action"]);
            // Index answers a view.
            Assert.IsType<System.Web.Mvc.ViewResult>(new BrareTra.RALNOTEC.ClientServices.Controllers.HomeController().Index());
        }

        [Fact]
        public void SignedInClientGetsItsUserInfo()
        {
            var token = SignIn(0);

            var info = JObject.Parse(Send(HttpMethod.Get, "printapi/users/info", token).Content.ReadAsStringAsync().Result);
            // A new user has no groups and no last used values; the user name and flags are joined
            // into one string for the check.
            Assert.Empty((JArray)info["Groups"]);
            Assert.Empty((JArray)info["LastUsedValues"]);
            Assert.Equal("jsmith|True|False", info["Username"] + "|" + info["IsInternalUser"] + "|" + info["IsAdministrator"]);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/users/info", null).StatusCode);
            // a token whose user is no longer stored is answered from its claims
            _database.Execute("DELETE FROM User;");
            Assert.True((bool)JObject.Parse(Send(HttpMethod.Get, "printapi/users/info", token).Content.ReadAsStringAsync().Result)["IsInternalUser"]);
        }

        [Fact]
        public void SignedInClientSetsItsPINPasswordAndRegistersACard()
        {
            var token = SignIn(0);

            // The body is a bare JSON string, the new PIN password.
            Assert.True((bool)JObject.Parse(Send(HttpMethod.Post, "printapi/users/setpinpassword", token, "n3wpass").Content.ReadAsStringAsync().Result)["Success"]);
            // Registering a card answers the user name as a JSON string.
            Assert.Equal("\"jsmith\"", Send(HttpMethod.Post, "printapi/users/registercard", token, new { UserCard = "CARD-9", Password = "n3wpass" }).Content.ReadAsStringAsync().Result);
            // The new card and the new password now sign the user in.
            Assert.NotNull(Token("grant_type", "password", "username", "CARD-9", "password", "n3wpass")["access_token"]);
        }

        [Fact]
        public void AnotherServerReadsTheStatisticsAndRefreshesTheSpoolMonitorWithTheServerPolicyOrTheKey()
        {
            var user = NewUser("4711", "s3cret");
            _database.Execute("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 3'); INSERT INTO QueueServer (QueueServerId, Host) VALUES (4, 'relhost'); INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName, Offline) VALUES (7, 1, 4, 'Floor3', 0), (8, 1, 4, 'Lobby', 1);");
            var userToken = (string)Token("grant_type", "password", "username", "4711", "password", "s3cret")["access_token"];
            // A token of security profile 2 is refused at the statistics, as is a call without a
            // token.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/info/stats", userToken).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/info/stats", null).StatusCode);

            // an administrator's profile holds every policy, acting as a server among them
            _database.Execute("UPDATE User SET SecurityProfileId = 1 WHERE UserId = " + user.UserId);
            var serverToken = (string)Token("grant_type", "password", "username", "4711", "password", "s3cret")["access_token"];
            // One held job for the user and one for another user; the unreleased count below
            // covers both.
            HoldJob("held.pdf", user.UserId);
            HoldJob("also held.pdf", user.UserId + 1);
            var stats = JObject.Parse(Send(HttpMethod.Get, "printapi/info/stats", serverToken).Content.ReadAsStringAsync().Result);
            // Two queues, one of them offline (queue 8), and two unreleased held jobs.
            Assert.Equal("2|1|2", stats["NumQueues"] + "|" + stats["NumOfflineQueues"] + "|" + stats["NumUnreleasedSecureJobs"]);
            // info/get answers the API assembly's version as a JSON string.
            Assert.Equal(typeof(WebApiConfig).Assembly.GetName().Version.ToString(), Send(HttpMethod.Get, "printapi/info/get", serverToken).Content.ReadAsAsync<string>().Result);

            var refresh = new HttpRequestMessage(HttpMethod.Put, "printapi/info/spoolmonitor");
            // An X-Auth-Key header in place of a token; a key the API does not accept gets
            // Forbidden.
            refresh.Headers.Add("X-Auth-Key", "test-servers-key");
            Assert.Equal(HttpStatusCode.OK, _client.SendAsync(refresh).Result.StatusCode);
            var wrongKey = new HttpRequestMessage(HttpMethod.Put, "printapi/info/licensing");
            wrongKey.Headers.Add("X-Auth-Key", "guessed");
            Assert.Equal(HttpStatusCode.Forbidden, _client.SendAsync(wrongKey).Result.StatusCode);
            // The administrator profile's token is accepted for the licensing refresh.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "printapi/info/licensing", serverToken).StatusCode);
        }

        [Fact]
        public void SignedInClientListsItsReleaseQueuesByGroup()
        {
            var token = SignIn(0);
            var userId = new UserService().GetByPINOrCard("4711", false).UserId;
            // Floor 3 holds queue 7, online with USB printer 3, and queue 9 of another user; Annex
            // holds queue 8, offline. QueueUser links the user to queues 7 and 8 only.
            _database.Execute("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Floor 3'), (2, 'Annex'); INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'relhost', 'http://relhost:8000/'); INSERT INTO Printer (DeviceId, Name, Port) VALUES (3, 'HP Floor 3', 'USB001'); INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName, Offline, PrinterId) VALUES (7, 1, 4, 'Floor3', 0, 3), (8, 2, 4, 'Broken', 1, NULL), (9, 1, 4, 'Theirs', 0, NULL); INSERT INTO QueueUser (QueueId, QmId) VALUES (7, " + userId + "), (8, " + userId + "), (9, " + (userId + 1) + ");");

            var listed = JObject.Parse(Send(HttpMethod.Get, "printapi/queues/release", token).Content.ReadAsStringAsync().Result);
            // Only queue 7 is listed: queue 8 is offline and queue 9 belongs to another user.
            var queue = (JObject)((JArray)listed["queues"]).Single();
            Assert.Equal("Floor3|http://relhost:8000/|2|Online", queue["Name"] + "|" + queue["ServerUri"] + "|" + queue["GroupingOrderWeight"] + "|" + queue["HealthCondition"]);
            // a USB printer's health isn't known, so no printer counts as online
            Assert.Equal(new[] { "HP Floor 3|Unknown", "No Printers online|No Printers online" }, queue["QueueHealth"]["Printers"].Select(p => p["Name"] + "|" + p["Condition"]));
            // Annex is listed among the groups although none of its queues is.
            Assert.Equal(new[] { "Ungrouped", "Annex", "Floor 3" }, ((JArray)listed["groups"]).Select(g => (string)g["Name"]));
            // a group whose id is a queue's id adds no Ungrouped entry; a queue's card reader is counted
            _database.Execute("INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (7, 'Lobby'); UPDATE Queue SET ReleaseCardReaderIPAddress = '10.0.0.5' WHERE QueueId = 7;");
            // Queue 7 stays the only queue listed after the Lobby group is added.
            Assert.Equal(new[] { "Floor3" }, JObject.Parse(Send(HttpMethod.Get, "printapi/queues/release", token).Content.ReadAsStringAsync().Result)["queues"].Select(q => (string)q["Name"]));
            // The card reader address set on queue 7 is the one reader counted.
            Assert.Equal(1, (int)JObject.Parse(Send(HttpMethod.Put, "printapi/queues/readers", token).Content.ReadAsStringAsync().Result)["readers"]);
            // Another user's queue is not found by id.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "printapi/queues/release/9", token).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "printapi/queues/release", null).StatusCode);
            // A queue server's details are looked up by its host name.
            Assert.Equal("http://relhost:8000/", (string)JObject.Parse(Send(HttpMethod.Get, "printapi/queues/server/relhost", token).Content.ReadAsStringAsync().Result)["ServicesUrl"]);
            // the first commit asks no token for a queue server's details
            Assert.Equal("http://relhost:8000/", (string)JObject.Parse(Send(HttpMethod.Get, "printapi/queues/server/relhost", null).Content.ReadAsStringAsync().Result)["ServicesUrl"]);
        }

        [Fact]
        public void TheTorvibexHubListsAComputersLocalPrintersWithTheKeyItGaveTheSite()
        {
            // Registers an activation key with the hub at the configured URL, then asks it for
            // this system id's key; the site key is whatever the hub hands back.
            string key;
            using (var hub = new TorvibexHubStandIn.TorvibexHub(System.Configuration.ConfigurationManager.AppSettings["TorvibexServerUrl"]))
            using (var web = new WebClient())
            {
                hub.AddActivationKey("ACT-1");
                key = web.DownloadString(System.Configuration.ConfigurationManager.AppSettings["TorvibexServerUrl"] + "api/register?activationKey=ACT-1&siteId=" + new SettingsService().GetSystemId());
            }
            // Turns the integration on with the key, which the API then expects in the Torvibex
            // authorization header.
            Assert.True(new SettingsService().UpdateTorvibexHubSettings(new BrareTra.RALNOTEC.Models.TorvibexSettings { IntegrationEnabled = true, TorvibexKey = key }).Success);
            // Printers 3 and 4 are on PC-1, 3 on a USB port and 4 on a share path; printer 5 is on
            // PC-2.
            _database.Execute("INSERT INTO Printer (DeviceId, Name, Port, Host, Location) VALUES (3, 'HP Desk', 'USB001', 'PC-1', 'Room 4'), (4, 'Floor', '\\\\srv\\floor', 'PC-1', ''), (5, 'Theirs', 'USB001', 'PC-2', '');");
            // Sends a GET with the Torvibex scheme, the given credential and PC-1 as the computer
            // header, over the given URL scheme.
            Func<string, string, string, HttpResponseMessage> get = (path, scheme, authorization) =>
            {
                var request = new HttpRequestMessage(HttpMethod.Get, scheme + "://localhost/printapi/v1/localdevices/" + path);
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Torvibex", authorization);
                request.Headers.Add("X-Torvibex-Computer", "PC-1");
                return _client.SendAsync(request).Result;
            };

            var listed = JObject.Parse(get("getlist", "https", key).Content.ReadAsStringAsync().Result);
            Assert.Equal(new SettingsService().GetSystemId(), (string)listed["SystemId"]);
            // Only printer 3 is listed for PC-1; the share printer 4 and PC-2's printer 5 are left
            // out.
            Assert.Equal(new[] { "3|Room 4" }, listed["LocalDeviceInfoList"].Select(d => d["DeviceId"] + "|" + d["Location"]));
            // Asked by id, printer 5 is answered but the share printer 4 is not.
            Assert.Equal(new[] { 5 }, JObject.Parse(get("getdeviceinfo?ids=4&ids=5", "https", key).Content.ReadAsStringAsync().Result)["LocalDeviceInfoList"].Select(d => (int)d["DeviceId"]));
            // A wrong key gives Unauthorized, and plain http gives Forbidden even with the right
            // key.
            Assert.Equal(HttpStatusCode.Unauthorized, get("getlist", "https", "guessed").StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, get("getlist", "http", key).StatusCode);
        }

        [Fact]
        public void AMobileJobIsRefusedWithoutAValidLicenceAndBehindItHeldForTheUserOfItsAddress()
        {
            var token = SignIn(0);
            // The user's e-mail address is what the mobile job names; queue 7 is a SecureHold
            // queue whose server stores payloads in the test folder.
            _database.Execute("UPDATE User SET PrimaryEmailAddress = 'j.smith@example.org'; INSERT INTO QueueServer (QueueServerId, Host, PayloadPath) VALUES (4, 'relhost', '" + _payloads + "');" +
                "INSERT INTO QueueGroup (QueueGroupId, Name) VALUES (1, 'Mobile'); INSERT INTO Queue (QueueId, QueueGroupId, QueueServerId, PrintSpoolName, QueueType) VALUES (7, 1, 4, 'Mobile', " + (int)BrareTra.RALNOTEC.Models.PAQueueType.SecureHold + ");");
            var mobileJob = new { QueueIdentifier = "Mobile", EmailAddress = "j.smith@example.org", DocumentName = "boarding.pdf", FileExtension = "pdf", FileBase64Encoded = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("%PDF")) };

            // The controller checks the licence first; its refusal stores no held job.
            var answer = JObject.Parse(Send(HttpMethod.Post, "printapi/mobilejobs/processmobilejobasync", token, mobileJob).Content.ReadAsStringAsync().Result);
            Assert.False((bool)answer["IsSuccess"]);
            Assert.StartsWith("The license server has rejected", (string)answer["Message"]);
            Assert.Equal("0", _database.Query("SELECT COUNT(*) FROM SecureJob"));
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Post, "printapi/mobilejobs/processmobilejobasync", null, mobileJob).StatusCode);

            // behind the licence check: the secure submission the controller hands the job to
            var queue = new QueueService().GetSecureByApiKey("Mobile");
            var submit = new BrareTra.RALNOTEC.ClientServices.Infrastructure.SecureSubmitService(new BrareTra.RALNOTEC.Secure.SecureService(), new BrareTra.RALNOTEC.Secure.ReleaseService(), new QueueService(), new UserService(), new SettingsService());
            var job = new BrareTra.RALNOTEC.Models.SecureJob { EmailAddress = "j.smith@example.org", ServerQueueID = queue.ServerQueueID, DocumentName = "boarding.pdf", FileExtension = "pdf", Document = new byte[] { 37, 80 }, Guid = Guid.NewGuid() };
            // The preflight check finds the user by the job's e-mail address.
            Assert.True(submit.SecurePreflightCheck(job).Success);
            submit.LogForSecureSubmission(job, BrareTra.RALNOTEC.Models.SecureJobSourceType.MOBILE_API, BrareTra.RALNOTEC.Models.PATransactionFrom.Mobile, 3);
            Assert.Equal("boarding.pdf|7|" + (int)BrareTra.RALNOTEC.Models.PASecureJobDataType.PDF, _database.Query("SELECT DocumentName || '|' || SubmittedToQueueId || '|' || DataType FROM SecureJob"));
            // The two document bytes are written to the same payload file layout as a client's
            // held job.
            Assert.Equal(2, System.IO.File.ReadAllBytes(System.IO.Path.Combine(_payloads, "Queue-7", "job_" + job.JobIdentifier + ".GhostScript")).Length);
            // An e-mail address of no stored user fails the preflight check.
            Assert.False(submit.SecurePreflightCheck(new BrareTra.RALNOTEC.Models.SecureJob { EmailAddress = "nobody@example.org", Document = new byte[1] }).Success);
        }
    }

    /// <summary>
    /// The client web API (ClientServicesTests.NewServer) served over HTTP on this machine, at Url, for
    /// the site's web API clients that call a queue server's ServicesUrl.
    /// </summary>
    internal sealed class ClientApiListener : IDisposable
    {
        /// <summary>
        /// Each listener wraps its own server from NewServer, with its own kernel.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();
        private readonly HttpMessageInvoker _api = new HttpMessageInvoker(ClientServicesTests.NewServer());

        public string Url { get; }

        public ClientApiListener()
        {
            // Binding port 0 lets the system pick a free loopback port; the probe is stopped so
            // HttpListener can take that port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // The serve loop runs on the thread pool, and the constructor returns once the
            // listener is started.
            System.Threading.Tasks.Task.Run(ServeAsync);
        }

        /// <summary>
        /// Serves one request at a time until the listener stops. GetContextAsync throws once
        /// Dispose closes the listener, which ends the loop. Only the method, URL, body, content
        /// type and Authorization header are passed on; other request headers are dropped.
        /// </summary>
        private async System.Threading.Tasks.Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                var body = new System.IO.MemoryStream();
                context.Request.InputStream.CopyTo(body);
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url) { Content = new ByteArrayContent(body.ToArray()) };
                if (context.Request.ContentType != null)
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                if (context.Request.Headers["Authorization"] != null)
                    request.Headers.TryAddWithoutValidation("Authorization", context.Request.Headers["Authorization"]);
                // no principal of an earlier request
                System.Threading.Thread.CurrentPrincipal = null;
                using (var response = await _api.SendAsync(request, System.Threading.CancellationToken.None))
                {
                    // A response without content is written as an empty body.
                    var answer = response.Content == null ? new byte[0] : await response.Content.ReadAsByteArrayAsync();
                    context.Response.StatusCode = (int)response.StatusCode;
                    context.Response.ContentType = response.Content?.Headers.ContentType?.ToString();
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
        }

        /// <summary>
        /// Closing the listener ends the serve loop; the invoker was built with only a handler, so
        /// disposing it also disposes the server.
        /// </summary>
        public void Dispose()
        {
            _listener.Close();
            _api.Dispose();
        }
    }
}
