// Stand-in for Microsoft.Owin.Security.OAuth (Katana's OAuth authorization server, not served): the provider's
// virtuals the client web API overrides and the context members it uses; the API's token route
// (PA7OAuthTokenHandler) fills the contexts and reads their outcome.
namespace Microsoft.Owin.Security.OAuth
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class OAuthAuthorizationServerOptions
    {
    }

    /// <summary>A step of a token request: validated, or refused with an error.</summary>
    public abstract class BaseValidatingContext<TOptions>
    {
        protected BaseValidatingContext(OwinContext context, TOptions options)
        {
            // A null context is replaced by an empty OwinContext here, where Katana keeps the
            // context it is given.
            OwinContext = context ?? new OwinContext();
            Options = options;
        }

        public OwinContext OwinContext { get; private set; }
        public TOptions Options { get; private set; }
        public OwinRequest Request => OwinContext.Request;
        public OwinResponse Response => OwinContext.Response;
        public bool IsValidated { get; private set; }
        public bool HasError => Error != null;
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public virtual bool Validated()
        {
            IsValidated = true;
            Error = null;
            return true;
        }

        public void SetError(string error, string errorDescription)
        {
            IsValidated = false;
            Error = error;
            ErrorDescription = errorDescription;
        }
    }

    public abstract class BaseValidatingTicketContext<TOptions> : BaseValidatingContext<TOptions>
    {
        protected BaseValidatingTicketContext(OwinContext context, TOptions options, AuthenticationTicket ticket) : base(context, options)
        {
            Ticket = ticket;
        }

        public AuthenticationTicket Ticket { get; private set; }

        public bool Validated(AuthenticationTicket ticket)
        {
            Ticket = ticket;
            return Validated();
        }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingTicketContext<OAuthAuthorizationServerOptions>
    {
        public OAuthGrantResourceOwnerCredentialsContext(OwinContext context, OAuthAuthorizationServerOptions options, string clientId, string userName, string password)
            : base(context, options, null)
        {
            ClientId = clientId;
            UserName = userName;
            Password = password;
        }

        public string ClientId { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
    }

    public class OAuthGrantCustomExtensionContext : BaseValidatingTicketContext<OAuthAuthorizationServerOptions>
    {
        public OAuthGrantCustomExtensionContext(OwinContext context, OAuthAuthorizationServerOptions options, string clientId, string grantType)
            : base(context, options, null)
        {
            ClientId = clientId;
            GrantType = grantType;
        }

        public string ClientId { get; private set; }
        public string GrantType { get; private set; }
    }

    public class OAuthTokenEndpointContext
    {
        public OAuthTokenEndpointContext(AuthenticationTicket ticket)
        {
            Properties = ticket.Properties;
        }

        public AuthenticationProperties Properties { get; private set; }
        public IDictionary<string, object> AdditionalResponseParameters { get; } = new Dictionary<string, object>();
    }

    public class OAuthValidateTokenRequestContext : BaseValidatingContext<OAuthAuthorizationServerOptions>
    {
        public OAuthValidateTokenRequestContext(OwinContext context, OAuthAuthorizationServerOptions options) : base(context, options) { }
    }

    public class OAuthValidateClientRedirectUriContext : BaseValidatingContext<OAuthAuthorizationServerOptions>
    {
        public OAuthValidateClientRedirectUriContext(OwinContext context, OAuthAuthorizationServerOptions options) : base(context, options) { }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext<OAuthAuthorizationServerOptions>
    {
        private readonly IDictionary<string, string> _form;

        public OAuthValidateClientAuthenticationContext(OwinContext context, OAuthAuthorizationServerOptions options, IDictionary<string, string> form)
            : base(context, options)
        {
            _form = form;
        }

        public string ClientId { get; private set; }

        public bool TryGetBasicCredentials(out string clientId, out string clientSecret)
        {
            clientId = clientSecret = null;
            string value;
            if (!Request.Headers.TryGetValue("Authorization", out value) || value == null || !value.StartsWith("Basic ", System.StringComparison.OrdinalIgnoreCase))
                return false;
            // A header that is not valid base64 throws here, and one without a colon still returns
            // true with a null secret; Katana returns false in both cases.
            var pair = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(value.Substring(6).Trim())).Split(new[] { ':' }, 2);
            clientId = ClientId = pair[0];
            clientSecret = pair.Length > 1 ? pair[1] : null;
            return true;
        }

        public bool TryGetFormCredentials(out string clientId, out string clientSecret)
        {
            _form.TryGetValue("client_id", out clientId);
            _form.TryGetValue("client_secret", out clientSecret);
            ClientId = clientId;
            return clientId != null;
        }
    }

    /// <summary>The steps of a token request a provider may take part in; each does nothing here.</summary>
    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.FromResult<object>(null);
        public virtual Task ValidateClientRedirectUri(OAuthValidateClientRedirectUriContext context) => Task.FromResult<object>(null);
        public virtual Task ValidateTokenRequest(OAuthValidateTokenRequestContext context) => Task.FromResult<object>(null);
        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.FromResult<object>(null);
        public virtual Task GrantCustomExtension(OAuthGrantCustomExtensionContext context) => Task.FromResult<object>(null);
        public virtual Task TokenEndpoint(OAuthTokenEndpointContext context) => Task.FromResult<object>(null);
    }
}
