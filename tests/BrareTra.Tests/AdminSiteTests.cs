using System;
using System.Collections;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.Web.Infrastructure;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin web site: its start, log in, home and licence screens.
    /// </summary>
    public class AdminSiteTests
    {
        // A request as MVC sees it. (A real HttpContext would switch this test run's configuration
        // to System.Web's, hiding the tests' connection string.)
        private class FakeCache : HttpCachePolicyBase
        {
            public override void SetProxyMaxAge(TimeSpan delta) { }
            public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
        }

        private class FakeResponse : HttpResponseBase
        {
            private readonly HttpCachePolicyBase _cache = new FakeCache();
            private readonly HttpCookieCollection _cookies = new HttpCookieCollection();
            public override HttpCachePolicyBase Cache { get { return _cache; } }
            public override HttpCookieCollection Cookies { get { return _cookies; } }
        }

        private class FakeRequest : HttpRequestBase
        {
            public override string HttpMethod { get { return "GET"; } }
            public override string UserHostAddress { get { return "127.0.0.1"; } }
        }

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

        private static HttpContextBase Request(IPrincipal user)
        {
            return new FakeContext { User = user ?? new GenericPrincipal(new GenericIdentity(""), new string[0]) };
        }

        /// <summary>A signed-in user as the login cookie carries them: name and policies.</summary>
        private static IPrincipal SignedIn(string name, PAPolicies policies)
        {
            var ticket = new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddHours(1), false, ((int)policies).ToString());
            return new GenericPrincipal(new FormsIdentity(ticket), new string[0]);
        }

        private static ActionResult Authorize(Controller controller, string action, IPrincipal user)
        {
            var context = new ControllerContext(Request(user), new RouteData(), controller);
            var descriptor = new ReflectedControllerDescriptor(controller.GetType()).FindAction(context, action);
            var filterContext = new AuthorizationContext(context, descriptor);
            foreach (var attribute in controller.GetType().GetCustomAttributes(typeof(AuthorizeQUASATOSecurityAttribute), true))
                ((AuthorizeQUASATOSecurityAttribute)attribute).OnAuthorization(filterContext);
            return filterContext.Result;
        }

        [Fact]
        public void HomePageNeedsLoginAndShowsToSignedInUser()
        {
            Assert.IsType<HttpUnauthorizedResult>(Authorize(new HomeController(), "Index", null));

            var home = new HomeController();
            Assert.Null(Authorize(home, "Index", SignedIn("admin", PAPolicies.CanLoginToSite)));
            Assert.IsType<ViewResult>(home.Index());
        }
    }
}
