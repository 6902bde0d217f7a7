using System.Web.Mvc;
using System.Web.Routing;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// The API's MVC page: its home page (HomeController) at the site's root.
    /// </summary>
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute("Home", "", new { controller = "Home", action = "Index" });
        }
    }
}
