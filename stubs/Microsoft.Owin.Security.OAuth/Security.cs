// Stand-in for Microsoft.Owin.Security (Katana's tickets and authentication handlers, not served):
// only the members the client web API's OAuth provider and Windows grant call.
namespace Microsoft.Owin.Security
{
    using System;
    using System.Collections.Generic;
    using System.Security.Claims;

    public class AuthenticationOptions
    {
    }

    public class AuthenticationProperties
    {
        public IDictionary<string, string> Dictionary { get; } = new Dictionary<string, string>();
        public DateTimeOffset? ExpiresUtc { get; set; }
        public bool? AllowRefresh { get; set; }
    }

    /// <summary>The identity a token is issued for, with its properties.</summary>
    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }

        public ClaimsIdentity Identity { get; private set; }
        public AuthenticationProperties Properties { get; private set; }
    }
}

namespace Microsoft.Owin.Security.Infrastructure
{
    using System.Threading.Tasks;

    /// <summary>A middleware's handler of one request.</summary>
    public abstract class AuthenticationHandler<TOptions> where TOptions : AuthenticationOptions
    {
        public OwinRequest Request { get; set; } = new OwinRequest();

        public virtual Task<bool> InvokeAsync()
        {
            return Task.FromResult(false);
        }

        protected abstract Task<AuthenticationTicket> AuthenticateCoreAsync();
    }
}
