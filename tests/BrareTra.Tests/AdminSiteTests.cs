/*
 * Tests the admin web site's controllers without a web server. Each test gets a new schema
 * database and a Ninject kernel loaded with the site's data-layer and business-service modules,
 * and controllers come either from that kernel or from plain constructors. A hand-built
 * HttpContextBase replaces the real request and carries either no user or a forms-ticket user made
 * by SignedIn. Authorize runs the controller's authorization attribute against that context the
 * way MVC would before an action, so a test can check access apart from calling the action.
 * Several tests set the static hooks DataLayerFactory.UserService and CachedSettings before
 * building a controller, because controllers reach users and settings through them.
 */
using System;
using System.Collections;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using License = BrareTra.RALNOTEC.Licensing.License;
using ValidateResult = BrareTra.RALNOTEC.Models.ValidateResult;
using BrareTra.RALNOTEC.Web.ViewModels.Authentication;
using BrareTra.RALNOTEC.Web.NinjectPA;
using BrareTra.RALNOTEC.Web.ViewModels.Licensing;
using BrareTra.RALNOTEC.Web.ViewModels.MyAccount;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin web site: its start, log in, home and licence screens; controllers built by a
    /// kernel loaded with the site's modules, on a fresh database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public class AdminSiteTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test starts on its own
        /// database. The Database collection keeps these tests from running in parallel with the
        /// other classes in that collection.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// Empty until the constructor loads the modules; every _kernel.Get below depends on those
        /// bindings.
        /// </summary>
        private readonly IKernel _kernel = new StandardKernel();

        public AdminSiteTests()
        {
            // The data-layer module is loaded before the business-service module. Both receive
            // null as their second argument.
            new PADataLayerNinjectModule().LoadPADataLayerModule(_kernel, null);
            new PABusinessServicesNinjectModule().LoadPABusinessServicesModule(_kernel, null);
        }

        public void Dispose()
        {
            // Releases the test's database; the kernel itself is not disposed.
            _database.Dispose();
        }

        // A request as MVC sees it. (A real HttpContext would switch this test run's configuration
        // to System.Web's, hiding the tests' connection string.)
        private class FakeCache : HttpCachePolicyBase
        {
            /// <summary>
            /// These are no-ops for the cache calls MVC's authorization filter makes when it lets a
            /// request through. The members of HttpCachePolicyBase itself throw
            /// NotImplementedException.
            /// </summary>
            public override void SetProxyMaxAge(TimeSpan delta) { }
            public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
        }

        /// <summary>
        /// Only the cache and the cookie collection are supplied. The login test reads Cookies to
        /// check that no authentication cookie was issued.
        /// </summary>
        private class FakeResponse : HttpResponseBase
        {
            private readonly HttpCachePolicyBase _cache = new FakeCache();
            private readonly HttpCookieCollection _cookies = new HttpCookieCollection();
            public override HttpCachePolicyBase Cache { get { return _cache; } }
            public override HttpCookieCollection Cookies { get { return _cookies; } }
        }

        /// <summary>
        /// A local, unauthenticated GET from the loopback address.
        /// </summary>
        private class FakeRequest : HttpRequestBase
        {
            public override string HttpMethod { get { return "GET"; } }
            public override string UserHostAddress { get { return "127.0.0.1"; } }
            public override bool IsAuthenticated { get { return false; } }
            public override bool IsLocal { get { return true; } }
            // what the view engine's display modes read
            public override HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            public override string UserAgent { get { return ""; } }
            /// <summary>
            /// en-GB reads dates day first, and the model binder test relies on that order.
            /// </summary>
            public override string[] UserLanguages { get; } = { "en-GB" };
            /// <summary>
            /// The capabilities report isMobileDevice as false, so MVC's display modes choose the
            /// default mode rather than a mobile one.
            /// </summary>
            public override HttpBrowserCapabilitiesBase Browser { get; } = new HttpBrowserCapabilitiesWrapper(
                new HttpBrowserCapabilities { Capabilities = new Hashtable { { "isMobileDevice", "false" } } });
        }

        /// <summary>
        /// Items is a real Hashtable because MVC keeps per-request data there. User is settable so
        /// that Request can give each context its own principal.
        /// </summary>
        private class FakeContext : HttpContextBase
        {
            private readonly HttpRequestBase _request = new FakeRequest();
            private readonly HttpResponseBase _response = new FakeResponse();
            private readonly IDictionary _items = new Hashtable();
            public override IPrincipal User { get; set; }
            public override HttpRequestBase Request { get { return _request; } }
            public override HttpResponseBase Response { get { return _response; } }
            public override IDictionary Items { get { return _items; } }
        }

        /// <summary>
        /// Wraps a principal in a fresh context. With null, it uses a GenericIdentity principal
        /// with no roles, so code that reads User never finds null.
        /// </summary>
        private static HttpContextBase Request(IPrincipal user)
        {
            return new FakeContext { User = user ?? new GenericPrincipal(new GenericIdentity(""), new string[0]) };
        }

        /// <summary>A signed-in user as the login cookie carries them.</summary>
        private static IPrincipal SignedIn(string name)
        {
            // A version 1 ticket issued now, valid for one hour, not persistent, with no user
            // data. A FormsIdentity built from it reports the given name as authenticated.
            var ticket = new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddHours(1), false, "");
            return new GenericPrincipal(new FormsIdentity(ticket), new string[0]);
        }

        /// <summary>
        /// Runs the controller class's AuthorizeQUASATOSecurityAttribute instances, including
        /// inherited ones, against a context for the named action. It returns whatever result they
        /// set: null means the request may go on, otherwise it is the redirect or unauthorized
        /// result MVC would return instead of running the action. Attributes placed on the action
        /// method itself are not collected here.
        /// </summary>
        private static ActionResult Authorize(Controller controller, string action, IPrincipal user)
        {
            var context = new ControllerContext(Request(user), new RouteData(), controller);
            // FindAction resolves the action by name for the GET request, so the attribute
            // receives the action's descriptor in its AuthorizationContext.
            var descriptor = new ReflectedControllerDescriptor(controller.GetType()).FindAction(context, action);
            var filterContext = new AuthorizationContext(context, descriptor);
            foreach (var attribute in controller.GetType().GetCustomAttributes(typeof(AuthorizeQUASATOSecurityAttribute), true))
                ((AuthorizeQUASATOSecurityAttribute)attribute).OnAuthorization(filterContext);
            return filterContext.Result;
        }

        [Fact]
        public void HomePageNeedsLoginAndShowsToSignedInUser()
        {
            // With no user, the anonymous principal gets HttpUnauthorizedResult.
            Assert.IsType<HttpUnauthorizedResult>(Authorize(new HomeController(), "Index", null));

            var home = new HomeController();
            // The same filter lets a signed-in user through with a null result, and Index then
            // returns a view.
            Assert.Null(Authorize(home, "Index", SignedIn("admin")));
            Assert.IsType<ViewResult>(home.Index());
        }

        [Fact]
        public void ClientDownloadNeedsNoLogin()
        {
            // The controller is built from the kernel because its constructor takes services.
            // DownloadClient passes the filter with no user at all.
            Assert.Null(Authorize(_kernel.Get<ClientSettingsController>(), "DownloadClient", null));
        }

        [Fact]
        public void LicensingScreenShowsTheTrialTheCoreDecides()
        {
            // EditAsync only needs the licence service, so the second dependency is null.
            var controller = new LicensingController(_kernel.Get<ILicenseService>(), null);

            // EditAsync returns a Task, so .Result waits for it before the view model is read from
            // the ViewResult.
            var model = (LicensingViewModel)((ViewResult)controller.EditAsync().Result).Model;

            Assert.Equal(PALicenseState.Trial, model.LicenseState);
            Assert.True(model.NoLicense);
            // On a new database no licence is stored, so the screen shows a trial. The trial
            // expires TrialDays after today's UTC date, and the service's licence carries the
            // trial document, printer and user limits.
            Assert.Equal(DateTime.UtcNow.Date.AddDays(License.TrialDays), model.DateExpires);
            var license = _kernel.Get<ILicenseService>().GetLicense();
            Assert.True(license.IsTrial);
            Assert.Equal(new[] { License.TrialDocumentCount, License.TrialPrinterCount, License.TrialUserCount }, new[] { license.DocumentsMonthly, license.PrinterLimit, license.UserCount });
        }

        [Fact]
        public void LoginAndPasswordChangeRefuseAWrongPassword()
        {
            var users = _kernel.Get<IUserService>();
            var admin = new User { UserName = "admin", NetworkName = "admin", IsActive = true, PIN = "1234", SecurityProfileId = 1 };
            // The user is created through the service first, so its UserId is filled in before the
            // password is set for it.
            users.CreateUser(admin);
            users.SetPINPassword(admin.UserId, "secret", false);
            // The static hook is pointed at the kernel's user service before the controller is
            // built.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // The settings cache is given only the licence service and the two web stores here.
            CachedSettings.Setup(null, null, _kernel.Get<ILicenseService>(), new WebCachedSettingsStore(), new WebCachedLicenseStore());

            var controller = _kernel.Get<AuthenticationController>();
            // Login reads the request and writes to Response, so the controller needs a context
            // first; the user in that context is anonymous.
            controller.ControllerContext = new ControllerContext(Request(null), new RouteData(), controller);
            var result = controller.Login(new LoginViewModel { UserName = "admin", Password = "wrong" });

            // A wrong password returns the login view again, and the empty cookie collection shows
            // that no sign-in was written.
            Assert.IsType<ViewResult>(result);
            Assert.Empty(controller.Response.Cookies);

            // a password change with a wrong old password is refused, and the page says why
            var reset = (ResetPasswordViewModel)((ViewResult)controller.ResetPassword(new ResetPasswordViewModel { UserName = "admin", OldPassword = "wrong", NewPassword = "new", ConfirmPassword = "new" })).Model;
            Assert.Equal("The user name or password is not correct", reset.ErrorMessage);
            // The refused change left the old password in force: PIN 1234 with "secret" still
            // finds the user.
            Assert.NotNull(users.GetByPINOrCardAndPassword("1234", "secret", false));

            // a right one sends the user to the home page, written in the case its view is found by
            var done = (RedirectResult)controller.ResetPassword(new ResetPasswordViewModel { UserName = "admin", OldPassword = "secret", NewPassword = "new", ConfirmPassword = "new" });
            Assert.Equal("/Home/Index", done.Url);
        }

        /// <summary>The account controller as the site's kernel builds it, in a request of the signed-in user.</summary>
        private AccountController Account(string name)
        {
            // Resets the static hooks on every call. Each action in a test therefore runs on a new
            // controller in a new request, like successive posts to the site.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            // Unlike the login test, the settings cache here gets the settings retrieval service
            // and no licence service.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var controller = _kernel.Get<AccountController>();
            controller.ControllerContext = new ControllerContext(Request(SignedIn(name)), new RouteData(), controller);
            return controller;
        }

        private int CreateUser(string networkName, string pin)
        {
            // Every user made here has security profile 2; the method returns the id that
            // CreateUser assigns.
            var user = new User { UserName = networkName, NetworkName = networkName, IsActive = true, PIN = pin, SecurityProfileId = 2 };
            _kernel.Get<IUserService>().CreateUser(user);
            return user.UserId;
        }

        [Fact]
        public void AccountSettingsOfTheSignedInUserAreSavedAndShown()
        {
            CreateUser("jdoe", "4321");

            // Each inline update answers a ValidateResult wrapped in a JsonResult. The email
            // address is accepted, and the non-address for GoogleAccounts is refused.
            Assert.True(((ValidateResult)((JsonResult)Account("jdoe").UpdateUserSettingsInline("PrimaryEmail", "jdoe@example.com")).Data).Success);
            Assert.False(((ValidateResult)((JsonResult)Account("jdoe").UpdateUserSettingsInline("GoogleAccounts", "not an address")).Data).Success);

            var model = (AccountViewModel)((ViewResult)Account("jdoe").Edit()).Model;
            Assert.Equal("jdoe@example.com", model.PrimaryEmail);
            // The refused GoogleAccounts value was not stored.
            Assert.Null(model.GoogleAccounts);
            // True because the user was created with PIN 4321.
            Assert.True(model.HasPINOrCard);

            // the allowance is the one of the user's profile
            var staff = new UserProfile { Name = "Staff", AllowanceType = PAAllowanceType.TotalPages };
            // Create fills in UserProfileId, which the move then uses as its target. Users are
            // moved from profile 0 to Staff, and jdoe's next Edit shows Staff's allowance type.
            _kernel.Get<IUserProfileService>().Create(staff);
            _kernel.Get<IUserProfileService>().MoveUsersToNewProfile(0, staff.UserProfileId, "admin");
            Assert.Equal(PAAllowanceType.TotalPages, ((AccountViewModel)((ViewResult)Account("jdoe").Edit()).Model).AllowanceType);
        }

        [Fact]
        public void AccountShowsTheSignedInUsersPIN()
        {
            CreateUser("jdoe", "4321");
            CreateUser("asmith", "9876");

            // ShowUserPin's data is an anonymous object, so its PIN is read by reflection. Signed
            // in as asmith, it carries 9876, not jdoe's 4321.
            object data = ((JsonResult)Account("asmith").ShowUserPin()).Data;
            Assert.Equal("9876", data.GetType().GetProperty("PIN").GetValue(data));
        }

        [Fact]
        public void AccountDatePreferencesAreStoredUntilTheDefaultsAreChosen()
        {
            CreateUser("jdoe", "4321");

            // A custom format and the 24-hour clock are both stored.
            Assert.True(((ValidateResult)((JsonResult)Account("jdoe").UpdatePreferencesInline("DateFormat", "yyyy-M-d")).Data).Success);
            Assert.True(((ValidateResult)((JsonResult)Account("jdoe").UpdatePreferencesInline("Use24HourClock", "true")).Data).Success);
            // "dd MMMM" is refused and leaves yyyy-M-d in place; storing custom values turned
            // UseDefaultDateTime off.
            Assert.False(((ValidateResult)((JsonResult)Account("jdoe").UpdatePreferencesInline("DateFormat", "dd MMMM")).Data).Success);
            var model = (AccountViewModel)((ViewResult)Account("jdoe").Edit()).Model;
            Assert.False(model.UseDefaultDateTime);
            Assert.Equal("yyyy-M-d", model.DateFormat);
            Assert.True(model.Use24HourClock);

            // Choosing the defaults again makes Edit show M/d/yyyy in place of the stored custom
            // format.
            Account("jdoe").UpdatePreferencesInline("UseDefaultDateTime", "true");
            model = (AccountViewModel)((ViewResult)Account("jdoe").Edit()).Model;
            Assert.True(model.UseDefaultDateTime);
            Assert.Equal("M/d/yyyy", model.DateFormat);
        }

        [Fact]
        public void LicensingIsDeniedToAUserWithoutTheAdminPolicy()
        {
            // Set before Authorize so that user look-ups made through the factory reach this
            // test's database.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            _kernel.Get<IUserService>().CreateUser(new User { UserName = "user", NetworkName = "user", IsActive = true, SecurityProfileId = 2 });
            _kernel.Get<IUserService>().CreateUser(new User { UserName = "admin", NetworkName = "admin", IsActive = true, SecurityProfileId = 1 });
            // Null services are enough because only the filter runs. The profile 2 user is
            // redirected to the AccessDenied route, while the profile 1 user passes with a null
            // result.
            var result = Authorize(new LicensingController(null, null), "EditAsync", SignedIn("user"));
            Assert.Equal("AccessDenied", ((RedirectToRouteResult)result).RouteName);

            Assert.Null(Authorize(new LicensingController(null, null), "EditAsync", SignedIn("admin")));
        }

        [Fact]
        public void ViewEngineServesThePrecompiledViewOfAPathAndLeavesTheOthersToRazor()
        {
            // The engine serves the views compiled into the web assembly. The route's controller
            // value of Error makes FindView search the Error views.
            var engine = new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(ErrorController).Assembly);
            var routeData = new RouteData();
            routeData.Values["controller"] = "Error";
            var context = new ControllerContext(Request(null), routeData, new ErrorController());

            // AuthorizedError is found by name, and AnonymousError by its virtual path.
            Assert.NotNull(engine.FindView(context, "AuthorizedError", null, false).View);
            Assert.True(engine.Exists("~/Views/Error/AnonymousError.cshtml"));
            // a screen whose view is still a plain .cshtml is not the precompiled engine's
            Assert.Null(engine.FindView(context, "Login", null, false).View);
        }

        private class DatedForm
        {
            public object Value { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void ModelBinderReadsADateInTheBrowsersLanguageIntoAnUntypedValueAndLeavesTextAlone()
        {
            var context = new ControllerContext(Request(null), new RouteData(), new ErrorController());
            // The values are supplied with the invariant culture, so a day-first reading cannot
            // come from the value provider.
            var values = new DictionaryValueProvider<object>(new System.Collections.Generic.Dictionary<string, object> { { "Value", "01/05/2024" }, { "Name", "10:30" } },
                System.Globalization.CultureInfo.InvariantCulture);
            var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(DatedForm)), ValueProvider = values };

            // 01/05/2024 becomes 1 May 2024, read day first as en-GB reads it, while the string
            // property keeps 10:30 as plain text.
            var form = (DatedForm)new PAModelBinder().BindModel(context, binding);

            Assert.Equal(new DateTime(2024, 5, 1), form.Value);
            Assert.Equal("10:30", form.Name);
        }

        [Fact]
        public void PanelWrapsTheContentWithItsHeadingBodyAndFooterButtons()
        {
            var writer = new System.IO.StringWriter();
            // An HtmlHelper over a view context whose writer collects everything written.
            var html = new HtmlHelper(new ViewContext { Writer = writer }, new ViewPage());

            // Panel writes the heading and the opening of the body when it is called, and writes
            // the body's close and the footer with its buttons when disposed. Content written
            // inside the using block therefore lands in the body.
            using (html.Panel(title: "Queues", buttons: item => new System.Web.WebPages.HelperResult(w => w.Write("<button>Save</button>"))))
                writer.Write("content");

            Assert.Equal("<div class=\"panel panel-default\"><div class=\"panel-heading\">Queues</div><div class=\"panel-body\">content</div>"
                + "<div class=\"panel-footer\"><button>Save</button></div></div>", writer.ToString());
        }
    }
}
