using System.Web.Mvc;
using System.Web.Routing;

namespace BrareTra.RALNOTEC.Web
{
    public class RouteConfig
    {
        /// <summary>
        /// "AccessDenied" is the route the licence and policy check redirects to.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute("AccessDenied", "AccessDenied",
                new { controller = "Error", action = "AuthorizedError" });

            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
