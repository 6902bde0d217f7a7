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

            // The change members page (~/Views/Groups/ChangeMembers) posts to Group/ChangeMembers.
            routes.MapRoute("GroupChangeMembers", "Group/ChangeMembers",
                new { controller = "Groups", action = "ChangeMembers" });

            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
