using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.Models;
using System.Runtime.CompilerServices;
using System;
using System.Net.Http;
using BrareTra.RALNOTEC.Licensing;
using Ninject.Web.Common.WebHost;
using System.Web.Http.Filters;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Summary description for Global.asax
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        /// <summary>
        /// Init all our rules options, caches, setup bundles, etc.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);

            // The *Mapper classes declare their maps (SafeMapper.CreateMap) in static constructors;
            // they run here, before the first request maps.
            foreach (var mapper in typeof(WebApiApplication).Assembly.GetTypes())
            {
                if (mapper.Name.EndsWith("Mapper") && mapper.TypeInitializer != null)
                    RuntimeHelpers.RunClassConstructor(mapper.TypeHandle);
            }
        }

        /// <summary>
        /// ASP.NET raises this once per request, after session state has been acquired.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Application_AcquireRequestState(object sender, EventArgs e)
        {
        }
        
    }
}
