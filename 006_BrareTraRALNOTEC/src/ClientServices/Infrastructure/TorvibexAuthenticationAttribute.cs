using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using BrareTra.RALNOTEC.ClientServices.Controllers;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    /// <summary>
    /// The Torvibex hub's calls for a site's local devices: "Authorization: Torvibex {key}", the
    /// key the hub handed out when the site registered (TorvibexSettings.TorvibexKey, stored by
    /// the admin site's Torvibex integration), and the computer in the X-Torvibex-Computer header.
    /// With the integration on and the key matching, the site (this system's id) and the computer
    /// are left in the route data under BaseController.ParamNamePaAuth; else 401.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class TorvibexAuthenticationAttribute : AuthorizationFilterAttribute
    {
        public const string Scheme = "Torvibex";
        public const string ComputerHeader = "X-Torvibex-Computer";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var request = actionContext.Request;
            var settingsService = (ISettingsRetrieveService)request.GetDependencyScope().GetService(typeof(ISettingsRetrieveService));
            var settings = settingsService.GetTorvibexSettings();
            var authorization = request.Headers.Authorization;
            if (settings == null || !settings.IntegrationEnabled || string.IsNullOrEmpty(settings.TorvibexKey) || authorization == null
                || !string.Equals(authorization.Scheme, Scheme, StringComparison.OrdinalIgnoreCase) || authorization.Parameter != settings.TorvibexKey)
            {
                actionContext.Response = request.CreateResponse(HttpStatusCode.Unauthorized);
                return;
            }

            System.Collections.Generic.IEnumerable<string> computer;
            actionContext.ControllerContext.RouteData.Values[BaseController.ParamNamePaAuth] = new MireniaAuthParams
            {
                GuidSite = Guid.Parse(settingsService.GetSystemId()),
                ComputerName = request.Headers.TryGetValues(ComputerHeader, out computer) ? string.Join(",", computer) : null,
            };
        }
    }

    /// <summary>
    /// The caller TorvibexAuthenticationAttribute signed in: its site and computer.
    /// </summary>
    public class MireniaAuthParams
    {
        public Guid GuidSite { get; set; }

        public string ComputerName { get; set; }
    }

    /// <summary>
    /// Refuses a request not made over HTTPS (403), as the MVC attribute of the name does for pages.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class RequireHttpsAttribute : AuthorizationFilterAttribute
    {
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            if (actionContext.Request.RequestUri.Scheme != Uri.UriSchemeHttps)
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden, "HTTPS is required.");
        }
    }
}
