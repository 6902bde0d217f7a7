/*
 * Tests the admin site's MVC controllers end to end. Tests build a controller through a Ninject
 * kernel loaded with the data layer, business service and scheduler modules, give it a hand-made
 * signed-in request context and call its actions directly. They then check the returned results
 * and what the services or raw SQL read back from a fresh SQLite database. The nested
 * HttpContextBase, request, response and server subclasses supply just the parts of a request the
 * actions read. SchemaDatabase makes the schema-built database for each test and puts the test
 * configuration back after any step that touches System.Web's own HttpContext. Static state shared
 * across the run (the settings cache, HttpContext.Current, the route table, MVC's view engines,
 * DataLayerFactory.UserService) is set by the tests that need it; the context, routes and engines
 * are restored in finally blocks.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Routing;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.NinjectPA;
using BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes;
using BrareTra.RALNOTEC.Web.ViewModels.User;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.PaperSize;
using System.Net;
using System.Net.Sockets;
using ReportBuilds = BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using Printers = BrareTra.RALNOTEC.Web.ViewModels.Printer;
using BrareTra.RALNOTEC.Web.ViewModels.ClientSettings;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.JobEvent;
using BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile;
using Profiles = BrareTra.RALNOTEC.Web.ViewModels.UserProfile;
using PrintProfiles = BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin site's screens, each controller built by a kernel loaded with the
    /// site's modules, on a fresh database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public partial class AdminSiteScreenTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of this class for each test, so every test gets its own
        /// database folder and file. The Database collection makes xUnit run its tests one at a
        /// time. That matters because DataDirectory, HttpContext.Current and the other statics
        /// these tests set are shared by the whole process.
        /// </summary>
        private readonly SchemaDatabase _database;
        /// <summary>
        /// Every Controller&lt;T&gt; call and every _kernel.Get in a test resolves through this one
        /// kernel. Services a test asks for directly are therefore built from the same module
        /// bindings as the controllers' dependencies.
        /// </summary>
        private readonly IKernel _kernel = new StandardKernel();

        /// <summary>
        /// The database is made before the modules are loaded. The test configuration and the
        /// DataDirectory it points at are then in place before anything the kernel resolves opens a
        /// connection.
        /// </summary>
        public AdminSiteScreenTests()
        {
            _database = new SchemaDatabase();
            new PADataLayerNinjectModule().LoadPADataLayerModule(_kernel, null);
            new PABusinessServicesNinjectModule().LoadPABusinessServicesModule(_kernel, null);
            new PASchedulerServiceNinjectModule().LoadPASchedulerServiceModule(_kernel, null);
        }

        /// <summary>
        /// Deletes the test's database folder once xUnit has finished the test.
        /// </summary>
        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// The HTTP context each controller is given. Its user is a GenericPrincipal named "admin"
        /// with no roles, so actions that look up the signed-in user find the user a test creates
        /// with the network name "admin". It also explains why UserModified reads back as "admin".
        /// Items, Request and Response are new objects per context, so two controllers never share
        /// them.
        /// </summary>
        private class SignedInContext : HttpContextBase
        {
            public override IPrincipal User { get; set; } = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            public override HttpRequestBase Request { get; } = new LocalRequest();
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
            public override HttpResponseBase Response { get; } = new StatusResponse();
            public override HttpApplication ApplicationInstance { get; set; }
            /// <summary>
            /// The site folder is made on the first read of Server and kept for the life of the
            /// context. A test that never maps a path makes no temp folder, and every MapPath
            /// through one controller lands in the same folder.
            /// </summary>
            public override HttpServerUtilityBase Server { get { return _server ?? (_server = new SiteFolder()); } }
            /// <summary>
            /// No services are offered, so anything MVC asks the context for comes back null.
            /// </summary>
            public override object GetService(Type serviceType) { return null; }
            private HttpServerUtilityBase _server;
        }

        /// <summary>The site's folder: a new one under the temp folder, with the package folders the site ships.</summary>
        private class SiteFolder : HttpServerUtilityBase
        {
            /// <summary>
            /// Each SiteFolder gets its own temp folder named with a new Guid, so controllers never
            /// see each other's files. CreateDirectory returns the folder's info, and FullName
            /// gives the absolute root that MapPath joins onto.
            /// </summary>
            private readonly string _root = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bt-site-" + Guid.NewGuid())).FullName;
            /// <summary>
            /// Makes the ZipPackages subfolders the package uploads save into. This relies on
            /// _root, whose initialiser has already run by the time the constructor body does.
            /// </summary>
            public SiteFolder() { foreach (var kind in new[] { "lexmark", "ricoh" }) System.IO.Directory.CreateDirectory(MapPath("~/ZipPackages/" + kind)); }
            /// <summary>
            /// TrimStart removes every leading '~' and '/'. For example, "~/ZipPackages/x" becomes
            /// "ZipPackages/x" under the root. Without the trim, Path.Combine would take a leading
            /// '/' as a rooted path and drop _root altogether.
            /// </summary>
            public override string MapPath(string path) { return System.IO.Path.Combine(_root, path.TrimStart('~', '/')); }
        }

        /// <summary>
        /// A posted file made from a name and a byte array. ContentLength is the array's length, so
        /// an empty array reads as an empty upload. SaveAs writes the same bytes to the given path.
        /// </summary>
        private class UploadedFile : HttpPostedFileBase
        {
            private readonly byte[] _data;
            public UploadedFile(string name, byte[] data) { FileName = name; _data = data; }
            public override string FileName { get; }
            public override int ContentLength { get { return _data.Length; } }
            public override void SaveAs(string filename) { System.IO.File.WriteAllBytes(filename, _data); }
        }

        /// <summary>
        /// The response controllers write to. StatusCode starts at 200 until an action changes it,
        /// and anything written is collected in Written.
        /// </summary>
        private class StatusResponse : HttpResponseBase
        {
            public override int StatusCode { get; set; } = 200;
            public override bool TrySkipIisCustomErrors { get; set; }
            public override string ContentType { get; set; }
            public override System.Text.Encoding ContentEncoding { get; set; }
            public override HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            public System.Text.StringBuilder Written { get; } = new System.Text.StringBuilder();
            public override void Write(string s) { Written.Append(s); }
            /// <summary>
            /// Returns the path unchanged, so URLs that MVC and WebGrid generate carry no
            /// application-path or session modifier. This is why rendered links start at "/".
            /// </summary>
            public override string ApplyAppPathModifier(string virtualPath) { return virtualPath; }
        }

        /// <summary>
        /// A request to this machine. No System.Web.HttpRequest: under Mono its first one turns the
        /// process's configuration to the web's, and the connection string of the test config is lost.
        /// </summary>
        private class LocalRequest : HttpRequestBase
        {
            /// <summary>
            /// Every request is to the loopback root with application path "/". IsLocal and
            /// IsAuthenticated are always true, as for a signed-in administrator on the server.
            /// </summary>
            public override Uri Url { get; } = new Uri("http://127.0.0.1/");
            public override Uri UrlReferrer { get { return null; } }
            public override string ApplicationPath { get { return "/"; } }
            public override bool IsLocal { get { return true; } }
            public override bool IsAuthenticated { get { return true; } }
            public override string UserHostAddress { get { return "127.0.0.1"; } }
            /// <summary>
            /// Headers, QueryString and Form are plain writable collections, one set per request.
            /// Tests set values in them, such as the Accept header or a query flag, before calling
            /// an action.
            /// </summary>
            public override System.Collections.Specialized.NameValueCollection Headers { get; } = new System.Collections.Specialized.NameValueCollection();
            public override System.Collections.Specialized.NameValueCollection QueryString { get; } = new System.Collections.Specialized.NameValueCollection();
            public override System.Collections.Specialized.NameValueCollection Form { get; } = new System.Collections.Specialized.NameValueCollection();
            /// <summary>
            /// Params returns only QueryString. A value a test puts in QueryString is seen through
            /// Params as well, but Form values are not.
            /// </summary>
            public override System.Collections.Specialized.NameValueCollection Params { get { return QueryString; } }
            /// <summary>
            /// The request indexer always answers null, whatever the key.
            /// </summary>
            public override string this[string key] { get { return null; } }
            public override HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            /// <summary>
            /// A new DesktopBrowser for each request, so views that ask for the browser's
            /// capabilities get the desktop answer.
            /// </summary>
            public override HttpBrowserCapabilitiesBase Browser { get; } = new DesktopBrowser();
            public override string UserAgent { get { return null; } }
        }

        /// <summary>A desktop browser (the views' editor templates look for a mobile one's first).</summary>
        private class DesktopBrowser : HttpBrowserCapabilitiesBase
        {
            /// <summary>
            /// Always false, so the editor templates never pick a mobile version of a view.
            /// </summary>
            public override bool IsMobileDevice { get { return false; } }
        }

        /// <summary>The controller as the site's kernel builds it, in a request of a signed-in user.</summary>
        private T Controller<T>() where T : Controller
        {
            // The kernel supplies the controller's constructor dependencies. A new SignedInContext
            // and empty RouteData are attached on each call, so two calls give two independent
            // requests, with separate ModelState, query strings and site folders. Route values a
            // view needs must be set on the returned controller.
            T controller = _kernel.Get<T>();
            controller.ControllerContext = new ControllerContext(new SignedInContext(), new RouteData(), controller);
            return controller;
        }

        /// <summary>
        /// Reads a named property off a JsonResult's data, which is usually an anonymous object.
        /// </summary>
        private static object Field(ActionResult json, string name)
        {
            // Throws InvalidCastException if the action returned anything other than a JsonResult.
            // That makes a wrong result type fail the test at this point.
            object data = ((JsonResult)json).Data;
            // GetProperty is case-sensitive and returns null for an unknown name, so the GetValue
            // call then throws NullReferenceException. Each call must spell the name exactly as
            // that controller does, which is why some tests read "Success" and others "success".
            return data.GetType().GetProperty(name).GetValue(data);
        }

        /// <summary>
        /// MVC's anti-forgery check of the action's post on a request without the token (the check
        /// reads System.Web's own request); it throws when it refuses.
        /// </summary>
        private void PostWithoutToken<T>(string action) where T : Controller
        {
            // The context of a new controller of that type, so the check runs against a request of
            // its own.
            var context = Controller<T>().ControllerContext;
            // Single requires exactly one action with that name carrying HttpPost. A missing or
            // overloaded post action throws here before any filter runs.
            var descriptor = new ReflectedControllerDescriptor(typeof(T)).GetCanonicalActions().Single(a => a.ActionName == action && a.IsDefined(typeof(HttpPostAttribute), true));
            // The anti-forgery check reads System.Web's own HttpContext.Current rather than the
            // controller's context. It therefore gets a real context whose request has no form
            // token and no token cookie.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            try
            {
                // Runs only the ValidateAntiForgeryTokenAttribute filters among those MVC's global
                // providers return for the action. If the action has no such attribute nothing
                // throws, and the caller's ThrowsAny assertion fails.
                foreach (var filter in FilterProviders.Providers.GetFilters(context, descriptor))
                    (filter.Instance as ValidateAntiForgeryTokenAttribute)?.OnAuthorization(new AuthorizationContext(context, descriptor));
            }
            finally
            {
                // Clears the real context first, then restores the test configuration. Building
                // that System.Web request under Mono switches the process's configuration to
                // System.Web's, and later database connections would lose the test connection
                // string.
                HttpContext.Current = null;
                SchemaDatabase.UseTestConfig();
            }
        }

        private List<UserListItem> SearchUsers(UserController users, string text)
        {
            // Searches with a default PagingInfo. The action answers with a partial view whose
            // model is a PA7WebGridPage, and any other result throws InvalidCastException here.
            var page = (PA7WebGridPage)((PartialViewResult)users.Search(new UserSearchViewModel { FilterText = text }, new PagingInfo())).Model;
            // Items is not typed to user rows, so each item is cast to UserListItem.
            return page.Items.Cast<UserListItem>().ToList();
        }

        [Fact]
        public void UserIsCreatedOnceEditedAndDeleted()
        {
            var users = Controller<UserController>();

            // Create answers a JsonResult whose UserId is the new user's id, which the later edits
            // and the delete use.
            int id = (int)Field(users.Create(new CreateViewModel { NetworkName = "jsmith", DisplayName = "J Smith" }), "UserId");
            // The second create differs only in letter case, yet it comes back as the form partial
            // with ModelState invalid. The duplicate check on network names therefore ignores
            // case.
            Assert.IsType<PartialViewResult>(users.Create(new CreateViewModel { NetworkName = "JSMITH" }));
            Assert.False(users.ModelState.IsValid);

            // UpdateInline takes the record id, a property name and the new text, the way the
            // grid's in-place editor posts one cell.
            Assert.True((bool)Field(users.UpdateInline(id, "PrimaryEmailAddress", "j@example.com"), "Success"));
            // The search text "smith" finds the user by part of a name, and Single requires that
            // exactly one user matches.
            Assert.Equal("j@example.com", SearchUsers(users, "smith").Single().PrimaryEmailAddress);
            // a new network name is the name the user is known by (the client's user info, job events)
            users.UpdateInline(id, "NetworkName", "jsmith2");
            Assert.Equal("jsmith2", _kernel.Get<BrareTra.RALNOTEC.DataLayer.IUserService>().GetById(id, false).Username);
            // the edit page's details tab shows what was saved
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            // DetailsTabContent runs after the settings cache is set up, so the tab is built from
            // the stored settings.
            Assert.Equal("j@example.com", ((BrareTra.RALNOTEC.Web.ViewModels.User.EditViewModel)((PartialViewResult)users.DetailsTabContent(id)).Model).PrimaryEmailAddress);

            // After the delete, the same search must come back empty.
            Assert.True((bool)Field(users.Delete(id), "Success"));
            Assert.Empty(SearchUsers(users, "smith"));
        }

        [Fact]
        public void UsersBalancesAndGroupsTabsShowItsBalancesAndGroups()
        {
            // Inserts a user with a black-and-white allowance balance of 40 and a colour
            // additional balance of 2.5, and a group the user belongs to. "Group" is quoted
            // because GROUP is an SQL keyword; without the quotes the insert is a syntax error.
            _database.Execute("INSERT INTO User (UserId, UserName, NetworkName, BWAllowanceBalance, ColorAdditionalBalance, DateModified) VALUES (7, 'ann', 'ann', 40, 2.5, '2026-01-01'); INSERT INTO \"Group\" (GroupId, Name, Type) VALUES (3, 'Sales', 0); INSERT INTO GroupMember (GroupId, ObjectId, Type) VALUES (3, 7, 0)");
            // The site's static settings cache is set up from the stored settings before the
            // controller is made, so the balances tab reads the settings of this test's database.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var users = Controller<UserController>();
            // Puts the controller name into the route data, so rendering the tab's view resolves
            // paths against the User controller.
            users.RouteData.Values["controller"] = "User";

            var tab = (PartialViewResult)users.BalancesTabContent(7);
            // Renders the precompiled view that the tab names, with the tab's model, and returns
            // its HTML.
            string html = Render(users, "~/Views/User/" + tab.ViewName + ".cshtml", tab.Model);
            Assert.Contains("<td data-field=\"ColDescription\">Black and white allowance</td>", html);
            // The 2.5 colour balance must appear as a data-sort value, so the grid sorts that
            // column by number.
            Assert.Contains("data-sort=\"2.5", html);

            users.GroupsTabContent(7);
            // GroupsTabContent hands its groups to the view through ViewBag rather than a model.
            // The test reads them there and expects the one group the user is in.
            Assert.Equal("Sales", ((List<Group>)users.ViewBag.Groups).Single().Name);
        }

        [Fact]
        public void BulkUpdateMovesUsersToTheProfilesChosenInItsSelects()
        {
            // Two user profiles and one user in profile 4, so the bulk update has a profile to
            // move the user from and one to move it to.
            _database.Execute("INSERT INTO UserProfile (UserProfileId, Name, DateModified) VALUES (4, 'Students', '2026-01-01'), (5, 'Staff', '2026-01-01'); INSERT INTO User (UserId, UserName, NetworkName, UserProfileId, DateModified) VALUES (7, 'ann', 'ann', 4, '2026-01-01')");
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var users = Controller<UserController>();

            var bulk = (BrareTra.RALNOTEC.Web.ViewModels.User.BulkUserUpdateViewModel)((PartialViewResult)users.BulkUserUpdate()).Model;
            // The bulk form's profile select lists the two profiles by name in alphabetical order.
            Assert.Equal(new[] { "Staff", "Students" }, bulk.SelectableUserProfiles.Select(p => p.Text));
            // The user ids go as a JSON array in one string. Security profile 1 and user profile 5
            // are the targets the selects would post.
            users.BulkUserUpdate(new BrareTra.RALNOTEC.Web.ViewModels.User.BulkUserUpdateViewModel { SerializedUsersIdList = "[7]", NewSecurityProfile = 1, NewUserProfile = 5 });
            var user = _kernel.Get<BrareTra.RALNOTEC.DataLayer.IUserService>().GetById(7, false);
            // Both profile ids are checked in one array, so a change to either field fails the
            // same assertion.
            Assert.Equal(new[] { 1, 5 }, new[] { user.SecurityProfileId, user.UserProfileId });
        }

        [Fact]
        public void BulkDeleteRemovesTheUsersOfItsList()
        {
            _database.Execute("INSERT INTO User (UserId, UserName, NetworkName, DateModified) VALUES (7, 'ann', 'ann', '2026-01-01')");
            // DeleteAllUsers is set, and the ids come as a JSON array string. The result's model
            // reports how many users were deleted, here one.
            var done = (BrareTra.RALNOTEC.Web.ViewModels.User.BulkUserDeleteViewModel)((PartialViewResult)Controller<UserController>().BulkUserDelete(new BrareTra.RALNOTEC.Web.ViewModels.User.BulkUserDeleteViewModel { SerializedUsersIdList = "[7]", DeleteAllUsers = true })).Model;
            Assert.Equal(1, done.DeletedUsers);
            // GetById answers null for a deleted user rather than throwing.
            Assert.Null(_kernel.Get<BrareTra.RALNOTEC.DataLayer.IUserService>().GetById(7, false));
            // a post without the form's token is refused
            Assert.ThrowsAny<HttpException>(() => PostWithoutToken<UserController>("BulkUserDelete"));
        }

        [Fact]
        public void CompaniesAreFoundByPartOfTheirName()
        {
            _database.Execute("INSERT INTO Company (Name) VALUES ('Northwind')");
            // The search text has leading and trailing spaces and upper case, yet must find the
            // company. The action therefore trims the text and matches part of the name whatever
            // the case.
            var found = (IEnumerable<object>)Controller<CompanyController>().TypeAheadSearch(" WIND ").Data;

            // Each result is an anonymous object, so its lower-case name property is read by
            // reflection.
            Assert.Equal(new[] { "Northwind" }, found.Select(c => (string)c.GetType().GetProperty("name").GetValue(c)));
        }

        [Fact]
        public void ApplicationIsCreatedListedEditedAndDeleted()
        {
            var applications = Controller<ApplicationController>();
            // The application is created as ignored. Create answers its new id in the Id property
            // of the JSON result.
            int id = (int)Field(applications.Create(new BrareTra.RALNOTEC.Web.ViewModels.Application.EditViewModel { ProcessName = "winword.exe", TrackOption = PATrackOption.Ignore }), "Id");
            // A second application with the same process name is refused with Success false.
            // Unlike the user screen, it does not re-show the form.
            Assert.False((bool)Field(applications.Create(new BrareTra.RALNOTEC.Web.ViewModels.Application.EditViewModel { ProcessName = "winword.exe" }), "Success"));

            // Only Description changes inline. The process name and track option set at creation
            // must survive, as the edit form's check below confirms.
            Assert.True((bool)Field(applications.UpdateInline(id, "Description", "Word"), "Success"));
            // the site's settings cache, which the save refreshes
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            // Turning off the track-only-listed setting goes through the settings cache that was
            // just set up.
            Assert.True((bool)Field(applications.UpdateTrackOnlyListed(false), "Success"));
            // A new controller's Index must read the setting back as false, so the change was
            // stored and not just held by the first controller.
            Assert.False(((BrareTra.RALNOTEC.Web.ViewModels.Application.IndexViewModel)((ViewResult)Controller<ApplicationController>().Index()).Model).TrackOnlyListed);
            var edit = (BrareTra.RALNOTEC.Web.ViewModels.Application.EditViewModel)((ViewResult)applications.Edit(id)).Model;
            // Process name, description and track option are compared together, in that order.
            Assert.Equal(new object[] { "winword.exe", "Word", PATrackOption.Ignore }, new object[] { edit.ProcessName, edit.Description, edit.TrackOption });

            Assert.True((bool)Field(applications.Delete(id), "Success"));
            // After the delete, the application list's model is an empty list.
            Assert.Empty((List<BrareTra.RALNOTEC.Web.ViewModels.Application.ListItemViewModel>)((PartialViewResult)applications.ApplicationList(new PagingInfo())).Model);
        }

        [Fact]
        public void UserGetsAGeneratedPINAndAPINPassword()
        {
            var users = Controller<UserController>();
            // A user with only a network name is enough to receive a PIN.
            int id = (int)Field(users.Create(new CreateViewModel { NetworkName = "mdoe" }), "UserId");

            // The generated PIN's length follows the requested PINLength, here 6.
            string pin = (string)Field(users.GeneratePin(new GeneratePINViewModel { UserId = id, PINLength = 6 }), "PIN");
            Assert.Equal(6, pin.Length);
            Assert.True((bool)Field(users.SetPINPassword(new PINPasswordViewModel { UserId = id, PINPassword = "s3cret" }), "Success"));

            // The user must be found by the generated PIN together with the PIN password that was
            // just set.
            Assert.Equal(id, _kernel.Get<IUserService>().GetByPINOrCardAndPassword(pin, "s3cret", false).UserId);
        }

        [Fact]
        public void UserProfileIsCreatedOnceAndListed()
        {
            var profiles = Controller<UserProfileController>();

            // The profile screen's JSON uses a lower-case "success" property, so Field must be
            // asked for that spelling.
            Assert.True((bool)Field(profiles.Create(new Profiles.UserProfileViewModel { Name = "Staff", BWOverdraft = 5 }), "success"));
            // A name differing only in case is refused, so profile names are unique whatever the
            // case.
            Assert.False((bool)Field(profiles.Create(new Profiles.UserProfileViewModel { Name = "STAFF" }), "success"));

            var list = (Profiles.UserProfileListViewModel)((PartialViewResult)profiles.UserProfileList(new PagingInfo())).Model;
            // The view model's BWOverdraft of 5 reads back in the list as the decimal BWOverDraft
            // property.
            Assert.Equal(5m, list.UserProfileList.Single(p => p.Name == "Staff").BWOverDraft);
        }

        [Fact]
        public void UserProfileAllowancesAreEdited()
        {
            var profiles = Controller<UserProfileController>();
            profiles.Create(new Profiles.UserProfileViewModel { Name = "Staff" });
            // Single requires the new profile to be the only one in the fresh database, so the
            // shipped schema must hold no user profiles.
            int id = _kernel.Get<IUserProfileService>().GetAll().Single().UserProfileId;

            // EditAllowances with only an id returns the filled form. The same model is then
            // changed and posted back, as the form's Save does.
            var form = (Profiles.UserProfileViewModel)((PartialViewResult)profiles.EditAllowances(id)).Model;
            form.Name = "Staff floor 2";
            form.ColorOverdraft = 7;
            form.AutoAllowance = true;
            form.AllowanceMono = 50;
            // Name, colour overdraft, automatic allowance and black-and-white allowance are saved
            // in one post.
            Assert.True((bool)Field(profiles.EditAllowances(id, form), "success"));

            var stored = _kernel.Get<IUserProfileService>().GetById(id);
            Assert.Equal("Staff floor 2", stored.Name);
            Assert.Equal(7m, stored.ColorOverDraft);
            // With AutoAllowance on, AllowanceMono is stored as the profile's default
            // black-and-white allowance.
            Assert.Equal(50m, stored.BWAllowanceDefault);

            // with the automatic allowance off, saving the form resets it
            form.AutoAllowance = false;
            profiles.EditAllowances(id, form);
            // The same form, now posted with AutoAllowance off, still carries an AllowanceMono of
            // 50, yet the stored default becomes 0.
            Assert.Equal(0m, _kernel.Get<IUserProfileService>().GetById(id).BWAllowanceDefault);
        }

        [Fact]
        public void UserProfileFieldsAreEditedInline()
        {
            var profiles = Controller<UserProfileController>();
            // The profile is made with a colour overdraft of 3, which must survive the inline
            // edits below.
            profiles.Create(new Profiles.UserProfileViewModel { Name = "Staff", ColorOverdraft = 3 });
            var profile = _kernel.Get<IUserProfileService>().GetAll().Single();

            // The field name is given in lower case and is still accepted, so the inline edit
            // matches property names whatever the case.
            Assert.True((bool)Field(profiles.UpdateInline(profile.UserProfileId, "sessionlimit", "30"), "success"));
            Assert.True((bool)Field(profiles.UpdateInline(profile.UserProfileId, "RolloverUnused", "true"), "success"));
            // "3" is the inline editor's posted value for the reset option, and the stored value
            // is checked below as ZeroAndNegative.
            Assert.True((bool)Field(profiles.UpdateInline(profile.UserProfileId, "AllowanceResetOption", "3"), "success"));
            // Renaming is not one of the fields the inline edit accepts; it is refused and the
            // name stays "Staff".
            Assert.False((bool)Field(profiles.UpdateInline(profile.UserProfileId, "Name", "Visitors"), "success"));

            var stored = _kernel.Get<IUserProfileService>().GetById(profile.UserProfileId);
            // Session limit, rollover, reset option, name and colour overdraft are compared
            // together. The last two show that the refused edit and the accepted ones left the
            // other fields alone.
            Assert.Equal(new object[] { 30, true, PABalanceResetOption.ZeroAndNegative, "Staff", 3m }, new object[] { stored.SessionLimit, stored.RolloverUnused, stored.AllowanceResetOption, stored.Name, stored.ColorOverDraft });
        }

        [Fact]
        public void UserProfileIsDeleted()
        {
            var profiles = Controller<UserProfileController>();
            profiles.Create(new Profiles.UserProfileViewModel { Name = "Visitors" });
            int id = _kernel.Get<IUserProfileService>().GetAll().Single().UserProfileId;

            // After the delete, GetAll must be empty, since this was the only profile.
            Assert.True((bool)Field(profiles.Delete(id), "success"));
            Assert.Empty(_kernel.Get<IUserProfileService>().GetAll());
        }

        [Fact]
        public void UserProfileMembersAreMovedListedAndTheDefaultSet()
        {
            var profiles = Controller<UserProfileController>();
            profiles.Create(new Profiles.UserProfileViewModel { Name = "Staff" });
            profiles.Create(new Profiles.UserProfileViewModel { Name = "Visitors" });
            // Maps each profile's name to its id, so the test does not depend on the ids the
            // database assigns.
            var ids = _kernel.Get<IUserProfileService>().GetAll().ToDictionary(p => p.Name, p => p.UserProfileId);
            // A settings row with no default profile, and two users in Visitors, gives the delete
            // something to move.
            _database.Execute("INSERT INTO SystemSettings (DefaultUserProfileId) VALUES (0); INSERT INTO User (UserName, DateModified, UserProfileId) VALUES ('ann', '2026-01-01', " + ids["Visitors"] + "), ('bob', '2026-01-01', " + ids["Visitors"] + ");");

            // Asking to move the users into the profile being deleted is refused.
            Assert.False((bool)Field(profiles.UpdateAndDelete(new DeleteViewModel { ProfileToDelete = ids["Visitors"], AssignUsersToProfile = ids["Visitors"] }), "success"));
            // Moving them to Staff succeeds. The Visitors profile is then deleted, as the null
            // lookup after it shows.
            Assert.True((bool)Field(profiles.UpdateAndDelete(new DeleteViewModel { ProfileToDelete = ids["Visitors"], AssignUsersToProfile = ids["Staff"] }), "success"));
            Assert.Null(_kernel.Get<IUserProfileService>().GetById(ids["Visitors"]));
            // ProfileMembers' model is the list of member user names, here both moved users in
            // name order.
            Assert.Equal(new[] { "ann", "bob" }, (List<string>)((ViewResult)profiles.ProfileMembers(ids["Staff"])).Model);

            // Setting the default profile redirects back to the page rather than answering JSON.
            Assert.IsType<RedirectToRouteResult>(profiles.UpdateDefaultProfile(ids["Staff"]));
            // Query returns the scalar as invariant text, so the id is compared as a string.
            Assert.Equal(ids["Staff"].ToString(), _database.Query("SELECT DefaultUserProfileId FROM SystemSettings"));
            // the page's picker shows it
            Assert.Equal(ids["Staff"], ((Profiles.IndexViewModel)((ViewResult)profiles.Index()).Model).SelectedDefaultProfile);
        }

        [Fact]
        public void PrinterProfileIsCreatedOnceAndListed()
        {
            var profiles = Controller<PrinterProfileController>();

            // A profile created as TrackOnly, checked in the list below.
            Assert.True((bool)Field(profiles.Create(new PrintProfiles.CreateViewModel { Name = "Colour", TrackOption = PATrackOption.TrackOnly }), "success"));
            // A name differing only in letter case is refused, as on the user profile screen.
            Assert.False((bool)Field(profiles.Create(new PrintProfiles.CreateViewModel { Name = "COLOUR" }), "success"));

            var list = (List<PrintProfiles.ProfileListItemViewModel>)((PartialViewResult)profiles.PrinterProfileList(new PagingInfo())).Model;
            // The list item carries the profile's track option under the name ProfileName.
            Assert.Equal(PATrackOption.TrackOnly, list.Single(p => p.ProfileName == "Colour").TrackOption);
        }

        [Fact]
        public void PrinterProfileIsEditedAndDeleted()
        {
            var profiles = Controller<PrinterProfileController>();
            profiles.Create(new PrintProfiles.CreateViewModel { Name = "Mono" });
            // Picks the profile by name because the database also holds the built-in Default
            // profile.
            int id = _kernel.Get<IPrintProfileService>().GetAll().Single(p => p.Name == "Mono").PrintProfileId;

            // the edit page's fields as its Save button posts them
            var form = (PrintProfiles.EditViewModel)((ViewResult)profiles.Edit(id)).Model;
            // The edit page's model starts from the stored name.
            Assert.Equal("Mono", form.Name);
            form.Name = "Mono floor 2";
            form.CountAsPhysical = true;
            // The changed form is posted to a new controller, a request of its own, as the page's
            // Save button would be.
            Assert.True((bool)Field(Controller<PrinterProfileController>().Edit(form), "success"));
            var stored = _kernel.Get<IPrintProfileService>().Get(id);
            Assert.Equal("Mono floor 2", stored.Name);
            // CountAsPhysical, set only on the posted form, must be stored.
            Assert.True(stored.CountAsPhysical);

            Assert.True((bool)Field(profiles.Delete(id), "success"));
            // After the delete, only the profile the schema ships with, Default, is left.
            Assert.Equal(new[] { "Default" }, _kernel.Get<IPrintProfileService>().GetAll().Select(p => p.Name));
        }

        [Fact]
        public void PrinterProfileIsMadeTheDefaultCostedAndListsItsPrinters()
        {
            Controller<PrinterProfileController>().Create(new PrintProfiles.CreateViewModel { Name = "Colour" });
            int id = _kernel.Get<IPrintProfileService>().GetAll().Single(p => p.Name == "Colour").PrintProfileId;
            // A printer assigned to the new profile, so ProfileMembers has something to list.
            var printer = new Printer { Name = "Floor2", Host = "ps1", PrintProfileId = id };
            _kernel.Get<IPrinterService>().Create(printer);

            // Making the new profile the default succeeds.
            Assert.True((bool)Field(Controller<PrinterProfileController>().UpdateDefaultProfile(id), "success"));
            // The id after the new one belongs to no profile in this database, so making it the
            // default is refused. The stored default stays the new profile.
            Assert.False((bool)Field(Controller<PrinterProfileController>().UpdateDefaultProfile(id + 1), "success"));
            Assert.Equal(id, _kernel.Get<IPrintProfileService>().GetDefault().PrintProfileId);

            // Costs are posted as a list of list rows, one per profile, as the cost grid submits
            // them.
            Controller<PrinterProfileController>().UpdateProfileCosts(new List<PrintProfiles.ProfileListItemViewModel> { new PrintProfiles.ProfileListItemViewModel { PrintProfileId = id, BWCost = 0.05m, ColorCost = 0.2m } });
            // The colour cost lands in the profile's price rules as its colour unit cost.
            Assert.Equal(0.2m, _kernel.Get<IPrintProfileService>().Get(id).BasicRules.PriceProfile.ColorUnitCost);
            // ProfileMembers lists the printers that use the profile, here the one just made.
            Assert.Equal("Floor2", ((List<PrinterListItem>)((PartialViewResult)Controller<PrinterProfileController>().ProfileMembers(id)).Model).Single().Name);
        }

        [Fact]
        public void PrinterProfilesAreListedSortedByNameOrCostAndPaged()
        {
            foreach (var name in new[] { "Beta", "Alpha", "Gamma" })
                Controller<PrinterProfileController>().Create(new PrintProfiles.CreateViewModel { Name = name });
            var ids = _kernel.Get<IPrintProfileService>().GetAll().ToDictionary(p => p.Name, p => p.PrintProfileId);
            // Gives the three new profiles black-and-white costs of 0.5, 2 and 10. Default is
            // given none.
            Controller<PrinterProfileController>().UpdateProfileCosts(new[] { ("Gamma", 0.5m), ("Beta", 2m), ("Alpha", 10m) }
                .Select(c => new PrintProfiles.ProfileListItemViewModel { PrintProfileId = ids[c.Item1], BWCost = c.Item2 }).ToList());
            Func<PagingInfo, IEnumerable<string>> list = paging => ((List<PrintProfiles.ProfileListItemViewModel>)((PartialViewResult)Controller<PrinterProfileController>().PrinterProfileList(paging)).Model).Select(p => p.ProfileName);

            // With a default PagingInfo, the list is in ascending name order, Default among the
            // new ones.
            Assert.Equal(new[] { "Alpha", "Beta", "Default", "Gamma" }, list(new PagingInfo()));
            // Sorting "3" gives the order of ascending cost: Default with no cost, then 0.5, 2 and
            // 10.
            Assert.Equal(new[] { "Default", "Gamma", "Beta", "Alpha" }, list(new PagingInfo { SortedBy = "3" }));
            // Sorting "2" with two rows a page: the four names in descending order are Gamma,
            // Default, Beta, Alpha, so page 2 holds Beta then Alpha.
            Assert.Equal(new[] { "Beta", "Alpha" }, list(new PagingInfo { SortedBy = "2", ItemsPerPage = 2, CurrentPage = 2 }));
        }

        [Fact]
        public void SecurityProfilesAreListedFromTheFirstPage()
        {
            // Index shows the first page of security profiles straight away, without a separate
            // list request.
            var list = (SecurityProfileViewModel)((ViewResult)Controller<SecurityProfileController>().Index()).Model;

            // The shipped schema holds exactly these two security profiles.
            Assert.Equal(new[] { "Administrators", "Users" }, list.SecurityProfiles.Select(p => p.ProfileName));
            Assert.Equal(2, list.PagingInfo.TotalItems);
        }

        [Fact]
        public void CustomFieldIsDefinedWithValuesAndDeleted()
        {
            // Each call is a request of its own, with a controller of its own.
            int fieldId = (int)Field(Controller<CustomFieldController>().CreateField(new CreateFieldViewModel { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown }), "FieldId");
            // A second field with the same caption is refused, and the create form's partial comes
            // back instead of JSON.
            Assert.IsType<PartialViewResult>(Controller<CustomFieldController>().CreateField(new CreateFieldViewModel { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown }));
            // A value is added to the new field by its id; IsActive makes it selectable.
            Assert.True((bool)Field(Controller<CustomFieldController>().CreateValue(new CreateValueViewModel { FieldId = fieldId, Code = "P100", Description = "Roof repair", IsActive = true }), "Success"));

            // One controller is kept from here on, so the later search, manage page, render and
            // delete share one request.
            var fields = Controller<CustomFieldController>();

            // "roof" matches the value's description "Roof repair", so the value search ignores
            // case and looks at descriptions as well as codes.
            var values = (CustomFieldWebGridPage)((PartialViewResult)fields.GetValuesForSearch(new PagingInfo(), new SearchViewModel { FieldId = fieldId, SearchFor = "roof" })).Model;
            Assert.Equal("P100", values.CustomFieldValueListItems.Single().Value);
            // a value's second-level list is titled with the value's code and description
            Assert.Equal("Project / P100: Roof repair", ((ManageValuesViewModel)((ViewResult)fields.ManageValues(fieldId, values.CustomFieldValueListItems.Single().CustomFieldListItemId)).Model).CustomFieldTitle);
            // 31 values: the grid (ASP ValuesList) shows 25 a page, its pager 2 pages
            _database.Execute("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 30) INSERT INTO CustomFieldValue (FieldId, Code, Description, DateModified) SELECT " + fieldId + ", 'R' || i, 'Roof ' || i, CURRENT_TIMESTAMP FROM n");
            // Searches again after the bulk insert, so the page holds 31 matches: the 30 inserted
            // plus "Roof repair".
            var page = ((PartialViewResult)fields.GetValuesForSearch(new PagingInfo(), new SearchViewModel { FieldId = fieldId, SearchFor = "roof" })).Model;
            // Builds the values grid view straight from the site's precompiled views assembly,
            // without a view lookup.
            var grid = (WebViewPage)new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(CustomFieldController).Assembly).CreateInstance("~/Views/CustomField/ValuesList.cshtml");
            grid.VirtualPathFactory = new PlainPages(); // its layout, _LayoutInner, is a plain view
            // Declared here so it can be assigned inside the try and used after the finally.
            string html;
            // WebGrid reads the request of System.Web's own context
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            // The try makes sure the real context is cleared and the test configuration restored
            // even when rendering throws.
            try
            {
                // With only the named-partial engine, any partial the grid calls writes just its
                // name. The assertions therefore see the grid's own markup.
                html = WithViewEngine(new NamedPartialEngine(), () => RenderPage(fields, "~/Views/CustomField/ValuesList.cshtml", grid, page));
            }
            finally
            {
                // Clears the real context, then restores the test configuration that creating a
                // System.Web request switches under Mono.
                HttpContext.Current = null;
                SchemaDatabase.UseTestConfig();
            }
            // Splitting on the row prefix gives one more piece than there are matches. 26 pieces
            // means 25 rows whose cell starts "Roof ", one full page.
            Assert.Equal(25, html.Split(new[] { "<td>Roof " }, StringSplitOptions.None).Length - 1);
            Assert.Matches("<td>R[0-9]+</td>", html); // the Value column: each value's code
            // The pager shows page 1 as plain text, then a link to page 2 and a next link to the
            // same page. So there are two pages: 31 values at 25 a page.
            Assert.Contains("1 <a href=\"/?page=2\">2</a> <a href=\"/?page=2\">&gt;</a>", html);

            // Deleting the field must leave the manage page with no fields.
            Assert.True((bool)Field(fields.DeleteField(fieldId), "Success"));
            Assert.Empty(((ManageViewModel)((ViewResult)fields.Manage()).Model).Fields);
        }

        [Fact]
        public void LinkedCustomFieldIsCreatedWithItsSecondField()
        {
            // A linked field is given a second caption, ChildCaption, for its child field.
            int fieldId = (int)Field(Controller<CustomFieldController>().CreateField(new CreateFieldViewModel { Caption = "Client", ChildCaption = "Matter", FieldType = PACustomFieldType.Linked }), "FieldId");
            var fields = _kernel.Get<ICustomFieldService>();
            // The stored field's LinkChildId points at a second field whose caption is the child
            // caption.
            Assert.Equal("Matter", fields.GetField(fields.GetField(fieldId).LinkChildId).Caption);
        }

        [Fact]
        public void CustomFieldsManagePageListsTheFieldsAndDeletesTheChosenOnes()
        {
            int fieldId = (int)Field(Controller<CustomFieldController>().CreateField(new CreateFieldViewModel { Caption = "Cost centre", FieldType = PACustomFieldType.SimpleDropdown }), "FieldId");
            // CustomList answers its rows under a lower-case "data" property of the JSON result.
            var rows = (System.Collections.IEnumerable)Field(Controller<CustomFieldController>().CustomList(), "data");
            // The row is wrapped in a JsonResult only so Field can read its CustomField1 property
            // by reflection.
            Assert.Equal("Cost centre", Field(new JsonResult { Data = rows.Cast<object>().Single() }, "CustomField1"));

            // IdsProcess applies the named action, here "Delete", to every id given.
            Assert.True((bool)Field(Controller<CustomFieldController>().IdsProcess("Delete", new[] { fieldId }), "Success"));
            // GetField answers null once the field is deleted.
            Assert.Null(_kernel.Get<ICustomFieldService>().GetField(fieldId));
        }

        [Fact]
        public void CustomFieldValuesPageListsSavesTypedCodesAndDeletesTheChosenValues()
        {
            int fieldId = (int)Field(Controller<CustomFieldController>().CreateField(new CreateFieldViewModel { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown }), "FieldId");
            // value ids run on past 999
            _database.Execute("INSERT INTO sqlite_sequence (name, seq) VALUES ('CustomFieldValue', 999)");
            // NewValue's model is the create form filled for this field, which the test completes
            // and posts.
            var added = (CreateValueViewModel)((ViewResult)Controller<CustomFieldController>().NewValue(fieldId)).Model;
            added.Code = "P100";
            Controller<CustomFieldController>().CreateValue(added);
            // The value is found through the service, since CreateValue's result is not read here.
            int valueId = _kernel.Get<ICustomFieldService>().GetFieldValues(fieldId, 0).Single().ValueId;

            // CustomKeySave takes ids and new codes as two arrays that pair up by position.
            Assert.True((bool)Field(Controller<CustomFieldController>().CustomKeySave(new[] { valueId }, new[] { "P200" }), "Success"));
            var rows = (System.Collections.IEnumerable)Field(Controller<CustomFieldController>().CustomKeyFetch(fieldId), "data");
            // CustomKeyFetch's rows carry the code under the property name "ID".
            Assert.Equal("P200", Field(new JsonResult { Data = rows.Cast<object>().Single() }, "ID"));
            // the edit form (EditValuePage) posts no cost modifier: the value's stored one stays
            var value = _kernel.Get<ICustomFieldService>().GetFieldValue(valueId);
            // Stores a cost modifier straight through the service, since the edit form cannot post
            // one.
            value.Modifier = new CostModifier { ModifierType = PAModifierOption.AddedCost, BWModifier = 2m };
            _kernel.Get<ICustomFieldService>().UpdateFieldValue(value);
            // The edit posts code and active flag only, with no Modifier.
            Assert.True((bool)Field(Controller<CustomFieldController>().EditValue(new EditValueViewModel { ValueId = valueId, FieldId = fieldId, Code = "P300", IsActive = true }), "Success"));
            value = _kernel.Get<ICustomFieldService>().GetFieldValue(valueId);
            // The code changes to P300 while the black-and-white modifier of 2 stays, so a post
            // without a modifier keeps the stored one.
            Assert.Equal(new object[] { "P300", 2m }, new object[] { value.Code, value.Modifier.BWModifier });

            // "DeleteValue" is the IdsProcess action for values, as "Delete" is for fields.
            Assert.True((bool)Field(Controller<CustomFieldController>().IdsProcess("DeleteValue", new[] { valueId }), "Success"));
            Assert.Empty(_kernel.Get<ICustomFieldService>().GetFieldValues(fieldId, 0));
        }

        [Fact]
        public void JobAccountingCodeIsStoredForItsJobType()
        {
            // Taken from the kernel with no ControllerContext attached, so these actions run
            // without the request objects.
            var controller = _kernel.Get<JobAccountingCodesController>();

            // The job type goes as its integer value. The answer's data is a ValidateResult rather
            // than an anonymous object, so it is cast instead of read by reflection.
            var result = (JsonResult)controller.UpdateAccountingCode((int)PAJobType.Copy, "AccountingCode", "CP-200");
            Assert.True(((ValidateResult)result.Data).Success);

            var codes = ((IndexViewModel)((ViewResult)controller.Index()).Model).AccountingCodeList;
            Assert.Equal("CP-200", codes.Single(c => c.JobType == PAJobType.Copy).AccountingCode);
            // Job types with no stored code are still listed, with a null code.
            Assert.Null(codes.Single(c => c.JobType == PAJobType.Print).AccountingCode);
        }

        [Fact]
        public void SystemSettingsAreSavedAndATestMailGoesToTheServerSet()
        {
            // Port 0 lets the operating system choose a free port on the loopback address, so runs
            // never collide on a fixed port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The receiver is started before any mail is sent, so it is waiting when the test mail
            // connects.
            var receiving = NotificationTests.ReceiveOneMail(listener);
            // the site's settings cache on the stored settings, as Global.asax sets it up
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, _kernel.Get<BrareTra.RALNOTEC.Licensing.ILicenseService>(), new WebCachedSettingsStore(), new WebCachedLicenseStore());

            // The chosen port is only known once Start has bound the listener.
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInlineEmail(1, "EmailServer", "127.0.0.1"), "Success"));
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInlineEmail(1, "EmailServerPort", port), "Success"));
            // Two notification addresses in one field, separated by ';'.
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInlineEmail(1, "EmailAddressNotifications", "admin@localhost;ops@localhost"), "Success"));
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInlineEmail(1, "EmailAddressSystem", "braretra@localhost"), "Success"));
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInlineTaskSettings("AutoCleanupTaskHistoryDays", "30"), "Success"));
            // 400 days of server log cleanup is refused; the setting's read-back further down is
            // still 0.
            Assert.False((bool)Field(Controller<SystemSettingsController>().UpdateInlineTaskSettings("AutoCleanupServerLogsDays", "400"), "Success"));
            // the general group saves on a new database: its date and time defaults are stored with it
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateInline(1, "NumberDecimalPlaces", "3"), "Success"));
            // The date format goes through its own inline action, separate from the general
            // settings one.
            Assert.True((bool)Field(Controller<SystemSettingsController>().UpdateDateTimeInline(1, "DefaultDateFormat", "d/M/yyyy"), "Success"));

            // A new controller's Edit model reads everything back from storage.
            var model = (SystemSettingsViewModel)((ViewResult)Controller<SystemSettingsController>().Edit()).Model;
            Assert.Equal("127.0.0.1", model.EmailServer);
            // Decimal places and date format are compared as one tuple.
            Assert.Equal((3, "d/M/yyyy"), (model.NumberDecimalPlaces, model.DefaultDateFormat));
            // The task history days are read from the settings service, so the value was stored
            // and is not just in the page model.
            Assert.Equal(30, _kernel.Get<ISettingsService>().GetTaskSettings().AutoCleanupTaskHistoryDays);
            Assert.Equal(0, model.AutoCleanupServerLogsDays);

            // SendTestEmail sends to the server, port and addresses saved above.
            Assert.True((bool)Field(Controller<SystemSettingsController>().SendTestEmail(), "Success"));
            // to each of the notification addresses, which the form takes separated by ';'
            Assert.Contains("RCPT TO:<admin@localhost>", receiving.Result);
            Assert.Contains("RCPT TO:<ops@localhost>", receiving.Result);
            // Stops the listener after the mail has been received.
            listener.Stop();
        }

        [Fact]
        public void EmbeddedPackagesAreUploadedWithTheirVersion()
        {
            // The version is taken from the uploaded file's name, "2.1.0". With no installed
            // version yet, a rebuild is needed.
            var uploaded = Controller<SystemSettingsController>().UpdateLexmarkPackage(new UploadedFile("BrareTraLexmark-2.1.0.zip", new byte[] { 80, 75 }));
            Assert.Equal("2.1.0", Field(uploaded, "latestVersion"));
            Assert.True((bool)Field(uploaded, "rebuildNeeded"));
            // a later version with a part of more digits is the latest: 2.10.0 after 2.9.0
            var settings = Controller<SystemSettingsController>();
            // Makes the folder that records the installed package version under the site folder.
            System.IO.Directory.CreateDirectory(settings.Server.MapPath("~/Controllers/Lexmark/ServerStatus"));
            // Writing a file named for version 2.9.0 there marks 2.9.0 as installed.
            System.IO.File.WriteAllBytes(settings.Server.MapPath("~/Controllers/Lexmark/ServerStatus/2.9.0.zip"), new byte[] { 80, 75 });
            // Uploads 2.9.0 first, so the next upload is compared with a stored 2.9.0.
            settings.UpdateLexmarkPackage(new UploadedFile("BrareTraLexmark-2.9.0.zip", new byte[] { 80, 75 }));
            var newer = settings.UpdateLexmarkPackage(new UploadedFile("BrareTraLexmark-2.10.0.zip", new byte[] { 80, 75 }));
            // Comparing part by part as numbers, 10 beats 9, so 2.10.0 is latest. Comparing the
            // strings would put "2.9.0" after "2.10.0".
            Assert.Equal("2.10.0", Field(newer, "latestVersion"));
            // and newer than the 2.9.0 installed
            Assert.True((bool)Field(newer, "rebuildNeeded"));
            // A zero-length upload gives ContentLength 0, and the answer is the message "No file
            // uploaded" rather than a version.
            Assert.Equal("No file uploaded", Field(Controller<SystemSettingsController>().UpdateRicohPackage(new UploadedFile("BrareTraRicoh-1.0.zip", new byte[0])), "message"));
        }

        [Fact]
        public void SystemSettingsPageIsItsPrecompiledFormWithTheSystemsDatabase()
        {
            var controller = Controller<SystemSettingsController>();
            // The page's view is present in the precompiled views assembly.
            Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(SystemSettingsController).Assembly).Exists("~/Views/SystemSettings/Edit.cshtml"));

            var model = (SystemSettingsViewModel)((ViewResult)controller.Edit()).Model;
            // On this site the database is an SQLite file, so its name ends in ".db".
            Assert.EndsWith(".db", model.DatabaseName);
            // The database server shown is this machine's name.
            Assert.Equal(Environment.MachineName, model.DatabaseServer);

            // the site layout shows the settings under the form, each saved on change
            var form = (WebViewPage)new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(SystemSettingsController).Assembly).CreateInstance("~/Views/SystemSettings/Edit.cshtml");
            // Layouts resolve as plain views, so the page renders without the full site layout.
            form.VirtualPathFactory = new PlainPages();
            // With the named-partial engine, the rendered page shows where the _Settings partial
            // is included.
            Assert.Contains("[partial ~/Views/SystemSettings/_Settings.cshtml]", WithViewEngine(new NamedPartialEngine(), () => RenderPage(controller, "~/Views/SystemSettings/Edit.cshtml", form, model)));
            Assert.NotNull(PlainPage("~/Views/SystemSettings/_Settings.cshtml")); // compiles against the model (its token needs a hosted site)
        }

        [Fact]
        public void NetworkSettingsAreSavedInlineAndTheNetworkTypeChanged()
        {
            // The settings cache is set up with the license service as well as the stored
            // settings.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, _kernel.Get<BrareTra.RALNOTEC.Licensing.ILicenseService>(), new WebCachedSettingsStore(), new WebCachedLicenseStore());

            // The PIN label is saved inline.
            Assert.True((bool)Field(Controller<NetworkSettingsController>().UpdateInline(1, "PINLabel", "Staff no."), "Success"));
            // A token expiry of 48 is refused.
            Assert.False((bool)Field(Controller<NetworkSettingsController>().UpdateInline(1, "TokenExpiry", "48"), "Success"));
            // Changing the network type takes a name and password, and the action redirects on
            // success.
            Assert.IsType<RedirectToRouteResult>(Controller<NetworkSettingsController>().ChangeNetworkType(new BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.ChangeNetworkTypeViewModel { NetworkType = PANetworkType.PADatabase, Name = "admin", Password = "x" }));

            var stored = _kernel.Get<ISettingsService>().GetNetworkSettings();
            Assert.Equal("Staff no.", stored.PINLabel);
            // The type change is stored, as read straight from the settings service.
            Assert.Equal(PANetworkType.PADatabase, stored.NetworkType);
            // The form's "Username" field is stored as the settings' ServiceUsername, as read back
            // below.
            Assert.IsType<RedirectToRouteResult>(Controller<NetworkSettingsController>().Edit(new FormCollection { { "ServerName", "ldap.example" }, { "ServerPort", "389" }, { "Username", "svc" } }));
            Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(NetworkSettingsController).Assembly).Exists("~/Views/NetworkSettings/Edit.cshtml"));
            // A new controller's Edit model reads the label and server name back from storage.
            var page = (BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.NetworkSettingsViewModel)((ViewResult)Controller<NetworkSettingsController>().Edit()).Model;
            Assert.Equal("Staff no.", page.PINLabel);
            Assert.Equal("ldap.example", page.ServerName);
            Assert.Equal("svc", _kernel.Get<ISettingsService>().GetNetworkSettings().ServiceUsername);
        }

        [Fact]
        public void SecureSettingsAreSavedInline()
        {
            // The secure settings screen's JSON uses lower-case "success".
            Assert.True((bool)Field(Controller<SecureSettingsController>().UpdateInline(1, "ReleaseCodeLength", "6"), "success"));
            // "soon" is not a number, so the inline save is refused.
            Assert.False((bool)Field(Controller<SecureSettingsController>().UpdateInline(1, "DefaultJobsExpireInDays", "soon"), "success"));

            Assert.Equal(6, _kernel.Get<ISettingsService>().GetSecureSettings().ReleaseCodeLength);
            // A posted form with one field is enough for Edit to save and redirect.
            Assert.IsType<RedirectToRouteResult>(Controller<SecureSettingsController>().Edit(new FormCollection { { "AutoCleanupDays", "9" } }));
            Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(SecureSettingsController).Assembly).Exists("~/Views/SecureSettings/Edit.cshtml"));
            var model = (BrareTra.RALNOTEC.Web.ViewModels.SecureSettings.SecureSettingsViewModel)((ViewResult)Controller<SecureSettingsController>().Edit()).Model;
            Assert.Equal(6, model.ReleaseCodeLength);
            // The model shows both the inline value and the form value.
            Assert.Equal(9, model.AutoCleanupDays);
        }

        [Fact]
        public void QueueGroupsKeepQueuesThatHaveUsers()
        {
            // Queue group Create answers the new group's id in Id.
            int staff = (int)Field(Controller<QueueGroupController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.QueueGroup.CreateViewModel { Name = "Staff" }), "Id");
            int visitors = (int)Field(Controller<QueueGroupController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.QueueGroup.CreateViewModel { Name = "Visitors" }), "Id");
            var queues = _kernel.Get<IQueueService>();
            // A queue with one user attached. Users are added to the queue object before it is
            // created.
            var withUsers = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", QueueGroupId = staff, PcLogin = "floor2" };
            withUsers.Users.Add(new QueueUser { QmId = 5 });
            queues.CreateQueue(withUsers);
            // A community hub queue with no users, in the same group.
            var hub = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Lobby", QueueGroupId = staff, PcLogin = "lobby", IsCommunityHub = true };
            queues.CreateQueue(hub);

            // Moving the queue that has a user to another compatibility group is refused.
            Assert.False((bool)Field(Controller<QueueGroupController>().ChangeMembership(withUsers.QueueId, PAQueueGroupType.Compatibility, visitors), "Success"));
            // The hub with no users can be moved.
            Assert.True((bool)Field(Controller<QueueGroupController>().ChangeMembership(hub.QueueId, PAQueueGroupType.Compatibility, visitors), "Success"));
            Assert.Equal(visitors, queues.GetQueue(hub.QueueId, false).QueueGroupId);

            // Deleting Staff is refused because it still holds the queue with a user.
            var refused = Controller<QueueGroupController>().Delete(staff);
            // Success flag and message are compared together in one object array.
            Assert.Equal(new object[] { false, "The group still holds queues." }, new[] { Field(refused, "success"), Field(refused, "message") });
            Assert.True((bool)Field(Controller<QueueGroupController>().UpdateInline(staff, "Name", "Staff floor 2"), "success"));
            var groups = (List<BrareTra.RALNOTEC.Web.ViewModels.QueueGroup.GroupListItemViewModel>)((ViewResult)Controller<QueueGroupController>().Index()).Model;
            Assert.Equal(new[] { "Staff floor 2", "Visitors" }, groups.Select(g => g.Name));
            var list = Controller<QueueGroupController>();
            // With one group a page, the first page of the rendered group list still shows the
            // renamed group first.
            Assert.Contains(">Staff floor 2</a>", RenderPlain(list, "~/Views/QueueGroup/QueueGroupList.cshtml", ((PartialViewResult)list.QueueGroupList(new PagingInfo { PageSize = 1 })).Model));
            // The member list of Staff renders the queue's spool name in a table cell.
            Assert.Contains("<td>Floor 2</td>", RenderPlain(list, "~/Views/QueueGroup/MemberList.cshtml", ((PartialViewResult)list.MemberList(staff, 0, null)).Model));
        }

        /// <summary>
        /// Makes a queue group through the service; the service fills in QueueGroupId, which is
        /// returned.
        /// </summary>
        private int QueueGroup(string name)
        {
            var group = new BrareTra.RALNOTEC.DataLayer.QueueGroup { Name = name };
            _kernel.Get<IQueueService>().CreateGroup(group);
            return group.QueueGroupId;
        }

        /// <summary>A queue server whose services are the spool server stand-in, with two printers.</summary>
        private SpoolServerStandIn.SpoolServer SpoolServer()
        {
            // The server's services URL comes from the test configuration's appSettings, so the
            // test configuration must be in effect when this runs.
            string url = System.Configuration.ConfigurationManager.AppSettings["SpoolServerUrl"];
            // Registers queue server 4 under that URL, so actions given server id 4 call it.
            _database.Execute("INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'printsrv', '" + url + "');");
            var server = new SpoolServerStandIn.SpoolServer(url);
            // Floor 3 is the only printer given a fourth argument. The shared-only search expects
            // it as the one match.
            server.AddPrinter("Floor 3", "IP_10.0.0.3", "HP M402", "Floor3");
            server.AddPrinter("Plotter", "USB001", "HP T120");
            // The caller owns the returned server and disposes it, as each test does with a using
            // block.
            return server;
        }

        [Fact]
        public void QueueScreenAddsQueuesForAPrintServersPrinters()
        {
            // The server is disposed when the block ends, after every call that needs it.
            using (SpoolServer())
            {
                int staff = QueueGroup("Staff");
                // The settings cache is set up and then refreshed from this test's database before
                // the queue actions read it.
                CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
                CachedSettings.RefreshSettings();
                var queues = Controller<QueueController>();
                // AddQueues for server 4 selects that server, which the database lists by its
                // host.
                var page = (BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkCreateViewModel)((ViewResult)queues.AddQueues(4)).Model;
                Assert.Equal(new object[] { "printsrv", 4 }, new object[] { page.ConfigureServerSelectViewModel.Servers.Single().Host, page.ConfigureServerSelectViewModel.SelectedServerId });
                // The query string flag is set on this controller's own request before BulkCreate
                // reads it.
                queues.Request.QueryString["SearchPrinterPerformed"] = "true";
                var form = (BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkCreateViewModel)((PartialViewResult)queues.BulkCreate(4)).Model;
                // The flag is removed so the later actions on this controller do not see it.
                queues.Request.QueryString.Remove("SearchPrinterPerformed");
                // The bulk form is for server 4, offers Staff as the only compatibility group, and
                // lists Floor 3 as the only available printer.
                Assert.Equal(new object[] { 4, "Staff", "Floor 3" }, new object[] { form.QueueServerId, form.CompatibilityGroupList.Single().Text, form.AvailablePrinters.Single().Name });
                // The async action's Result is read at once, blocking until it finishes.
                var shared = (BrareTra.RALNOTEC.Web.ViewModels.Queue.SpoolPrinterListViewModel)((PartialViewResult)queues.SpoolPrinterListAsync(new BrareTra.RALNOTEC.Web.ViewModels.Queue.SpoolPrinterSearchViewModel { QueueServerId = 4, SharedOnly = true }, new PagingInfo()).Result).Model;
                Assert.Equal("Floor 3", ((BrareTra.RALNOTEC.Web.ViewModels.Queue.SpoolPrinterListItemViewModel)shared.Items.Single()).LocalName);

                var settings = new BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkCreateViewModel { QueueServerId = 4, CompatibilityGroupId = staff };
                // A printer name the server does not have is refused.
                Assert.False((bool)Field(queues.BulkCreateAsync(new List<string> { "Floor 9" }, settings).Result, "success"));
                // "floor 3" in lower case is accepted. The created queue gets the server's
                // spelling "Floor 3", as checked below.
                var created = (List<int>)Field(queues.BulkCreateAsync(new List<string> { "floor 3" }, settings).Result, "data");

                var queue = _kernel.Get<IQueueService>().GetQueue(created.Single(), false);
                Assert.Equal(new object[] { "Floor 3", staff, 4 }, new object[] { queue.PrintSpoolName, queue.QueueGroupId, queue.QueueServerId });
                // ChangeSpoolPrinter's form shows the queue's current spool printer.
                Assert.Equal("Floor 3", ((BrareTra.RALNOTEC.Web.ViewModels.Queue.QueueCreateViewModel)((ViewResult)queues.ChangeSpoolPrinter(queue.QueueId)).Model).Queue.PrintSpoolName);
                // Switching the queue to the Plotter succeeds.
                Assert.True((bool)Field(queues.ChangeSpoolPrinterAsync(queue.QueueId, "Plotter").Result, "success"));
                Assert.True((bool)Field(queues.UpdateInlineAsync(queue.QueueId, "PrinterSpoolName", "Plotter").Result, "success"));
                Assert.Equal(new List<string> { "Floor 3" }, ((JsonResult)queues.RefreshPrinterSpoolListAsync(queue.QueueId).Result).Data);
                // The server reports the queue's printer as idle.
                Assert.Equal(BrareTra.RALNOTEC.ClientServices.SpoolPrinterStatus.Idle, ((JsonResult)queues.QueueStatusAsync(queue.QueueId).Result).Data);
                // A queue on server 4 whose printer the server does not list.
                var gone = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 9", QueueGroupId = staff, QueueServerId = 4, PcLogin = "floor9" };
                _kernel.Get<IQueueService>().CreateQueue(gone);
                // The status of that queue is NotAvailable rather than an error.
                Assert.Equal(BrareTra.RALNOTEC.ClientServices.SpoolPrinterStatus.NotAvailable, ((JsonResult)queues.QueueStatusAsync(gone.QueueId).Result).Data);
                // The queue's stored spool printer is now the Plotter.
                Assert.Equal("Plotter", _kernel.Get<IQueueService>().GetQueue(queue.QueueId, false).PrintSpoolName);
            }
        }

        [Fact]
        public void QueueScreenAddsAPrinterAsAliasOfOneQueue()
        {
            var queues = _kernel.Get<IQueueService>();
            // Two queues in one new group; the second reuses the first's group id.
            var lobby = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Lobby", QueueGroupId = QueueGroup("Staff"), PcLogin = "lobby" };
            var floor = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", QueueGroupId = lobby.QueueGroupId, PcLogin = "floor2" };
            queues.CreateQueue(lobby);
            queues.CreateQueue(floor);
            // A printer with no queue, made through the printer service, to be offered as an
            // alias.
            var printer = new Printer { Name = "Old lobby printer", Host = "ws12" };
            _kernel.Get<IPrinterService>().Create(printer);

            var names = Controller<QueueController>();
            // The route controller name lets the alias select view render against the Queue
            // controller.
            names.RouteData.Values["controller"] = "Queue";
            // The HTML form binds the printer's device id into the PrinterAliases binding.
            Assert.Contains("value: PrinterAliases[" + printer.DeviceId + "]", Render(names, "~/Views/Queue/AliasPrinterSelect.cshtml", ((PartialViewResult)names.AliasPrinterSelect("lobby")).Model));
            // The same action answers JSON when the request's Accept header asks for it.
            names.Request.Headers["Accept"] = "application/json";
            var named = ((IEnumerable<object>)((JsonResult)names.AliasPrinterSelect("lobby")).Data).Single();
            // The JSON names the printer as its name followed by its host in brackets.
            Assert.Equal("Old lobby printer (ws12)", named.GetType().GetProperty("Name").GetValue(named));
            var alias = new BrareTra.RALNOTEC.Web.ViewModels.Queue.AddAliasViewModel(lobby.QueueId) { PhysicalPrinterId = printer.DeviceId };
            // Aliases are added to the lobby queue by printer device id.
            Assert.True((bool)Field(Controller<QueueController>().AddAlias(alias), "success"));
            // Adding the same alias again is refused.
            Assert.False((bool)Field(Controller<QueueController>().AddAlias(alias), "success"));
            // The same printer cannot be made an alias of the second queue while it is the first
            // queue's alias.
            Assert.False((bool)Field(Controller<QueueController>().AddAlias(new BrareTra.RALNOTEC.Web.ViewModels.Queue.AddAliasViewModel(floor.QueueId) { PhysicalPrinterId = printer.DeviceId }), "success"));
            Assert.Equal(printer.DeviceId, queues.GetQueueAliases(lobby.QueueId).Single().PhysicalPrinterId);

            // Deleting takes the queue id and the printer's device id.
            Assert.True((bool)Field(Controller<QueueController>().DeleteAlias(lobby.QueueId, printer.DeviceId), "success"));
            Assert.Empty(queues.GetQueueAliases(lobby.QueueId));
        }

        [Fact]
        public void QueueScreenLetsRemotePrintServiceAccountsPrintToAQueue()
        {
            var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Lobby", QueueGroupId = QueueGroup("Staff"), PcLogin = "lobby" };
            _kernel.Get<IQueueService>().CreateQueue(queue);
            // One service type and two service users, ids 7 and 8, that the search, the group form
            // and the list refer to.
            _database.Execute("INSERT INTO RemotePrintServiceType (RemotePrintServiceTypeId, Name) VALUES (1, 'Remote print');" +
                "INSERT INTO RemotePrintServiceUser (RemotePrintServiceUserId, UserId, Name, RemotePrintServiceTypeId) VALUES (7, 1, 'jsmith@example.com', 1), (8, 2, 'ann@example.com', 1);");
            var queues = Controller<QueueController>();
            queues.RouteData.Values["controller"] = "Queue";
            // "SMITH" in upper case still finds user 7, so the search ignores case and matches
            // part of the name.
            var search = new BrareTra.RALNOTEC.Web.ViewModels.Queue.RemotePrintServiceUserSearchViewModel { QueueId = queue.QueueId, SearchText = "SMITH", UserType = PaQueueRemotePrintServiceUsersType.User };
            var found = (BrareTra.RALNOTEC.Web.ViewModels.Queue.RemotePrintServiceUserWebGridModel)((PartialViewResult)queues.SearchUser(new PagingInfo(), search)).Model;
            Assert.Equal(7, found.RemotePrintServiceUsers.Single().RemotePrintServiceUserID);
            var form = ((PartialViewResult)queues.AddRemotePrintServiceUser(queue.QueueId)).Model;
            // The add form lists the service type by its id and name.
            Assert.Contains("<option value=\"1\">Remote print</option>", Render(queues, "~/Views/Queue/AddRemotePrintServiceUser.cshtml", form));

            // a user by name on the user form, a group chosen on the group form; then one removed
            var add = new BrareTra.RALNOTEC.Web.ViewModels.Queue.AddRemotePrintServiceUserViewModel { QueueId = queue.QueueId, AccountName = "JSMITH@example.com", RemotePrintServiceId = 1, AccountSecurityType = PaQueueRemotePrintServiceUsersType.User };
            // The account name differs in case from the stored one and is still accepted.
            Assert.True((bool)Field(queues.SaveNewRemotePrintServiceUsers(add), "success"));
            var groups = (BrareTra.RALNOTEC.Web.ViewModels.Group.TreeListViewModel)((PartialViewResult)queues.AddRemotePrintServiceUserGroup(queue.QueueId)).Model;
            // The group form offers service user 8 as a radio choice with its id as value.
            Assert.Contains("name=\"RemoteServGroupName\" type=\"radio\" value=\"8\" /> ann@example.com", Render(queues, "~/Views/Queue/AddRemotePrintServiceUserGroup.cshtml", groups));
            // The group form posts the chosen id as text, with the type set to Group.
            var group = new BrareTra.RALNOTEC.Web.ViewModels.Queue.AddRemotePrintServiceUserViewModel { QueueId = queue.QueueId, RemoteServGroupName = "8", Type = PaQueueRemotePrintServiceUsersType.Group };
            Assert.True((bool)Field(queues.SaveNewRemotePrintServiceUsers(group), "success"));
            // Removal is async; its Result is read at once.
            Assert.True((bool)Field(queues.RemoveRemotePrintServiceUsers(group).Result, "success"));

            var list = ((PartialViewResult)queues.RemotePrintServiceUserList(queue.QueueId)).Model;
            // After the group's removal, the list still shows the user added by name, with its
            // type.
            Assert.Contains("<td>jsmith@example.com</td><td>User</td>", Render(queues, "~/Views/Queue/RemotePrintServiceUserList.cshtml", list));
            // Service user 8, added as a group and removed, no longer appears.
            Assert.DoesNotContain("ann@example.com", Render(queues, "~/Views/Queue/RemotePrintServiceUserList.cshtml", list));
        }

        [Fact]
        public void QueueScreenPublicGoogleQueuesPageKeepsTheGridsSort()
        {
            var queues = Controller<QueueController>();
            // The grid posts its sort as one query value, column and direction joined by '-'.
            queues.Request.QueryString["sort"] = "PrinterSpoolName-desc";

            var page = (BrareTra.RALNOTEC.Web.ViewModels.Queue.PublicGoogleViewModel)((ViewResult)queues.PublicGoogleQueues()).Model;
            // The page splits it into sort column and direction.
            Assert.Equal(new[] { "PrinterSpoolName", "desc" }, new[] { page.PagingInfo.SortColumn, page.PagingInfo.SortDirection });
        }

        [Fact]
        public void QueueScreenListsQueuesWithTheirGroup()
        {
            var queues = _kernel.Get<IQueueService>();
            // The queue is on server 4 before that server's row exists; SpoolServer inserts that
            // row.
            queues.CreateQueue(new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 3", QueueGroupId = QueueGroup("Staff"), PcLogin = "floor3", QueueServerId = 4 });

            // each row with its printer's status as its print server reports it
            using (SpoolServer())
            {
                // The queue list is built while the server is running, so each row can get its
                // printer's status.
                var list = (BrareTra.RALNOTEC.Web.ViewModels.Queue.QueueListViewModel)((PartialViewResult)Controller<QueueController>().QueueListAsync(new BrareTra.RALNOTEC.Web.ViewModels.Queue.QueueSearchViewModel(), new PagingInfo()).Result).Model;
                var row = (BrareTra.RALNOTEC.Web.ViewModels.Queue.QueueListItemViewModel)list.Items.Single();
                // Spool name, group and status are compared together.
                Assert.Equal(new[] { "Floor 3", "Staff", "Idle" }, new[] { row.PrinterSpoolName, row.Groups, row.Status });
            }
            // the page (its precompiled Index) renders the list loader and new-queue form (_Modals) for the servers, and the list's filters
            var page = (BrareTra.RALNOTEC.Web.ViewModels.Queue.IndexViewModel)((ViewResult)Controller<QueueController>().Index(4)).Model;
            // After the server is disposed, its database row remains, so Index(4) still lists it
            // as selected. The page also reports a valid queue and no scheduler.
            Assert.Equal(new object[] { true, false, "printsrv" }, new object[] { page.HasValidQueue, page.InScheduler, page.ServerList.Single(s => s.Selected).Text });
            Assert.IsType<BrareTra.RALNOTEC.Web.ViewModels.Queue.QueueSearchViewModel>(page.ReportFilter);
            // The page's view is present in the precompiled views assembly.
            Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(QueueController).Assembly).Exists("~/Views/Queue/Index.cshtml"));
        }

        [Fact]
        public void QueueScreenEditsAQueueButKeepsOneWithUsersInItsGroup()
        {
            // Two groups, so the queue has another group to be moved to.
            int staff = QueueGroup("Staff"), visitors = QueueGroup("Visitors");
            var queues = _kernel.Get<IQueueService>();
            var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", QueueGroupId = staff, PcLogin = "floor2" };
            // A queue user makes the queue one that has users.
            queue.Users.Add(new QueueUser { QmId = 5 });
            queues.CreateQueue(queue);

            // The spool name can be changed inline even though the queue has users.
            Assert.True((bool)Field(Controller<QueueController>().UpdateInlineAsync(queue.QueueId, "PrinterSpoolName", "Floor 2 colour").Result, "success"));
            // Moving the queue to another group inline is refused.
            Assert.False((bool)Field(Controller<QueueController>().UpdateInlineAsync(queue.QueueId, "CompatibilityGroupId", visitors.ToString()).Result, "success"));
            // The mobile inline action saves the anonymous option by its name, "ReleaseCode".
            Assert.True((bool)Field(Controller<QueueController>().UpdateMobileInline(queue.QueueId, "OnAnonymousOption", "ReleaseCode"), "success"));
            Assert.Equal(PAQueueAnonymousOption.ReleaseCode, queues.GetQueue(queue.QueueId, false).OnAnonymousOption);

            // The edit form shows the new name and the unchanged group.
            var edit = (BrareTra.RALNOTEC.Web.ViewModels.Queue.EditViewModel)((ViewResult)Controller<QueueController>().EditAsync(queue.QueueId).Result).Model;
            Assert.Equal(new object[] { "Floor 2 colour", staff }, new object[] { edit.PrinterSpoolName, edit.CompatibilityGroupId });
        }

        [Fact]
        public void QueueScreenBulkEditsTheTickedQueues()
        {
            // Queue server 5 on the loopback address, with no services URL.
            _database.Execute("INSERT INTO QueueServer (QueueServerId, Host) VALUES (5, '127.0.0.1');");
            var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 4", QueueGroupId = QueueGroup("Staff"), QueueServerId = 5, PcLogin = "floor4" };
            _kernel.Get<IQueueService>().CreateQueue(queue);
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            CachedSettings.RefreshSettings();

            // The bulk edit sets the offline flag on the queues in the id list, here one.
            var panel = (PartialViewResult)Controller<QueueController>().BulkEditAsync(new BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkEditViewModel { ChangeOffline = BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkChangeOffline.Offline }, new List<int> { queue.QueueId }).Result;
            // The panel's model carries a message after the edit.
            Assert.NotNull(((BrareTra.RALNOTEC.Web.ViewModels.Queue.BulkEditViewModel)panel.Model).Message);
            Assert.True(_kernel.Get<IQueueService>().GetQueue(queue.QueueId, false).Offline);
        }

        [Fact]
        public void QueueScreenDeletesAQueue()
        {
            var queues = _kernel.Get<IQueueService>();
            var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", QueueGroupId = QueueGroup("Staff"), PcLogin = "floor2" };
            queues.CreateQueue(queue);
            // The AddPrinter helper returns the new printer's device id.
            int printer = AddPrinter("Old floor 2 printer", "ws12");
            // The printer is made an alias of the queue through the service.
            queues.AddAliasToQueue(new BrareTra.RALNOTEC.DataLayer.QueueAlias { QueueId = queue.QueueId, PrinterId = printer });

            // The queue is deleted through the async action, and its Result is read at once.
            Assert.True((bool)Field(Controller<QueueController>().DeleteAsync(queue.QueueId).Result, "success"));
            Assert.Null(queues.GetQueue(queue.QueueId, false));
            // its alias printer is free to become another queue's alias
            var lobby = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Lobby", QueueGroupId = queue.QueueGroupId, PcLogin = "lobby" };
            queues.CreateQueue(lobby);
            // After the queue's delete, the printer can become another queue's alias, so the old
            // alias went with the queue.
            Assert.True((bool)Field(Controller<QueueController>().AddAlias(new BrareTra.RALNOTEC.Web.ViewModels.Queue.AddAliasViewModel(lobby.QueueId) { PhysicalPrinterId = printer }), "success"));
        }

        [Fact]
        public void PaperSizeIsCreatedInInchesEditedMovedAndDeleted()
        {
            // Letter size, entered in inches with a tolerance window on each side.
            var letter = new PaperSizeViewModel { Description = "Letter", SelectedUnitType = (int)PAPaperSizeUnits.Inches, Width = 8.5m, Height = 11m, FromWidth = 8.4m, ToWidth = 8.6m, FromHeight = 10.9m, ToHeight = 11.1m, BWPageCost = 0.05m };
            // Create answers a view whose model carries the new paper size's id.
            int letterId = ((PaperSizeViewModel)((ViewResult)Controller<PaperSizeController>().Create(letter)).Model).PaperSizeId;
            // A4 entered in millimetres.
            var a4 = new PaperSizeViewModel { Description = "A4", SelectedUnitType = (int)PAPaperSizeUnits.Millimetres, Width = 210, Height = 297, FromWidth = 209, ToWidth = 211, FromHeight = 296, ToHeight = 298 };
            int a4Id = ((PaperSizeViewModel)((ViewResult)Controller<PaperSizeController>().Create(a4)).Model).PaperSizeId;
            // Sizes are stored in millimetres: 8.5 inches × 25.4 is 215.9, stored as 216.
            Assert.Equal(216, _kernel.Get<IPaperSizeService>().Get(letterId).Width);

            var edit = (PaperSizeViewModel)((ViewResult)Controller<PaperSizeController>().Edit(letterId)).Model;
            // The edit form shows the width back in the unit it was entered in.
            Assert.Equal(8.5m, edit.Width);
            // the edit form's fields get their client rules as TextBoxFor asks for them (FromWidth's LessThan adds none)
            var fromWidth = ModelMetadataProviders.Current.GetMetadataForProperty(() => edit.FromWidth, typeof(PaperSizeViewModel), "FromWidth");
            // The FromWidth property's client validation rules include "required".
            Assert.Contains("required", ModelValidatorProviders.Providers.GetValidators(fromWidth, new ControllerContext()).SelectMany(v => v.GetClientValidationRules()).Select(r => r.ValidationType));
            edit.BWPageCost = 0.07m;
            // The edited cost is saved through Update.
            Controller<PaperSizeController>().Update(edit);
            // Moving A4 up puts it before Letter in the list.
            Controller<PaperSizeController>().UpdateListPosition(a4Id, "up");

            var list = ((PaperSizeList)((ViewResult)Controller<PaperSizeController>().PaperSizeList(new PagingInfo())).Model).PaperSizes;
            Assert.Equal(new[] { "A4", "Letter" }, list.Select(p => p.Description));
            // The second row, Letter, has the updated cost.
            Assert.Equal(0.07m, list[1].BWPageCost);

            Controller<PaperSizeController>().Delete(letterId);
            // After Letter's delete, A4 is the only paper size.
            Assert.Equal(new[] { a4Id }, _kernel.Get<IPaperSizeService>().GetAllPaperSizes().Select(p => p.PaperSizeId));
        }

        [Fact]
        public void CompleteReportBuildIsListedDownloadedAndDeleted()
        {
            // Two temp files stand for the build's PDF and HTML outputs.
            string pdf = Path.GetTempFileName(), html = Path.GetTempFileName();
            File.WriteAllText(pdf, "%PDF-1.4 usage");
            // a build's HTML is a zip holding the rendered page
            using (var zip = new ZipArchive(File.Create(html), ZipArchiveMode.Create))
            using (var page = new StreamWriter(zip.CreateEntry("Usage.html").Open()))
                page.Write("<p>usage</p>");
            // A completed build whose payload paths point at the two files.
            var build = new ReportBuild { ReportName = "Usage", PdfPayloadPath = pdf, HtmlPayloadPath = html, CompletionTimeStamp = DateTime.Now };
            _kernel.Get<IReportService>().CreateReportBuild(build);

            // The complete list's items are cast to completed rows, and Single requires this build
            // to be the only one.
            var listed = ((ReportBuilds.ListViewModel)((ViewResult)Controller<ReportBuildController>().CompleteList(new PagingInfo { PageSize = 15 })).Model)
                .ReportBuilds.Cast<ReportBuilds.CompletedListItemViewModel>().Single();
            Assert.Equal("Usage", listed.ReportName);
            // Both payload files exist, so the paths are reported valid.
            Assert.True(listed.PathsAreValid);

            // Download answers a zip named after the report.
            var download = (FileContentResult)Controller<ReportBuildController>().Download(build.ReportBuildId);
            Assert.Equal("Usage.zip", download.FileDownloadName);
            using (var zip = new ZipArchive(new MemoryStream(download.FileContents)))
                Assert.Equal(new[] { Path.GetFileName(pdf), Path.GetFileName(html) }.OrderBy(n => n), zip.Entries.Select(e => e.Name).OrderBy(n => n));
            // The PDF preview serves the PDF payload file itself.
            Assert.Equal(pdf, ((FilePathResult)Controller<ReportBuildController>().PdfPreview(build.ReportBuildId)).FileName);
            var previews = Controller<ReportBuildController>();
            // HtmlPreview needs a UrlHelper. An empty route collection is enough for it.
            previews.Url = new UrlHelper(previews.ControllerContext.RequestContext, new RouteCollection());
            // The preview shows the page held in the HTML payload's zip.
            Assert.Equal("<p>usage</p>", ((ReportBuilds.HtmlPreviewModel)((ViewResult)previews.HtmlPreview(build.ReportBuildId)).Model).PageContent);
            // The payload files are removed before the build is deleted.
            File.Delete(pdf);
            File.Delete(html);

            Assert.True((bool)Field(Controller<ReportBuildController>().Delete(build.ReportBuildId), "Success"));
            // The complete list is empty after the delete.
            Assert.Empty(((ReportBuilds.ListViewModel)((ViewResult)Controller<ReportBuildController>().CompleteList(new PagingInfo { PageSize = 15 })).Model).ReportBuilds.Cast<object>());
        }

        [Fact]
        public void CompleteReportBuildIsDeliveredByEmailThroughADeliveryTaskRunNow()
        {
            // Payload paths here are only names, since delivery is scheduled and not run.
            var build = new ReportBuild { ReportName = "Usage", PdfPayloadPath = "usage.pdf", HtmlPayloadPath = "usage.html", CompletionTimeStamp = DateTime.Now };
            _kernel.Get<IReportService>().CreateReportBuild(build);

            // The delivery form's fields are posted with the "DeliverTo." prefix the form's field
            // names carry.
            var reports = WithForm(Controller<ReportBuildController>(), "DeliverTo.From", "braretra@localhost", "DeliverTo.To", "ann@localhost", "DeliverTo.Subject", "Usage");
            // Delivery by email for this build, with notes.
            var delivered = reports.Deliver(new ReportBuilds.DeliverReportRunViewModel { ReportRunId = build.ReportBuildId, Notes = "November" }, BrareTra.RALNOTEC.ImportExport.PAExportDestinationType.Email);

            Assert.True((bool)Field(delivered, "Success"));
            var tasks = _kernel.Get<IPATaskService>();
            // Exactly one schedule is due within the next minute, and its task is the delivery
            // task for the build.
            var delivery = (ReportDeliveryTask)tasks.GetTask(tasks.GetPendingSchedules(DateTime.Now.AddMinutes(1)).Single().TaskId);
            Assert.Equal(build.ReportBuildId, delivery.ReportRunId);
            // The delivery task's destination carries the form's To address.
            Assert.Equal("ann@localhost", ((BrareTra.RALNOTEC.ImportExport.FileExportDestinationEmail)delivery.Destination).To);
        }

        [Fact]
        public void CompleteReportBuildIsDeliveredToAFolderWithTheFormsFileOption()
        {
            var build = new ReportBuild { ReportName = "Usage", PdfPayloadPath = "usage.pdf", HtmlPayloadPath = "usage.html", CompletionTimeStamp = DateTime.Now };
            _kernel.Get<IReportService>().CreateReportBuild(build);

            // Folder delivery posts a path, a user name and a file option by its name.
            var reports = WithForm(Controller<ReportBuildController>(), "DeliverTo.UNCPath", "/tmp/reports", "DeliverTo.Username", "ann", "DeliverTo.FileOptions", "CreateWithDateTime");
            Assert.True((bool)Field(reports.Deliver(new ReportBuilds.DeliverReportRunViewModel { ReportRunId = build.ReportBuildId }, BrareTra.RALNOTEC.ImportExport.PAExportDestinationType.NetworkFolder), "Success"));

            var tasks = _kernel.Get<IPATaskService>();
            var folder = (BrareTra.RALNOTEC.ImportExport.FileExportDestinationNetworkFolder)((ReportDeliveryTask)tasks.GetTask(tasks.GetPendingSchedules(DateTime.Now.AddMinutes(1)).Single().TaskId)).Destination;
            // Path, user name and file option are compared together.
            Assert.Equal(new object[] { "/tmp/reports", "ann", BrareTra.RALNOTEC.ImportExport.ExportFileOptions.CreateWithDateTime }, new object[] { folder.UNCPath, folder.Username, folder.FileOptions });
        }

        [Fact]
        public void JobEventsAreSearchedByTypeAndDate()
        {
            var jobs = _kernel.Get<IJobService>();
            // Two events from today and one printed ten days ago; one of today's is a
            // cancellation.
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = 1, UserName = "admin", DocumentName = "report.pdf", EventDate = DateTime.Now });
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobCancelledRules, UserId = 1, UserName = "admin", DocumentName = "photo.jpg", EventDate = DateTime.Now });
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = 1, UserName = "admin", DocumentName = "old.doc", EventDate = DateTime.Now.AddDays(-10) });

            // Searching printed events from a day ago leaves out the cancelled event and the old
            // one.
            var found = (JobEventListViewModel)((ViewResult)Controller<JobEventController>().JobEventList(
                new JobEventSearchCriteria { EventType = PAJobEventType.JobPrinted, FromUtcDate = DateTime.Now.AddDays(-1) }, new PagingInfo { PageSize = 25 })).Model;
            // TotalCount counts the whole result, not just one page.
            Assert.Equal(1, found.TotalCount);
            Assert.Equal("report.pdf", found.Events.Single().DocumentName);
        }

        [Fact]
        public void JobEventsNextPageKeepsTheSearchedDates()
        {
            var jobs = _kernel.Get<IJobService>();
            // Two printed events on consecutive days.
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = 1, UserName = "admin", DocumentName = "report.pdf", EventDate = new DateTime(2026, 12, 2) });
            jobs.CreateEvent(new JobEvent { EventType = PAJobEventType.JobPrinted, UserId = 1, UserName = "admin", DocumentName = "memo.pdf", EventDate = new DateTime(2026, 12, 3) });
            var events = Controller<JobEventController>();
            // One event a page, so the list has a next page.
            var page = ((ViewResult)events.JobEventList(new JobEventSearchCriteria { FromUtcDate = new DateTime(2026, 12, 1), ToUtcDate = new DateTime(2026, 12, 4) }, new PagingInfo { PageSize = 1 })).Model;

            // the page's links as the site's route makes them
            var route = RouteTable.Routes.MapRoute("JobEventPages", "{controller}/{action}");
            // Its controller route value lets the route build the page links.
            events.ControllerContext.RouteData.Values["controller"] = "JobEvent";
            // The route is removed even when rendering throws, since the route table is shared
            // across tests.
            try
            {
                // The Next link keeps the searched dates as year-month-day values and asks for
                // page index 1.
                Assert.Contains("FromUtcDate=2026-12-01&amp;ToUtcDate=2026-12-04&amp;PageIndex=1\">Next", RenderPlain(events, "~/Views/JobEvent/JobEventList.cshtml", page));
            }
            finally
            {
                // Removes the route added above from the shared route table.
                RouteTable.Routes.Remove(route);
            }
        }

        /// <summary>
        /// Inserts a release job with the given status and releasing user. Its secure job and queue
        /// ids are 1, its job identifier is a new Guid, and its release date is now.
        /// </summary>
        private void InsertReleaseJob(int id, FenvoVoJobStatus status, int releasedBy)
        {
            _database.Execute("INSERT INTO ReleaseJob (ReleaseJobId, SecureJobId, SubmittedToQueueId, ReleasedToQueueId, DocumentName, ReleaseStatus, ReleasedByUserId, JobIdentifier, ReleaseDate) " +
                "VALUES (" + id + ", 1, 1, 1, 'doc" + id + ".pdf', " + (int)status + ", " + releasedBy + ", '" + Guid.NewGuid() + "', CURRENT_TIMESTAMP)");
        }

        /// <summary>
        /// The release job list filtered by one status.
        /// </summary>
        private List<ReleaseJobListItem> ReleaseJobs(FenvoVoJobStatus status)
        {
            var list = (ReleaseJobListViewModel)((ViewResult)Controller<ReleaseJobsController>().ReleaseJobList(new ReleaseJobSearchCriteria { JobStatus = status }, new PagingInfo())).Model;
            return list.JobList;
        }

        [Fact]
        public void FailedReleaseJobIsRetriedThenDeleted()
        {
            // One failed release job and one complete one.
            InsertReleaseJob(1, FenvoVoJobStatus.QueueFailed, 0);
            InsertReleaseJob(2, FenvoVoJobStatus.Complete, 0);
            var failedJobs = Controller<ReleaseJobsController>();
            // FailedJobs needs a UrlHelper; an empty route collection is enough.
            failedJobs.Url = new UrlHelper(failedJobs.ControllerContext.RequestContext, new RouteCollection());
            var page = (ReleaseJobListViewModel)((ViewResult)failedJobs.FailedJobs()).Model;
            // The failed jobs page shows only the failed one.
            Assert.Equal(1, page.Items.Cast<ReleaseJobView>().Single().Id);

            // A first argument of 1 retries job 1; it then shows as pending rather than failed.
            Controller<ReleaseJobsController>().FailedJobs(1, null);
            Assert.Empty(ReleaseJobs(FenvoVoJobStatus.QueueFailed));
            Assert.Equal(1, ReleaseJobs(FenvoVoJobStatus.Pending).Single().ReleaseJobId);

            // A second argument of 1 deletes job 1, so nothing is pending; the complete job
            // remains.
            Controller<ReleaseJobsController>().FailedJobs(null, 1);
            Assert.Empty(ReleaseJobs(FenvoVoJobStatus.Pending));
            Assert.Single(ReleaseJobs(FenvoVoJobStatus.Complete));
        }

        [Fact]
        public void MyReleasesListTheSignedInUsersJobs()
        {
            // The user gets the network name "admin", the signed-in identity's name.
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            InsertReleaseJob(1, FenvoVoJobStatus.Complete, admin);
            // A second job released by another id.
            InsertReleaseJob(2, FenvoVoJobStatus.Complete, admin + 1);

            var mine = (ReleaseJobListViewModel)((ViewResult)Controller<ReleaseJobsController>().MyReleaseJobList(new PagingInfo())).Model;
            // Only the job released by the signed-in user is listed.
            Assert.Equal(1, mine.JobList.Single().ReleaseJobId);
        }

        /// <summary>
        /// The secure job list of one queue, as its grid page items.
        /// </summary>
        private List<BrareTra.RALNOTEC.Web.ViewModels.SecureRelease.SecureJobListItemViewModel> HeldJobs(int queueId)
        {
            var page = (PA7WebGridPage)((PartialViewResult)Controller<SecureReleaseController>().SecureJobList(queueId, new PagingInfo())).Model;
            return page.Items.Cast<BrareTra.RALNOTEC.Web.ViewModels.SecureRelease.SecureJobListItemViewModel>().ToList();
        }

        [Fact]
        public void SecureReleaseListsReleasesAndDeletesTheUsersHeldJobs()
        {
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            // The release and delete calls go to this listener's URL.
            using (var api = new ClientApiListener())
            {
                // released and deleted by the queue's server: the client web API
                _database.Execute("INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'printsrv', @url);", new SQLiteParameter("@url", api.Url));
                // A queue on server 4, the listener's server.
                var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", PcLogin = "floor2", QueueServerId = 4 };
                _kernel.Get<IQueueService>().CreateQueue(queue);
                var secure = _kernel.Get<BrareTra.RALNOTEC.Secure.ISecureService>();
                foreach (var name in new[] { "report.pdf", "photo.jpg", "memo.txt" })
                    secure.CreateSecureJob(new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = admin, DocumentName = name, MaxReleaseCount = 1, DateSubmitted = DateTime.Now, DateExpires = DateTime.Now.AddDays(1) }, new BrareTra.RALNOTEC.Models.Queue { QueueId = queue.QueueId });

                var held = HeldJobs(queue.QueueId);
                // Names are compared sorted, so list order does not matter.
                Assert.Equal(new[] { "memo.txt", "photo.jpg", "report.pdf" }, held.Select(j => j.DocumentName).OrderBy(n => n));
                int report = held.Single(j => j.DocumentName == "report.pdf").SecureJobId;
                int photo = held.Single(j => j.DocumentName == "photo.jpg").SecureJobId;

                // Releasing one job answers the release jobs made.
                var released = Controller<SecureReleaseController>().ReleaseAsync(queue.QueueId, new List<int> { report }).Result;
                Assert.Equal("report.pdf", ((List<ReleaseJob>)Field(released, "data")).Single().DocumentName);
                // The release is pending and recorded as released by the signed-in user.
                Assert.Equal(admin, ReleaseJobs(FenvoVoJobStatus.Pending).Single().ReleasedByUserId);
                // The photo is deleted, not released.
                Assert.True((bool)Field(Controller<SecureReleaseController>().DeleteAsync(queue.QueueId, new List<int> { photo }).Result, "success"));
                // Only the memo is still held.
                Assert.Equal("memo.txt", HeldJobs(queue.QueueId).Single().DocumentName);
                // Releasing all releases the memo.
                Assert.True((bool)Field(Controller<SecureReleaseController>().ReleaseAllAsync(queue.QueueId).Result, "success"));
                // Two releases are pending: the report and the memo.
                Assert.Equal(2, ReleaseJobs(FenvoVoJobStatus.Pending).Count);
                Assert.Empty(HeldJobs(queue.QueueId));
            }
        }

        [Fact]
        public void SecureReleaseReleasesAHeldJobByItsCode()
        {
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            using (var api = new ClientApiListener())
            {
                // the queue's server: the client web API, which the site signs in to as that server acting for the user
                _database.Execute("INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'printsrv', @url);", new SQLiteParameter("@url", api.Url));
                var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 2", PcLogin = "floor2", QueueServerId = 4 };
                _kernel.Get<IQueueService>().CreateQueue(queue);
                _kernel.Get<BrareTra.RALNOTEC.Secure.ISecureService>().CreateSecureJob(new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = admin, DocumentName = "report.pdf", ReleaseCode = "4711", MaxReleaseCount = 1, DateSubmitted = DateTime.Now, DateExpires = DateTime.Now.AddDays(1) }, new BrareTra.RALNOTEC.Models.Queue { QueueId = queue.QueueId });

                // A code that matches no held job answers with the reason "Cancel".
                Assert.Equal("Cancel", Field(Controller<SecureReleaseController>().ReleaseJobForCodeAsync(queue.QueueId, "1111").Result, "reason"));
                // The matching code releases the job.
                var released = Controller<SecureReleaseController>().ReleaseJobForCodeAsync(queue.QueueId, "4711").Result;
                Assert.True((bool)Field(released, "success"));
                Assert.Equal("report.pdf", ((List<ReleaseJob>)Field(released, "data")).Single().DocumentName);
                // The release is pending and recorded as released by the signed-in user.
                Assert.Equal(admin, ReleaseJobs(FenvoVoJobStatus.Pending).Single().ReleasedByUserId);
            }
        }

        [Fact]
        public void IDMIntegrationRegistersShowsAndUnregistersTheServer()
        {
            // The integration's server URL comes from the test configuration's appSettings.
            using (var cloud = new IDMCloudStandIn.IDMCloud(System.Configuration.ConfigurationManager.AppSettings["IDMServerUrl"]))
            {
                // An account whose name and password the registration uses.
                cloud.AddAccount("dealer", "secret");
                // The upload task exists, with integration enabled, before registration.
                new PATaskService().CreateTemporaryTask(new BrareTra.RALNOTEC.IDMIntegration.LocalDeviceUpload { IntegrationEnabled = true });
                var idm = Controller<IDMIntegrationController>();
                var register = new BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration.EnableIntegrationViewModel { IDMUserName = "dealer", IDMPassword = "secret", IDMSiteActivationKey = "SITE-KEY", ClientLocation = "Floor 2" };

                // Registration with the account's credentials succeeds.
                Assert.True((bool)Field(idm.EnableIntegrationAsync(register).Result, "success"));
                var edit = (ViewResult)Controller<IDMIntegrationController>().Edit();
                // The edit page reports registration through ViewBag.
                Assert.True((bool)edit.ViewBag.Registered);
                Assert.True(((BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration.EditViewModel)edit.Model).IntegrationSettings.IntegrationEnabled);

                Assert.True((bool)Field(Controller<IDMIntegrationController>().DisableIntegration(), "success"));
                // After disabling, the edit page reports not registered.
                Assert.False((bool)((ViewResult)Controller<IDMIntegrationController>().Edit()).ViewBag.Registered);
            }
        }

        [Fact]
        public void IDMIntegrationSettingsAreEditedInPlace()
        {
            var upload = new BrareTra.RALNOTEC.IDMIntegration.LocalDeviceUpload();
            // The upload task the inline edits apply to.
            new PATaskService().CreateTemporaryTask(upload);

            // An upload frequency of 120 is accepted.
            Assert.True((bool)Field(Controller<IDMIntegrationController>().UpdateInline(upload.TaskId, "UploadFrequency", "120"), "success"));
            // 5 is refused.
            Assert.False((bool)Field(Controller<IDMIntegrationController>().UpdateInline(upload.TaskId, "UploadFrequency", "5"), "success"));

            var edit = (BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration.EditViewModel)((ViewResult)Controller<IDMIntegrationController>().Edit()).Model;
            // The stored frequency stays 120.
            Assert.Equal(120, edit.IntegrationSettings.UploadFrequency);
        }

        private List<PendingJobListItem> PendingJobs()
        {
            // The pending job page's Index with no filters.
            var index = (ViewResult)Controller<PendingJobController>().Index(null, null, null, null);
            // The page's rows come from ViewData's "Entities", not the model, and are mapped to
            // list items.
            return ((IEnumerable<BrareTra.RALNOTEC.QueryManager.Models.PendingJobQueryModel>)index.ViewData["Entities"])
                .Select(j => new PendingJobListItem { PendingJobId = j.PrintJobId, DocumentName = j.DocumentName, UserNetworkName = j.UserName }).ToList();
        }

        [Fact]
        public void PendingJobsAreListedAndDeleted()
        {
            int userId = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            var jobs = _kernel.Get<IJobService>();
            // Each pending job must be created successfully.
            foreach (string document in new[] { "held.pdf", "photo.jpg", "notes.txt" })
                Assert.True(jobs.CreatePendingJob(new PendingJob { UserId = userId, DocumentName = document }).Success);
            Assert.Equal(new[] { "held.pdf", "notes.txt", "photo.jpg" }, PendingJobs().Select(j => j.DocumentName).OrderBy(d => d));
            // Every pending job shows its user's network name.
            Assert.All(PendingJobs(), j => Assert.Equal("jsmith", j.UserNetworkName));

            // Deletes one pending job by its id.
            Controller<PendingJobController>().BulkJobDelete(new[] { PendingJobs().Single(j => j.DocumentName == "photo.jpg").PendingJobId });
            Assert.Equal(new[] { "held.pdf", "notes.txt" }, PendingJobs().Select(j => j.DocumentName).OrderBy(d => d));

            // DeleteAll removes the rest.
            Controller<PendingJobController>().DeleteAll();
            Assert.Empty(PendingJobs());
        }

        [Fact]
        public void PendingJobsGetCustomFieldValuesAndAreSavedAsJobsListedOrAll()
        {
            int userId = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            // Custom field 4 and its value 9, inserted directly.
            _database.Execute("INSERT INTO CustomField (FieldId, FieldType, Caption, ListPosition, DateModified) VALUES (4, 1, 'Project', 2, CURRENT_TIMESTAMP)");
            _database.Execute("INSERT INTO CustomFieldValue (ValueId, FieldId, Code, Description, DateModified) VALUES (9, 4, 'P9', 'Bridge', CURRENT_TIMESTAMP)");
            var jobs = _kernel.Get<IJobService>();
            foreach (string document in new[] { "held.pdf", "photo.jpg", "notes.txt" })
                Assert.True(jobs.CreatePendingJob(new PendingJob { UserId = userId, DocumentName = document }).Success);
            // The update-all modal lists the field with its value's code.
            var modal = (BrareTra.RALNOTEC.Web.ViewModels.Shared.AddCustomFieldViewModel)((PartialViewResult)Controller<PendingJobController>().UpdateAllModal()).Model;
            Assert.Equal("P9", modal.Fields.Single().ValuesList.Single().Code);

            var project = new List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { FieldId = 4, SelectedValueId = 9 } };
            // Ids that are not JSON are refused with "No target IDs".
            Assert.Contains("No target IDs", ((ContentResult)Controller<PendingJobController>().BulkAddCustomFields("not json", project)).Content);
            // Adding the value to the photo job saves that job as a job with its custom value.
            Assert.Contains("Update Successful", ((ContentResult)Controller<PendingJobController>().BulkAddCustomFields("[" + PendingJobs().Single(j => j.DocumentName == "photo.jpg").PendingJobId + "]", project)).Content);
            // Joins jobs to their custom values; Query reads the first row only, here the photo
            // job with P9.
            Assert.Equal("photo.jpg P9", _database.Query("SELECT DocumentName || ' ' || Code FROM Job JOIN JobCustomValue USING (JobId)"));

            var typed = new List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { FieldId = 4, NonValidatedValue = "X1" } };
            // UpdateAll applies a typed value to every remaining pending job and answers an empty
            // result.
            Assert.IsType<EmptyResult>(Controller<PendingJobController>().UpdateAll(typed));
            Assert.Empty(PendingJobs());
            // The two remaining pending jobs were saved with the typed value X1, so two rows have
            // that code.
            Assert.Equal("2 X1", _database.Query("SELECT COUNT(*) || ' ' || MAX(Code) FROM JobCustomValue WHERE Code = 'X1'"));
        }

        [Fact]
        public void OwnPendingJobIsSavedWithTheChosenValuesCode()
        {
            // DataLayerFactory.UserService is static, so each test that needs the data layer's
            // user lookup sets it to this test's kernel.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // The user the signed-in identity resolves to.
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            _database.Execute("INSERT INTO CustomField (FieldId, FieldType, Caption, ListPosition, DateModified) VALUES (4, 1, 'Project', 2, CURRENT_TIMESTAMP)");
            _database.Execute("INSERT INTO CustomFieldValue (ValueId, FieldId, Code, Description, DateModified) VALUES (9, 4, 'P9', 'Bridge', CURRENT_TIMESTAMP)");
            var held = new PendingJob { UserId = admin, DocumentName = "held.pdf" };
            // The pending job's id is filled in by the create.
            _kernel.Get<IJobService>().CreatePendingJob(held);

            var project = new List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { FieldId = 4, SelectedValueId = 9 } };
            // The user's own pending jobs page saves the job with the chosen value.
            Controller<MyPendingJobsController>().BulkAddCustomFields("[" + held.PendingJobId + "]", project);
            // The saved job has the value's code and description.
            Assert.Equal("held.pdf P9 Bridge", _database.Query("SELECT DocumentName || ' ' || Code || ' ' || Description FROM Job JOIN JobCustomValue USING (JobId)"));

            // a typed value, posted as the site's pending job form posts it
            var typed = new PendingJob { UserId = admin, DocumentName = "typed.pdf" };
            // A second job, for a value typed as text rather than chosen.
            _kernel.Get<IJobService>().CreatePendingJob(typed);
            Controller<MyPendingJobsController>().BulkAddCustomFields("[" + typed.PendingJobId + "]", new List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel { FieldId = 4, NonValidatedValue = "X1" } });
            // The typed value is stored as the job's code.
            Assert.Equal("typed.pdf X1", _database.Query("SELECT DocumentName || ' ' || Code FROM Job JOIN JobCustomValue USING (JobId) WHERE DocumentName = 'typed.pdf'"));
        }

        [Fact]
        public void MyJobsListsTheSignedInUsersJobsOnly()
        {
            // The data layer's user lookup is pointed at this test's kernel.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            int other = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            // Three jobs: two for the signed-in user and one for another user.
            _database.Execute("INSERT INTO Job (JobId, UserId, JobType, DocumentName, PhysicalPages, TotalCost, DatePrinted) VALUES " +
                "(1, " + admin + ", 1, 'plan.pdf', 4, 0.4, '2026-11-02 09:00:00'), (2, " + other + ", 1, 'memo.docx', 1, 0.1, '2026-11-03 10:00:00'), (3, " + admin + ", 1, 'draft.pdf', 2, 0.2, '2026-11-04 11:00:00')");

            // Page size 25, from the first page.
            var list = (PartialViewResult)Controller<MyJobsController>().JobList(new JobSearchCriteriaViewModel(), 0, new PagingInfo { PageSize = 25 });
            // Only the signed-in user's jobs, with the later-printed draft first.
            Assert.Equal(new object[] { "draft.pdf", "plan.pdf" }, ((List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
            // The total counts only the signed-in user's jobs.
            Assert.Equal(2, list.ViewData["TotalJobs"]);
        }

        [Fact]
        public void JobsAreSearchedByTheirTextFiltersAndProcessedTimeOfDay()
        {
            // Three jobs with different names and print times.
            _database.Execute("INSERT INTO Job (JobId, UserId, JobType, DocumentName, DatePrinted) VALUES " +
                "(1, 1, 1, 'plan.pdf', '2026-11-02 09:00:00'), (2, 1, 1, 'plan-b.pdf', '2026-11-03 15:00:00'), (3, 1, 1, 'memo.docx', '2026-11-03 09:30:00')");
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // The signed-in user, with security profile 1.
            _kernel.Get<IUserService>().CreateUser(new User { UserName = "admin", NetworkName = "admin", IsActive = true, SecurityProfileId = 1 });

            // Names containing "plan", printed between 08:00 and 10:00 of any day. Only the date
            // on the bounds differs from the jobs' dates.
            var criteria = new JobSearchCriteriaViewModel { DocumentName = "plan", SearchJobTime = true, ProcessFrom = new DateTime(2026, 11, 1, 8, 0, 0), ProcessTo = new DateTime(2026, 11, 1, 10, 0, 0) };
            var list = (PartialViewResult)Controller<JobController>().JobList(criteria, 0, new PagingInfo { PageSize = 25 });
            // The job printed at 09:00 matches. plan-b at 15:00 is outside the hours, and the memo
            // at 09:30 fails the name filter.
            Assert.Equal(new object[] { "plan.pdf" }, ((List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
            // Copies become 1, 11 and 21 for jobs 1 to 3.
            _database.Execute("UPDATE Job SET Copies = JobId * 10 - 9");
            // A copy count of 1 matches only job 1, plan.pdf.
            list = (PartialViewResult)Controller<JobController>().JobList(new JobSearchCriteriaViewModel { CopyCount = 1 }, 0, new PagingInfo { PageSize = 25 });
            Assert.Equal(new object[] { "plan.pdf" }, ((List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
        }

        [Fact]
        public void JobsAreSearchedByDateRangeUserAndPrinter()
        {
            // Four jobs across two users, three printers and two months.
            _database.Execute("INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES " +
                "(1, 1, 7, 1, 'plan.pdf', '2026-11-02 09:00:00'), (2, 2, 7, 1, 'memo.docx', '2026-11-03 10:00:00'), (3, 1, 8, 1, 'draft.pdf', '2026-11-04 11:00:00'), (4, 1, 7, 1, 'old.txt', '2026-10-30 12:00:00')");
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // The signed-in user, with security profile 1.
            _kernel.Get<IUserService>().CreateUser(new User { UserName = "admin", NetworkName = "admin", IsActive = true, SecurityProfileId = 1 });
            var jobs = Controller<JobController>();

            // User 1 on printer 7, within the custom date range.
            var criteria = new JobSearchCriteriaViewModel { UserId = 1, PrinterId = 7, RangeType = PADateRangeType.Custom, CustomFromDate = new DateTime(2026, 11, 1), CustomToDate = new DateTime(2026, 11, 30) };
            var list = (PartialViewResult)jobs.JobList(criteria, 0, new PagingInfo { PageSize = 25 });
            // Only plan.pdf matches. The memo is another user's, the draft is on printer 8, and
            // old.txt is before the range.
            Assert.Equal(new object[] { "plan.pdf" }, ((List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
            // a relative range: this year's jobs (one printed on its first day), not only today's
            _database.Execute("INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, DatePrinted) VALUES (5, 3, 9, 1, 'new-year.pdf', '" + DateTime.Now.Year + "-01-01 00:00:01')");
            // User 3's jobs this year.
            list = (PartialViewResult)jobs.JobList(new JobSearchCriteriaViewModel { UserId = 3, RangeType = PADateRangeType.ThisYear }, 0, new PagingInfo { PageSize = 25 });
            // The job printed in the first second of the current year is found.
            Assert.Equal(new object[] { "new-year.pdf" }, ((List<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchResult>)list.ViewData["Jobs"]).Select(j => j["DocumentName"]));
        }

        [Fact]
        public void UsersPendingJobIsSavedAsAPrintedJob()
        {
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            int admin = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "admin" }), "UserId");
            int other = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            var jobs = _kernel.Get<IJobService>();
            // Gives the signed-in user enough balance for the job.
            _database.Execute("UPDATE User SET BWAllowanceBalance = 100, ColorAllowanceBalance = 100 WHERE UserId = " + admin);
            // Costs are overridden: 0.05 per black-and-white page, 0.3 per colour page.
            var drivers = new JobCostDrivers { IsDuplex = false, OverrodeCostPerUnit = true, OverriddenBWUnitCost = 0.05m, OverriddenColorUnitCost = 0.3m };
            // Ten black-and-white pages and two colour pages.
            drivers.PageSets.Add(new PageSet { BWPages = 10, ColorPages = 2 });
            // the user's modifier adds 0.01 to each black-and-white page
            var modifier = new CostModifier { Active = true, CostType = CostModifierType.Add, ImpactCost = CostModifierImpact.BWCost, PriceModifier = 0.01m };
            // A pending job built from a submission that carries the cost drivers and the
            // modifier.
            var mine = new PendingJob(new JobSubmission { UserId = admin, DocumentName = "held.pdf", CostDrivers = drivers, UserModifier = modifier });
            var theirs = new PendingJob { UserId = other, DocumentName = "theirs.pdf" };
            jobs.CreatePendingJob(mine);
            jobs.CreatePendingJob(theirs);

            // The page lists only the signed-in user's pending job.
            var listed = (ViewResult)Controller<MyPendingJobsController>().Index(null, null, null, null);
            Assert.Equal("held.pdf", ((IEnumerable<BrareTra.RALNOTEC.QueryManager.Models.MyPendingJobQueryModel>)listed.ViewData["Entities"]).Single().DocumentName);

            // Rejecting another user's job answers not found.
            Assert.IsType<HttpNotFoundResult>(Controller<MyPendingJobsController>().RejectJob(theirs.PendingJobId));
            // Approving one's own job redirects.
            Assert.IsType<RedirectToRouteResult>(Controller<MyPendingJobsController>().ApproveJob(mine.PendingJobId));

            Assert.Null(jobs.GetPendingJob(mine.PendingJobId));
            // The other user's job is untouched.
            Assert.NotNull(jobs.GetPendingJob(theirs.PendingJobId));
            int printed;
            // Approving records a printed event for the job.
            Assert.Equal("held.pdf", jobs.SearchJobEvents(new JobEventSearchCriteria { UserId = admin, EventType = PAJobEventType.JobPrinted }, null, out printed).Single().DocumentName);
            // Total cost is 10 × (0.05 + 0.01) = 0.6 plus 2 × 0.3 = 0.6, giving 1.2.
            Assert.Equal("10 2 1.2", _database.Query("SELECT BWPages || ' ' || ColorPages || ' ' || ROUND(TotalCost, 2) FROM Job WHERE DocumentName = 'held.pdf'"));
        }

        [Fact]
        public void FinishedReportTasksAreReportedByState()
        {
            // A completed build for the successful task run to point at.
            var build = new ReportBuild { ReportName = "Usage", CompletionTimeStamp = DateTime.Now };
            _kernel.Get<IReportService>().CreateReportBuild(build);
            var tasks = _kernel.Get<IPATaskService>();
            // A failed canned build with a message.
            var failed = new PATaskStatus { Name = "Usage", TaskClass = PATaskClass.CannedReportBuild, State = PATaskState.Unsuccessful, StartTimeStamp = DateTime.Now, Message = "no data" };
            // A successful run that points at the build through GeneratedObjectId.
            var done = new PATaskStatus { Name = "Usage", TaskClass = PATaskClass.CannedReportBuild, State = PATaskState.Successful, StartTimeStamp = DateTime.Now, GeneratedObjectId = build.ReportBuildId };
            // an ad hoc build's failed run is listed beside the canned one's
            var adhoc = new PATaskStatus { Name = "Prints", TaskClass = PATaskClass.AdhocReportBuild, State = PATaskState.Unsuccessful, StartTimeStamp = DateTime.Now.AddMinutes(1) };
            // The three runs are stored.
            tasks.CreateStatus(failed);
            tasks.CreateStatus(done);
            tasks.CreateStatus(adhoc);

            var incomplete = ((ReportBuilds.ListViewModel)((ViewResult)Controller<ReportBuildController>().IncompleteList(new PagingInfo { PageSize = 15 })).Model)
                .ReportBuilds.Cast<ReportBuilds.IncompleteListItemViewModel>().ToList();
            // Only the two failed runs are listed, the later-started ad hoc one first, each with
            // its report type.
            Assert.Equal(new object[] { adhoc.TaskStatusId, "AdHoc", failed.TaskStatusId, "Canned" }, incomplete.SelectMany(b => new object[] { b.TaskStatusId, b.ReportType.ToString() }));
            // The canned run's message is shown.
            Assert.Equal("no data", incomplete.Last().Message);

            // Checking the successful run answers the id of the build it made.
            Assert.Equal(build.ReportBuildId, Field(Controller<ReportBuildController>().CheckBuildStatus(done.TaskStatusId), "ReportBuildId"));
        }

        [Fact]
        public void RunningReportBuildIsListedInProgressAndCancelled()
        {
            // A running canned build.
            var running = new PATaskStatus { Name = "Usage", TaskClass = PATaskClass.CannedReportBuild, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            _kernel.Get<IPATaskService>().CreateStatus(running);

            var inProgress = (ReportBuilds.InProgressListViewModel)((ViewResult)Controller<ReportBuildController>().InProgressList(new PagingInfo { PageSize = 15 })).Model;
            // The in-progress list shows the run by its status id.
            Assert.Equal(running.TaskStatusId, inProgress.TaskStatuses.Single().BuildId);
            // The rendered list offers a Cancel link that posts.
            Assert.Contains("data-build-action=\"POST\">Cancel</a>", RenderPlain(Controller<ReportBuildController>(), "~/Views/ReportBuild/InProgressList.cshtml", inProgress));
            // the page (ASP InProgressIndex) holds the list (InProgressList) in its partial _ColumnChooser
            var index = Controller<ReportBuildController>();
            // The index page renders against the ReportBuild controller.
            var route = new RouteData();
            route.Values["controller"] = "ReportBuild";
            // Replaces the controller's context with a SessionContext carrying that route data.
            index.ControllerContext = new ControllerContext(new SessionContext(), route, index);
            // The action is called before rendering; its result is not used.
            index.InProgressIndex();
            // Renders the index page with a null model, with the named-partial engine as the only
            // view engine.
            string page = WithViewEngine(new NamedPartialEngine(), () => Render(index, "~/Views/ReportBuild/InProgressIndex.cshtml", null));
            // The page includes the column chooser partial.
            Assert.Contains("[partial _ColumnChooser]", page);
            Assert.Contains("class=\"top-level-reports\"", page);
            // The rendered page does not contain "no policy found".
            Assert.DoesNotContain("no policy found", page);

            // Cancelling marks the run CancelPending.
            Assert.Equal("CancelPending", Field(Controller<ReportBuildController>().CancelBuild(running.TaskStatusId), "Status"));
            // A cancel-pending run is no longer listed in progress.
            Assert.Empty(((ReportBuilds.InProgressListViewModel)((ViewResult)Controller<ReportBuildController>().InProgressList(new PagingInfo { PageSize = 15 })).Model).TaskStatuses);
        }

        /// <summary>What the render gives with the engine as MVC's only view engine; the engines are put back after.</summary>
        private static string WithViewEngine(IViewEngine engine, Func<string> render)
        {
            // Copies the registered engines first; without the copy, Clear would empty the only
            // record of them.
            var engines = ViewEngines.Engines.ToList();
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(engine);
            try
            {
                // Exceptions from the render pass through, after the finally has restored the
                // engines.
                return render();
            }
            finally
            {
                ViewEngines.Engines.Clear();
                // Re-adds the engines in their original order, the order MVC asks them in.
                engines.ForEach(ViewEngines.Engines.Add);
            }
        }

        /// <summary>Partials by name, each writing only its name.</summary>
        private class NamedPartialEngine : IViewEngine, IView
        {
            /// <summary>
            /// The name of the partial this instance renders; it is null on the engine itself.
            /// </summary>
            private string _name;
            /// <summary>
            /// Every partial name is found: a new instance carries the name and this engine is
            /// returned as its owner. The cache flag is ignored.
            /// </summary>
            public ViewEngineResult FindPartialView(ControllerContext context, string name, bool useCache) { return new ViewEngineResult(new NamedPartialEngine { _name = name }, this); }
            /// <summary>
            /// Full views are answered the same way, and the master name is ignored.
            /// </summary>
            public ViewEngineResult FindView(ControllerContext context, string name, string master, bool useCache) { return FindPartialView(context, name, useCache); }
            /// <summary>
            /// Nothing to release.
            /// </summary>
            public void ReleaseView(ControllerContext context, IView view) { }
            /// <summary>
            /// Writes the partial's name in brackets instead of its markup.
            /// </summary>
            public void Render(ViewContext context, TextWriter writer) { writer.Write("[partial " + _name + "]"); }
        }

        private List<Group> TopLevelGroups()
        {
            // Parent id 0 asks for the top-level groups.
            return (List<Group>)((PartialViewResult)Controller<GroupsController>().ChildList(0)).Model;
        }

        [Fact]
        public void GroupIsCreatedRenamedAndDeleted()
        {
            // A new top-level user group.
            Controller<GroupsController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupViewModel { Group = new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupListItemViewModel { Name = "Staff", Type = PAGroupMembershipType.User } });
            int id = TopLevelGroups().Single(g => g.Name == "Staff").GroupId;

            // Editing by the group's id renames it.
            Controller<GroupsController>().Edit(new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupViewModel { Group = new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupListItemViewModel { GroupId = id, Name = "Staff floor 2", Type = PAGroupMembershipType.User } });
            Assert.Equal(new[] { "Staff floor 2" }, TopLevelGroups().Select(g => g.Name));
            Assert.Equal("Staff floor 2", ((BrareTra.RALNOTEC.Web.ViewModels.Group.GroupViewModel)((ViewResult)Controller<GroupsController>().Edit(id)).Model).Group.Name);

            // After the delete, there are no top-level groups.
            Controller<GroupsController>().Delete(id);
            Assert.Empty(TopLevelGroups());
        }

        [Fact]
        public void UserIsAddedToAGroupAndRemovedOnTheChangeMembersPage()
        {
            int userId = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            Controller<GroupsController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupViewModel { Group = new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupListItemViewModel { Name = "Staff", Type = PAGroupMembershipType.User } });
            int groupId = TopLevelGroups().Single().GroupId;
            // The ChangeMembers page's row for this user, giving whether it is ticked.
            Func<IEnumerable<bool>> checkedRows = () => ((BrareTra.RALNOTEC.Web.ViewModels.Group.GroupWebGridPage)((ViewResult)Controller<GroupsController>().ChangeMembers(new PagingInfo(), new BrareTra.RALNOTEC.Web.ViewModels.Group.MemberSearchCriteria(), groupId)).Model).Items
                .Cast<BrareTra.RALNOTEC.Web.ViewModels.Group.GroupMemberRow>().Where(r => r.ObjectId == userId).Select(r => r.Checked);
            // The group's member list, ten a page.
            Func<ActionResult> members = () => Controller<GroupsController>().Members(new PagingInfo { PageSize = 10 }, new BrareTra.RALNOTEC.Web.ViewModels.Group.MemberSearchCriteria(), groupId);

            // The user starts unticked.
            Assert.Equal(new[] { false }, checkedRows());
            // the page's form: the checked user joins the group
            Controller<GroupsController>().ChangeMembers(groupId, null, new List<int> { userId });
            // The user now shows ticked.
            Assert.Equal(new[] { true }, checkedRows());
            // The member list holds this user.
            Assert.Equal(new[] { userId }, ((BrareTra.RALNOTEC.Web.ViewModels.Group.MemberListViewModel)((PartialViewResult)members()).Model).MembershipItems.Cast<User>().Select(u => u.UserId));
            // The group service lists the membership.
            Assert.Equal(new[] { groupId }, _kernel.Get<IGroupService>().ListMembershipsForUser(userId).Select(g => g.GroupId));

            // unchecked, the user leaves it
            Controller<GroupsController>().ChangeMembers(groupId, null, null);
            // With no members, the member list shows the empty-form partial.
            Assert.Equal("_NoMemberForm", ((PartialViewResult)members()).ViewName);
        }

        /// <summary>
        /// Creates a group under a parent and finds its id by name in the parent's child list. Two
        /// groups with the same name under one parent would make Single throw.
        /// </summary>
        private int CreateGroup(string name, PAGroupMembershipType type, int parentGroupId)
        {
            Controller<GroupsController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupViewModel { Group = new BrareTra.RALNOTEC.Web.ViewModels.Group.GroupListItemViewModel { Name = name, Type = type, ParentGroupId = parentGroupId } });
            return ((List<Group>)((PartialViewResult)Controller<GroupsController>().ChildList(parentGroupId)).Model).Single(g => g.Name == name).GroupId;
        }

        [Fact]
        public void SubGroupIsManagedUnderItsParentAndDeletedWithItsMembers()
        {
            int staff = CreateGroup("Staff", PAGroupMembershipType.User, 0);
            // A subgroup of Staff.
            int floor = CreateGroup("Floor 2", PAGroupMembershipType.User, staff);
            int userId = (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = "jsmith" }), "UserId");
            // The user joins the subgroup.
            Controller<GroupsController>().AddMember(userId, floor);

            var manage = (BrareTra.RALNOTEC.Web.ViewModels.Group.ManageGroupsViewModel)((ViewResult)Controller<GroupsController>().Manage(floor)).Model;
            // The manage page's group carries Staff as its parent id.
            Assert.Equal(staff, manage.Group.ParentGroupId);
            Assert.Equal(new[] { "Floor 2" }, manage.Group.Children.Select(g => g.Name));
            // a group further down: the tree from the top group down to it
            int desk = CreateGroup("Desk 4", PAGroupMembershipType.User, floor);
            manage = (BrareTra.RALNOTEC.Web.ViewModels.Group.ManageGroupsViewModel)((ViewResult)Controller<GroupsController>().Manage(desk)).Model;
            // For a group two levels down, the manage page starts its tree at the top group.
            Assert.Equal("Staff", manage.Group.Name);
            Assert.Equal(new[] { "Floor 2" }, manage.Group.Children.Select(g => g.Name));
            // The tree runs from the top group down to the group asked for.
            Assert.Equal(new[] { "Desk 4" }, manage.Group.Children.Single().Children.Select(g => g.Name));

            // Deleting the top group removes its subgroups.
            Controller<GroupsController>().Delete(staff);
            Assert.Empty(TopLevelGroups());
            // The user's membership went with the subgroup.
            Assert.Empty(_kernel.Get<IGroupService>().ListMembershipsForUser(userId));
        }

        [Fact]
        public void PrinterIsAddedToAPrinterGroup()
        {
            // Printer 7, with a share path as its port.
            _database.Execute(@"INSERT INTO Printer (DeviceId, Name, Host, Port) VALUES (7, 'Floor 2 laser', 'print01', '\\print01\laser')");
            // A printer group at the top level.
            int printers = CreateGroup("Floor 2", PAGroupMembershipType.Printer, 0);

            // Adds printer 7 as a member by its id.
            Controller<GroupsController>().AddMember(7, printers);

            var members = (BrareTra.RALNOTEC.Web.ViewModels.Group.MemberListViewModel)((PartialViewResult)Controller<GroupsController>().Members(new PagingInfo { PageSize = 10 }, new BrareTra.RALNOTEC.Web.ViewModels.Group.MemberSearchCriteria(), printers)).Model;
            // The member list holds printers for a printer group.
            Assert.Equal("Floor 2 laser", members.MembershipItems.Cast<Printer>().Single().Name);
            // The group service lists the printer's membership.
            Assert.Equal(new[] { printers }, _kernel.Get<IGroupService>().ListMembershipsForPrinter(7).Select(g => g.GroupId));
        }

        private int AddPrinter(string name, string host)
        {
            // Creates a printer through the service, which fills in DeviceId.
            var printer = new Printer { Name = name, Host = host };
            _kernel.Get<IPrinterService>().Create(printer);
            return printer.DeviceId;
        }

        private List<PrinterListItem> SearchPrinters(string text)
        {
            // Searches from the first page. -1 is the connection type filter value the Index page
            // starts with; the other numbers are passed as zero.
            return ((Printers.IndexViewModel)((ViewResult)Controller<PrinterController>().Search(new PagingInfo(), text, 0, -1, 0, 0, 0)).Model).Printers;
        }

        [Fact]
        public void PrintersAreListedByNameAndFoundByHost()
        {
            AddPrinter("Floor2", "ps1");
            AddPrinter("Annex", "ps2");

            // Listed by name.
            Assert.Equal(new[] { "Annex", "Floor2" }, SearchPrinters("").Select(p => p.Name));
            // "PS1" finds the printer on host ps1, so host search ignores case.
            Assert.Equal("Floor2", SearchPrinters("PS1").Single().Name);
        }

        [Fact]
        public void PrinterConnectionSettingsAreEdited()
        {
            int id = AddPrinter("Floor2", "ps1");
            var edit = (Printers.EditViewModel)((ViewResult)Controller<PrinterController>().Edit(id)).Model;
            Assert.Equal("Floor2", edit.Name);

            edit.ConnectionSettings.Host = "ps9";
            edit.ConnectionSettings.MACAddress = "00-11-22-33-44-55";
            // Only the connection settings are posted, for printer id.
            Controller<PrinterController>().EditConnectionSettings(edit.ConnectionSettings, id);

            var saved = _kernel.Get<IPrinterService>().GetPrinterById(id);
            Assert.Equal("ps9", saved.Host);
            Assert.Equal("00-11-22-33-44-55", saved.MACAddress);
            // The name is left as it was.
            Assert.Equal("Floor2", saved.Name);
        }

        [Fact]
        public void ClientSettingIsSavedInPlace()
        {
            // The inline save answers the saved value as text.
            Assert.Equal("120", ((ContentResult)Controller<ClientSettingsController>().UpdateInline(0, "BatchTimeout", "120")).Content);

            Assert.Equal(120, _kernel.Get<ISettingsService>().GetClientSettings().BatchTimeout);
            // Edit(null) shows the settings for all computers.
            Assert.Equal(120, ((ClientSettingsViewModel)((ViewResult)Controller<ClientSettingsController>().Edit(null)).Model).BatchTimeout);

            // A boolean setting saved from its text.
            Controller<ClientSettingsController>().UpdateInline(0, "WaitForPageCount", "true");
            Assert.True(((ClientSettingsViewModel)((ViewResult)Controller<ClientSettingsController>().Edit(null)).Model).WaitForPageCount);
        }

        [Fact]
        public void ClientAutoUpdateIsSetAndTheClientDownloadGoesToItsAddress()
        {
            // An update window from 22:00 to 05:00 the next morning, with a download address.
            Assert.True((bool)Field(Controller<ClientSettingsController>().ChangeAutoUpdateDownload(new AutoUpdateSettingsViewModel { Enabled = true, FromDate = DateTime.Today.AddHours(22), ToDate = DateTime.Today.AddHours(5), DownloadUrl = "http://dl.example/client.msi" }), "success"));
            // The answer is the new time formatted "yyyy-MM-dd HH:mm". Skipping its first 11
            // characters, the date and the space, leaves "21:00".
            Assert.Equal("21:00", ((ContentResult)Controller<ClientSettingsController>().UpdateAutoUpdateInline(0, "FromDate", DateTime.Today.AddHours(21).ToString("yyyy-MM-dd HH:mm"))).Content.Substring(11));

            var stored = _kernel.Get<ISettingsService>().GetAutoUpdateSettings();
            // Only the hours are stored: 21 and 5.
            Assert.Equal((21, 5), (stored.FromHours, stored.ToHours));
            // Downloading the client redirects to the stored address.
            Assert.Equal("http://dl.example/client.msi", ((RedirectResult)Controller<ClientSettingsController>().DownloadClient()).Url);
        }

        [Fact]
        public void ClientSettingsIndexLeadsToTheSettingsPage()
        {
            // Index redirects to Edit.
            Assert.Equal("Edit", ((RedirectToRouteResult)Controller<ClientSettingsController>().Index()).RouteValues["action"]);
        }

        [Fact]
        public void ClientSettingsAreSavedForAComputer()
        {
            var computers = _kernel.Get<IComputerService>();
            // Registers a computer with its name and client version.
            computers.AddUpdate("LAB-PC", "7.1");
            int id = computers.Get("LAB-PC").ComputerId;

            Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(ClientSettingsController).Assembly).Exists("~/Views/ClientSettings/Edit.cshtml"));
            // Edit with an id shows that computer's settings.
            Assert.Equal("LAB-PC", ((ClientSettingsViewModel)((ViewResult)Controller<ClientSettingsController>().Edit(id)).Model).ClientName);
            // The form posts the authentication option by name.
            Assert.IsType<RedirectToRouteResult>(Controller<ClientSettingsController>().Edit(id, new FormCollection { { "ClientName", "LAB-PC" }, { "ClientAuthenticate", "PINCode" } }));

            // The computer's authentication option is stored.
            Assert.Equal(PAAuthenticationOption.PINCode, _kernel.Get<ISettingsService>().GetAuthOptionForComputer("LAB-PC"));
        }

        [Fact]
        public void ComputerIsEditedOnlyWithAClientsAuthenticationOption()
        {
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var computers = _kernel.Get<IComputerService>();
            computers.AddUpdate("LAB-PC", "7.1");
            int id = computers.Get("LAB-PC").ComputerId;

            // A computer is edited with a client authentication option and auto update off.
            Assert.True((bool)Field(Controller<ClientSettingsController>().EditComputer(new ComputerViewModel { ComputerId = id, AuthOption = (int)PAAuthenticationOption.CardReader, DisableAutoUpdate = true }), "success"));
            var stored = computers.Get(id);
            // Name, option, auto-update flag and the signed-in user as modifier are stored.
            Assert.Equal(new object[] { "LAB-PC", PAAuthenticationOption.CardReader, true, "admin" }, new object[] { stored.Name, stored.AuthOption, stored.DisableAutoUpdate, stored.UserModified });

            // a web login's way is no client's option: refused, nothing stored
            Assert.False((bool)Field(Controller<ClientSettingsController>().EditComputer(new ComputerViewModel { ComputerId = id, AuthOption = (int)PAAuthenticationOption.LDAP }), "success"));
            // The refused edit left the card reader option.
            Assert.Equal(PAAuthenticationOption.CardReader, computers.Get(id).AuthOption);
        }

        [Fact]
        public void ComputersAreEditedTogetherUpToTheFirstRefused()
        {
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var computers = _kernel.Get<IComputerService>();
            computers.AddUpdate("LAB-PC", "7.1");
            computers.AddUpdate("DESK-PC", "7.1");
            var ids = new List<int> { computers.Get("LAB-PC").ComputerId, computers.Get("DESK-PC").ComputerId };

            // Both computers are set to PIN code. A disconnected option of -1 is passed with it.
            Controller<ClientSettingsController>().EditComputers(ids, new ComputerViewModel { AuthOption = (int)PAAuthenticationOption.PINCode, DisconnectedOption = -1 });
            // Both computers took the option.
            Assert.Equal("PINCode PINCode", string.Join(" ", ids.Select(i => computers.Get(i).AuthOption)));

            // an option that is none stops the batch at its first computer
            var shown = (List<ComputerViewModel>)((PartialViewResult)Controller<ClientSettingsController>().EditComputers(ids, new ComputerViewModel { AuthOption = 99, DisconnectedOption = -1 })).Model;
            // The form is shown for one computer only.
            Assert.Single(shown);
            // Neither computer changed.
            Assert.Equal("PINCode PINCode", string.Join(" ", ids.Select(i => computers.Get(i).AuthOption)));
        }

        [Fact]
        public void OptionsAreAppliedToAllComputers()
        {
            var computers = _kernel.Get<IComputerService>();
            computers.AddUpdate("LAB-PC", "7.1");
            computers.AddUpdate("DESK-PC", "7.1");

            // Options go as their integer values.
            Controller<ClientSettingsController>().ApplyToAllComputers((int)PAAuthenticationOption.CardReader, (int)PADisconnectedOption.IgnoreJobs);
            // Both computers have both options.
            Assert.Equal("CardReader IgnoreJobs CardReader IgnoreJobs", string.Join(" ", new[] { "LAB-PC", "DESK-PC" }.Select(computers.Get).SelectMany(c => new object[] { c.AuthOption, c.DisconnectedOption })));
        }

        [Fact]
        public void ComputersAreListedByNameAndDeleted()
        {
            var computers = _kernel.Get<IComputerService>();
            computers.AddUpdate("LAB-PC", "7.1");
            computers.AddUpdate("DESK-PC", "7.1");
            // The filter "LAB" matches only LAB-PC.
            var listed = (ComputerListViewModel)((PartialViewResult)Controller<ClientSettingsController>().ComputerList("LAB", new PagingInfo())).Model;
            Assert.Equal(new[] { "LAB-PC" }, listed.Computers.Select(c => c.Name));

            // Deleting with a missing id counts only the computer actually deleted.
            Assert.Equal(1, Field(Controller<ClientSettingsController>().DeleteComputers(new List<int> { computers.Get("LAB-PC").ComputerId, 999 }), "count"));
            Assert.Null(computers.Get("LAB-PC"));
            Assert.NotNull(computers.Get("DESK-PC"));
        }

        [Fact]
        public void ClientLogoIsStoredFromItsImageData()
        {
            // The logo is sent as a data URL of base64 image data.
            Controller<ClientSettingsController>().SetClientLogo("data:image/png;base64," + Convert.ToBase64String(new byte[] { 1, 2, 3 }));

            var settings = Controller<ClientSettingsController>();
            var model = (ClientSettingsViewModel)((ViewResult)settings.Edit(null)).Model;
            // The model gives the same data URL back.
            Assert.Equal("data:image/png;base64,AQID", model.ClientLogo.EncodedImageData);
            // the ASP page's logo partial shows it with its upload
            Assert.Contains("<img src=\"data:image/png;base64,AQID\"", RenderPlain(settings, "~/Views/Shared/_Logo.cshtml", model));
        }

        [Fact]
        public void SystemSettingsShowTheStoredLogosAndTheProductsAfterAReset()
        {
            // Stores a report logo from three bytes.
            _kernel.Get<ISettingsService>().UpdateReportLogo(new byte[] { 1, 2, 3 });

            var model = (SystemSettingsViewModel)((ViewResult)Controller<SystemSettingsController>().Edit()).Model;
            // The model shows the stored logo's base64 and says it is not the default.
            Assert.Equal(("AQID", false), (model.ReportLogoEncoded, model.ReportLogoIsDeafult));
            // No email logo was stored.
            Assert.Null(model.EmailLogoEncoded);

            Controller<SystemSettingsController>().ResetReportLogo();
            // After the reset, the report logo is the default.
            Assert.True(((SystemSettingsViewModel)((ViewResult)Controller<SystemSettingsController>().Edit()).Model).ReportLogoIsDeafult);
        }

        [Fact]
        public void PrinterIsAddedWithItsPrintProfile()
        {
            // on a new database the first profile made is offered: the built-in Default is 1
            Controller<PrinterProfileController>().Create(new PrintProfiles.CreateViewModel { Name = "Colour at cost" });
            // The create form offers only profiles made on this database, not Default.
            var form = (Printers.CreateViewModel)((ViewResult)Controller<PrinterController>().Create()).Model;
            Assert.Equal(new[] { "Colour at cost" }, form.PrinterProfiles.Select(p => p.Text));

            form.Name = "Floor3";
            // The made profile is 2, since Default is 1.
            form.PrinterProfileId = 2;
            form.ConnectionSettings.Host = "ps3";
            // Create answers a partial whose model is the new printer.
            var added = (Printer)((PartialViewResult)Controller<PrinterController>().Create(form)).Model;

            var saved = _kernel.Get<IPrinterService>().GetPrinterById(added.DeviceId);
            // Name, profile and host are stored.
            Assert.Equal(new object[] { "Floor3", 2, "ps3" }, new object[] { saved.Name, saved.PrintProfileId, saved.Host });
        }

        [Fact]
        public void PrinterLogicalPrintersListIsShownEmpty()
        {
            var printers = Controller<PrinterController>();
            // Printer 7's logical printers.
            var list = (PartialViewResult)printers.LogicalPrintersList(7);
            // The list's view renders the empty message.
            Assert.Contains("No logical printers.", RenderPlain(printers, "~/Views/Printer/" + list.ViewName + ".cshtml", list.Model));
        }

        [Fact]
        public void PrintersPageFiltersByTheProfilesButTheDefault()
        {
            // Profile 2 beside Default.
            _database.Execute("INSERT INTO PrintProfile (PrintProfileId, Name) VALUES (2, 'Colour at cost')");
            var page = (Printers.IndexViewModel)((ViewResult)Controller<PrinterController>().Index()).Model;
            // The profile filter offers only profile 2. The search term starts empty and the
            // connection filter at -1.
            Assert.Equal(new object[] { "2", "", -1 }, new object[] { page.PrinterProfile.Single().Value, page.SearchPagingInfo.Term, page.ConnectionTypeFilter });
        }

        [Fact]
        public void PrinterAlreadyStoredOrOnABadShareIsNotAdded()
        {
            // An existing printer on host ps3.
            AddPrinter("Floor3", "ps3");
            // Each attempt is a fresh controller posting the create form, and it answers the
            // form's error message.
            Func<string, string, string> create = (host, port) =>
            {
                var printers = Controller<PrinterController>();
                var form = (Printers.CreateViewModel)((ViewResult)printers.Create()).Model;
                // The same name in other letter case.
                form.Name = "FLOOR3";
                form.ConnectionSettings.Host = host;
                form.ConnectionSettings.Port = port;
                // The form comes back for correction.
                Assert.Equal("_CreateModal", ((PartialViewResult)printers.Create(form)).ViewName);
                // The error is held under the "ValidateResult" key.
                return printers.ModelState["ValidateResult"].Errors.Single().ErrorMessage;
            };

            // A printer on the same host is reported as already stored.
            Assert.Contains("A printer with this information exists in the database", create("ps3", "IP_10.0.0.3"));
            // A share path with a space in its host is refused.
            Assert.Contains("The share path is not valid", create("ps4", @"\\bad host\floor3"));
            // Neither attempt added a printer.
            Assert.Equal("1", _database.Query("SELECT COUNT(*) FROM Printer"));
        }

        [Fact]
        public void PrintersAreChangedAndDeletedInBulk()
        {
            // Profile 2, for the bulk update to set.
            _database.Execute("INSERT INTO PrintProfile (PrintProfileId, Name) VALUES (2, 'Colour at cost')");
            // Two printers on one host and one on another.
            int floor2 = AddPrinter("Floor2", "ps1"), floor3 = AddPrinter("Floor3", "ps1"), lobby = AddPrinter("Lobby", "ps2");
            var printers = _kernel.Get<IPrinterService>();

            // Printer ids go comma-separated, not as JSON.
            Controller<PrinterController>().BulkPrinterUpdate(new Printers.BulkPrinterUpdateViewModel { SerializedPrinterIdList = floor2 + "," + floor3, NewPrinterProfile = 2, Model = "HP M402" });
            // Both listed printers take the profile and the model; the third keeps profile 0.
            Assert.Equal(new object[] { 2, "HP M402", 2, 0 }, new object[] { printers.GetPrinterById(floor2).PrintProfileId, printers.GetPrinterById(floor3).ManufacturerModel, printers.GetPrinterById(floor3).PrintProfileId, printers.GetPrinterById(lobby).PrintProfileId });

            // The bulk delete answers how many printers it deleted.
            var deleted = (Printers.BulkPrinterDeleteViewModel)((PartialViewResult)Controller<PrinterController>().BulkPrinterDelete(new Printers.BulkPrinterDeleteViewModel { SerializedPrinterIdList = floor2 + "," + floor3 })).Model;
            Assert.Equal(2, deleted.CountPrintersDeleted);
            // Only the printer not listed remains.
            Assert.Equal(new[] { "Lobby" }, SearchPrinters("").Select(p => p.Name));
            // a post without the page's token is refused
            Assert.ThrowsAny<HttpException>(() => PostWithoutToken<PrinterController>("BulkPrinterUpdate"));
            // The bulk delete also refuses a post without the token.
            Assert.ThrowsAny<HttpException>(() => PostWithoutToken<PrinterController>("BulkPrinterDelete"));
        }

        [Fact]
        public void PrinterMatchRulesAreStoredAndMergeTheReportedPrintersTheyMatch()
        {
            // A printer and one whose name extends it, on the same host.
            int floor2 = AddPrinter("Floor2", "ps1"), copy = AddPrinter("Floor2 (copy 1)", "ps1");
            // A printer the match does not cover.
            AddPrinter("Lobby", "ps1");

            // Saves match rules for Floor2, with auto merge.
            Controller<PrinterController>().EditPrinterMatchSettings(new Printers.PrinterMatchViewModel { DeviceMatch = "floor2*", HostMatch = "ps1" }, floor2, runAutoMerge: true);

            var shown = (Printers.EditViewModel)((PartialViewResult)Controller<PrinterController>().EditPrinterMatchSettings(floor2)).Model;
            // The rules are shown as saved.
            Assert.Equal(("floor2*", "ps1"), (shown.PrinterMatch.DeviceMatch, shown.PrinterMatch.HostMatch));
            // The printer the name rule matched was merged away.
            Assert.Null(_kernel.Get<IPrinterService>().GetPrinterById(copy));
            // Floor2 and Lobby remain.
            Assert.Equal(new[] { "Floor2", "Lobby" }, SearchPrinters("").Select(p => p.Name));
        }

        [Fact]
        public void TwoPrintersAreMergedAfterTheirMatchIsShown()
        {
            // Two printers with the same name on different hosts.
            int floor2 = AddPrinter("Floor2", "ps1"), copy = AddPrinter("Floor2", "ps2");

            // Without confirmation, the post only reports the match; the second printer is still
            // stored.
            var asked = (Printers.BulkPrinterMergeViewModel)((PartialViewResult)Controller<PrinterController>().MergePrinterPost(new Printers.BulkPrinterMergeViewModel { SelectedPrinters = new[] { floor2, copy } })).Model;
            Assert.Equal(50, asked.PercentMatch);
            Assert.NotNull(_kernel.Get<IPrinterService>().GetPrinterById(copy));

            // Confirmed, the merge completes.
            Assert.Equal("_MergePrinterComplete", ((PartialViewResult)Controller<PrinterController>().MergePrinterPost(new Printers.BulkPrinterMergeViewModel { SelectedPrinters = new[] { floor2, copy }, ConfirmMerge = true })).ViewName);
            // Only the first printer remains.
            Assert.Equal(new[] { floor2 }, SearchPrinters("").Select(p => p.DeviceId));
            // The kept printer's match rules are its own name and host.
            Assert.Equal(("Floor2", "ps1"), (_kernel.Get<IPrinterService>().GetPrinterById(floor2).PrinterMatch.DeviceMatch, _kernel.Get<IPrinterService>().GetPrinterById(floor2).PrinterMatch.HostMatch));
        }

        [Fact]
        public void PrinterColourMatchingQualityIsSavedInPlace()
        {
            int id = AddPrinter("Floor2", "ps1");

            // The inline answer carries the new quality.
            Assert.Equal(20, Field(Controller<PrinterController>().UpdateInline(id, "EnhancedColorMatching", "20"), "ColorMatchingQuality"));
            Assert.Equal(20, _kernel.Get<IPrinterService>().GetPrinterById(id).EnhancedColorMatchingQuality);
        }

        [Fact]
        public void PrintersAreOfferedAsTheirNameIsTyped()
        {
            int floor2 = AddPrinter("Floor2", "ps1");
            AddPrinter("Lobby", "ps2");

            // The typed text "floor" offers matching printers; the all-printers option comes first
            // with id -1.
            var offered = (List<Printers.TypeaheadListItemViewModel>)((JsonResult)Controller<PrinterController>().TypeaheadPrinters("floor", includeAllOption: true)).Data;
            Assert.Equal(new[] { -1, floor2 }, offered.Select(p => p.Id));
            // The offered printer's display name starts with its name.
            Assert.StartsWith("Floor2", offered[1].DisplayName);
        }

        [Fact]
        public void PrinterIsDeleted()
        {
            int id = AddPrinter("Floor2", "ps1");

            // Delete answers the deleted printer's details.
            Assert.Equal("Floor2", ((Printers.EditViewModel)((PartialViewResult)Controller<PrinterController>().Delete(id)).Model).Name);
            Assert.Null(_kernel.Get<IPrinterService>().GetPrinterById(id));
        }

        [Fact]
        public void StoredJobExportIsRunNowByTheTaskRunnersSchedule()
        {
            // A delimited file export to the temp folder, with one column.
            var exporter = new BrareTra.RALNOTEC.JobExport.JobStringDelimitedFileExporter
            {
                Name = "Monthly jobs",
                SearchCriteria = new JobSearchCriteria(),
                Columns = new List<BrareTra.RALNOTEC.JobExport.JobExportColumn> { new BrareTra.RALNOTEC.JobExport.JobExportColumn { ColumnKey = "UserName", DisplayName = "User" } },
                DateFormat = "yyyy-MM-dd",
                TimeFormat = "HH:mm",
                FieldDelimiter = ",",
                Destination = new BrareTra.RALNOTEC.ImportExport.FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            // The export is stored as a task.
            Assert.True(_kernel.Get<BrareTra.RALNOTEC.JobExport.IJobExportService>().Create(exporter).Success);

            // Starting the export schedules it now.
            var started = (PartialViewResult)Controller<JobExportController>().ExportStart(exporter.TaskId);

            // The run waits for the task runner.
            Assert.Equal(PATaskState.WaitingToRun, ((PATaskStatus)started.Model).State);
            // The schedule is due now.
            Assert.Contains(_kernel.Get<IPATaskService>().GetPendingSchedules(DateTime.Now), s => s.TaskId == exporter.TaskId);
        }

        [Fact]
        public void RunningJobExportIsAskedToStop()
        {
            var exporter = new BrareTra.RALNOTEC.JobExport.JobXmlFileExporter
            {
                Name = "Jobs as XML",
                SearchCriteria = new JobSearchCriteria(),
                Columns = new List<BrareTra.RALNOTEC.JobExport.JobExportColumn> { new BrareTra.RALNOTEC.JobExport.JobExportColumn { ColumnKey = "UserName", DisplayName = "User" } },
                DateFormat = "yyyy-MM-dd",
                TimeFormat = "HH:mm",
                Destination = new BrareTra.RALNOTEC.ImportExport.FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            // An XML export stored as a task.
            _kernel.Get<BrareTra.RALNOTEC.JobExport.IJobExportService>().Create(exporter);
            // A running status for the export.
            var run = new PATaskStatus { TaskId = exporter.TaskId, Name = exporter.Name, TaskClass = exporter.TaskClass, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            _kernel.Get<IPATaskService>().CreateStatus(run);

            // Stopping names the task and its run.
            var shown = (PartialViewResult)Controller<JobExportController>().ExportStop(exporter.TaskId, run.TaskStatusId);

            // The run is asked to stop: its state is CancelPending.
            Assert.Equal(PATaskState.CancelPending, ((PATaskStatus)shown.Model).State);
        }

        [Fact]
        public void RuleCreatedOnTheRulesScreenIsAppliedToAMatchingJob()
        {
            var rules = Controller<RuleController>();
            // A rule matching the computer name LAB-PC, with two actions: no hold, and a message
            // shown before going on.
            rules.Create(new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleViewModel
            {
                Name = "Lab prints at once", RuleOrder = 1, Enabled = true,
                Conditions = new List<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel { ConditionType = BrareTra.RALNOTEC.Rules.RuleConditionType.ComputerName, Operator = RuleOperatorType.Is, StringToMatch = "LAB-PC" } },
                Actions = new List<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleActionViewModel>
                {
                    new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleActionViewModel { ActionType = BrareTra.RALNOTEC.Rules.RuleActionType.DoNotHold },
                    new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleActionViewModel { ActionType = BrareTra.RALNOTEC.Rules.RuleActionType.DisplayMessageAndContinue, Title = "Lab", Message = "Collect it at the lab desk" }
                }
            });

            // The rule list shows the new rule.
            var listed = (List<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleListItem>)((PartialViewResult)rules.RuleList(new PagingInfo())).Model;
            Assert.Equal(new[] { "Lab prints at once" }, listed.Select(r => r.Name));
            var engine = _kernel.Get<BrareTra.RALNOTEC.Rules.IRuleService>();
            // Rules run over the stages from job start to job save.
            var applied = engine.ProcessRulesForJob(new JobSubmission { ComputerName = "LAB-PC" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // The rule stops the secure hold.
            Assert.True(applied.IgnoreSecureHold);
            // The message is passed on.
            Assert.Equal(new[] { "Collect it at the lab desk" }, applied.Messages.Select(m => m.Message));
            // Another computer is not matched.
            Assert.False(engine.ProcessRulesForJob(new JobSubmission { ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);

            // deleted on the screen, the rule no longer applies
            rules.Delete(listed[0].RuleID);
            // The delete removed the rule.
            Assert.Empty(engine.GetRules());
            // The rule no longer applies.
            Assert.False(engine.ProcessRulesForJob(new JobSubmission { ComputerName = "LAB-PC" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
        }

        [Fact]
        public void RuleWithoutAnActionIsRefusedOnTheRulesScreen()
        {
            var rules = Controller<RuleController>();
            // A rule with a condition and no actions.
            var shown = (ViewResult)rules.Create(new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleViewModel
            {
                Name = "No action", RuleOrder = 1, Enabled = true,
                Conditions = new List<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel> { new BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel { ConditionType = BrareTra.RALNOTEC.Rules.RuleConditionType.ComputerName, Operator = RuleOperatorType.Is, StringToMatch = "LAB-PC" } }
            });

            // The model is marked invalid.
            Assert.False(rules.ModelState.IsValid);
            // The create partial comes back.
            Assert.Equal("~/Views/Rule/_Create.cshtml", shown.ViewName);
            // No rule was stored.
            Assert.Empty(_kernel.Get<BrareTra.RALNOTEC.Rules.IRuleService>().GetRules());
        }

        private int StoredCustomFieldImport()
        {
            // A CSV import of values into field 1 from the temp folder.
            var import = new BrareTra.RALNOTEC.CustomFieldImportExport.GenericCSVCustomFieldValuesFileImporter
            {
                Name = "Projects in",
                FieldId = 1,
                Source = new BrareTra.RALNOTEC.ImportExport.FileImportSourceNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(import);
            // The stored import's task id.
            return import.TaskId;
        }

        private CustomFieldImportExportController CustomFieldImports()
        {
            // the signed-in "admin", an administrator (the inline edits check the user's policy)
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // Inserts admin only if absent, so calling this helper twice in a test adds no
            // duplicate.
            _database.Execute("INSERT INTO User (UserName, NetworkName, IsActive, DateModified, SecurityProfileId) SELECT 'admin', 'admin', 1, CURRENT_TIMESTAMP, 1 WHERE NOT EXISTS (SELECT 1 FROM User WHERE NetworkName = 'admin')");
            var imports = Controller<CustomFieldImportExportController>();
            // The actions need a UrlHelper; an empty route collection is enough.
            imports.Url = new UrlHelper(imports.ControllerContext.RequestContext, new RouteCollection());
            return imports;
        }

        [Fact]
        public void StoredCustomFieldImportIsRunNowByTheTaskRunnersSchedule()
        {
            // An import is stored first.
            int importId = StoredCustomFieldImport();

            // Starting the import shows the status page.
            var started = (ViewResult)CustomFieldImports().ImportStart(importId);

            Assert.Equal("AjaxOperationStart", started.ViewName);
            // The import's schedule is due now.
            Assert.Contains(_kernel.Get<IPATaskService>().GetPendingSchedules(DateTime.Now), s => s.TaskId == importId);
        }

        [Fact]
        public void CustomFieldImportStatusShowsItsLatestRun()
        {
            int importId = StoredCustomFieldImport();
            // A running status for the import.
            var run = new PATaskStatus { TaskId = importId, Name = "Projects in", TaskClass = PATaskClass.CustomFieldImport, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            _kernel.Get<IPATaskService>().CreateStatus(run);

            // The status page shows the run and its task.
            var shown = (AjaxOperationStatusOptions)((ViewResult)CustomFieldImports().ImportStatus(importId)).Model;

            Assert.Equal(run.TaskStatusId, shown.TaskStatusId);
            Assert.Equal("Projects in", shown.TaskDefinition.Name);
        }

        [Fact]
        public void CustomFieldExportToADownloadIsDownloadedFromTheExportList()
        {
            // A unique payload folder for this test.
            string payload = Path.Combine(Path.GetTempPath(), "braretra-cfdownload-" + Guid.NewGuid().ToString("N"));
            // Stores task settings that point the working and payload folders at it.
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = new TaskSettings { WorkingFolderPath = payload, PayloadDirectoryPath = payload } });
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            // The cache picks up the new folders.
            CachedSettings.RefreshSettings();
            var field = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };
            // A field to export.
            new CustomFieldService().CreateField(field);
            // An export to a download, not a folder.
            var export = new BrareTra.RALNOTEC.CustomFieldImportExport.PA7CustomFieldValuesFileExporter { Name = "Projects out", FieldId = field.FieldId, Destination = new BrareTra.RALNOTEC.ImportExport.FileExportDestinationDownload() };
            var tasks = _kernel.Get<IPATaskService>();
            tasks.CreateTemporaryTask(export);
            var run = new PATaskStatus { TaskId = export.TaskId, Name = "Projects out", TaskClass = PATaskClass.CustomFieldExport, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            // A run for the export, so the task writes under its status id.
            tasks.CreateStatus(run);
            // The finally removes the payload folder whatever happens.
            try
            {
                // the task runner's run keeps the file in the run's payload folder
                string data = Path.Combine(payload, run.TaskStatusId.ToString());
                // The run's payload folder.
                Directory.CreateDirectory(data);
                Directory.CreateDirectory(Path.Combine(payload, "work"));
                // Runs the export with a work folder and the run's folder.
                Assert.Equal(PATaskResultState.Success, tasks.GetTask(export.TaskId).ExecuteAsync(new TaskConcierge(Path.Combine(payload, "work"), data)).Result.State);

                // Downloading serves the export's file.
                var file = (FilePathResult)CustomFieldImports().Download(export.TaskId);

                // The file is named for the task, in the run's folder.
                Assert.Equal(Path.Combine(data, export.TaskId + ".csv"), file.FileName);
            }
            finally
            {
                // Removes the payload folder and all the export made.
                Directory.Delete(payload, true);
            }
        }

        [Fact]
        public void StoredJobMergeExportIsRunNowByTheTaskRunnersSchedule()
        {
            // A merge export with a merge code, to the temp folder.
            var export = new BrareTra.RALNOTEC.JobMerge.JobMergeExporter
            {
                Name = "Merge to head office",
                MergeCode = "BR1",
                Destination = new BrareTra.RALNOTEC.ImportExport.FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(export);

            // Starting shows the status page.
            var started = (ViewResult)Controller<JobMergeController>().ExportStart(export.TaskId);

            Assert.Equal("AjaxOperationStart", started.ViewName);
            // The export's schedule is due now.
            Assert.Contains(_kernel.Get<IPATaskService>().GetPendingSchedules(DateTime.Now), s => s.TaskId == export.TaskId);
        }

        [Fact]
        public void JobMergeImportStatusShowsItsLatestRun()
        {
            // A merge import from the temp folder.
            var import = new BrareTra.RALNOTEC.JobMerge.JobMergeImporter
            {
                Name = "Merge from branch 1",
                Source = new BrareTra.RALNOTEC.ImportExport.FileImportSourceNetworkFolder { UNCPath = Path.GetTempPath() },
            };
            _kernel.Get<IPATaskService>().CreateTemporaryTask(import);
            // A running status for the import.
            var run = new PATaskStatus { TaskId = import.TaskId, Name = import.Name, TaskClass = PATaskClass.JobMergeImport, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            _kernel.Get<IPATaskService>().CreateStatus(run);

            // The status page shows the run and its task.
            var shown = (AjaxOperationStatusOptions)((ViewResult)Controller<JobMergeController>().ImportStatus(import.TaskId, null)).Model;

            Assert.Equal(run.TaskStatusId, shown.TaskStatusId);
            Assert.Equal("Merge from branch 1", shown.TaskDefinition.Name);
        }
    }

    /// <summary>
    /// A fresh database made from the shipped schema, where the test config's connection string
    /// points (|DataDirectory|); removed on Dispose.
    /// </summary>
    internal sealed class SchemaDatabase : IDisposable
    {
        /// <summary>
        /// Each database gets its own temp folder, so tests never share a file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-" + Guid.NewGuid().ToString("N"));

        // The test config as the run began. Under Mono the site's first use of System.Web (its
        // settings cache) turns the whole run's configuration to System.Web's, which lacks the
        // tests' connection string; each test starts again on the test config.
        private static readonly FieldInfo ConfigSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Static initialisers run in the order written, so this one runs after ConfigSystem is
        /// set. If it ran first it would read null.
        /// </summary>
        private static readonly object TestConfig = ConfigSystem?.GetValue(null);

        public SchemaDatabase()
        {
            // Restores the test configuration before the database folder is made and used.
            UseTestConfig();
            Directory.CreateDirectory(_folder);
            // The trailing separator is added so a path joined after |DataDirectory| lands inside
            // the folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            // Builds the schema from the script shipped beside the tests.
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));
        }

        /// <summary>The test config again, after the site's settings cache turned it to System.Web's.</summary>
        public static void UseTestConfig()
        {
            // Does nothing when the field was not found.
            if (ConfigSystem != null)
                ConfigSystem.SetValue(null, TestConfig);
        }

        public void Execute(string sql, params SQLiteParameter[] parameters)
        {
            // Opens a new connection for each call. SQLite makes the file on the first open.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Parameters are optional. The SQL can hold several statements, and all of
                    // them run.
                    command.Parameters.AddRange(parameters);
                    command.ExecuteNonQuery();
                }
            }
        }

        public string Query(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // ExecuteScalar reads the first column of the first row. No row or a NULL
                    // gives an empty string, and numbers print with '.'.
                    return Convert.ToString(command.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        public void Dispose()
        {
            // Releases pooled connections that hold the file open, or the delete can fail.
            SQLiteConnection.ClearAllPools();
            // Deletes the folder and the database in it.
            Directory.Delete(_folder, true);
        }
    }
}
