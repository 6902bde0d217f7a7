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

            // The printer pages the device screens lead to are the embedded device screen's: its list and a device's page.
            routes.MapRoute("ManagePrinters", "ManagePrinters/{action}/{id}",
                new { controller = "EmbeddedDevice", action = "Index", id = UrlParameter.Optional });
            routes.MapRoute("PrinterDetailsEdit", "PrinterDetails/Edit/{id}",
                new { controller = "EmbeddedDevice", action = "Edit" });
            routes.MapRoute("PrinterDetailsAdd", "PrinterDetails/Add/{id}",
                new { controller = "EmbeddedDevice", action = "Index", id = UrlParameter.Optional });

            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
