/*
 * OWIN authentication handler that never authenticates or ends a request: it reads the form body,
 * then passes the request on.
 */
namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using System;
    using System.Threading.Tasks;

    using Microsoft.Owin;
    using Microsoft.Owin.Logging;
    using Microsoft.Owin.Security;
    using Microsoft.Owin.Security.Infrastructure;

    public class PA7OAuthWindowsGrant : AuthenticationHandler<AuthenticationOptions>
    {
        private readonly ILogger _logger;

        public PA7OAuthWindowsGrant(ILogger logger)
        {
            _logger = logger;
        }

        public override async Task<bool> InvokeAsync()
        {
            await Request.ReadFormAsync();

            // False tells OWIN the request is unhandled, so later middleware still runs.
            return false;
        }

        /// <summary>
        /// A null ticket yields no identity for the request.
        /// </summary>
        protected override Task<AuthenticationTicket> AuthenticateCoreAsync()
        {
            // we dont authenticate using external 
            
            return Task.FromResult<AuthenticationTicket>(null);
        }
    }
}
