using System;
using System.IO;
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
        private static HttpContextBase Request(IPrincipal user)
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            context.User = user ?? new GenericPrincipal(new GenericIdentity(""), new string[0]);
            return new HttpContextWrapper(context);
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
