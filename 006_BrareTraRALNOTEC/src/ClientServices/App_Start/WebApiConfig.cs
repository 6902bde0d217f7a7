using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Http.ExceptionHandling;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Routes, content negotiation, handlers and filters of the client web API; called from
    /// Application_Start through GlobalConfiguration.Configure.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // The controllers' [RoutePrefix("printapi/...")]/[Route] attributes.
            config.MapHttpAttributeRoutes();

            // Controllers without route attributes (rules, pending jobs, printers, ...) answer by
            // action name under the same printapi prefix; a token is required on them.
            config.Routes.MapHttpRoute(
                name: "PrintApi",
                routeTemplate: "printapi/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional },
                constraints: null,
                handler: System.Net.Http.HttpClientFactory.CreatePipeline(new HttpControllerDispatcher(config), new DelegatingHandler[] { new PA7AuthRequireTokenMessageHandler() }));

            // POST token answers with a bearer token; the token's user signs each request in.
            // The route only brings "token" to Web API; the handler answers it.
            config.MessageHandlers.Add(new PA7OAuthTokenHandler());
            config.Routes.MapHttpRoute("Token", PA7OAuthTokenHandler.TokenPath);

            config.Services.Replace(typeof(IContentNegotiator), new JsonOnlyNegotiator());
            // JSON by property name, as the clients read it (JsonConvert's defaults), also for the
            // [Serializable] client models.
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver();
            config.Services.Add(typeof(IExceptionLogger), new PAExceptionLogger());
            config.Filters.Add(new PerformanceActionFilter());
        }
    }
}
