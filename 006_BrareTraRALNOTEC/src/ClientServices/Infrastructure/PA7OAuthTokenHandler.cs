namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Claims;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http;
    using System.Web.Http.Hosting;
    using BrareTra.RALNOTEC.ClientServices.Security;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using Microsoft.Owin;
    using Microsoft.Owin.Security.OAuth;

    /// <summary>
    /// The token endpoint and bearer check of the client web API; it hands each grant to
    /// PA7OAuthProvider as the Katana OAuth server would (Owin's stand-in is in stubs/). POST {root}/token
    /// with grant_type=password, username (PIN or card) and password (at a card reader, auth_type
    /// CardReader: the owner's network name and the card), or, for another server,
    /// grant_type=client_credentials, client_id (the server's id) and impersonate_user_id, or, for a
    /// Windows sign-in, grant_type=windows (PA7OAuthProvider.GrantCustomExtension), answers
    /// { access_token, token_type, expires_in } or { error, error_description }, as the web API
    /// clients read it. A request carrying "Authorization: Bearer {token}" gets the token's user as
    /// its principal, with a policy claim (PAClaimTypes.Policy) per policy of the user's security
    /// profile; a server signed in for itself acts as a server (PAPolicies.CanActAsServer).
    /// </summary>
    public class PA7OAuthTokenHandler : DelegatingHandler
    {
        public const string TokenPath = "token";
        public static readonly TimeSpan TokenLifetime = TimeSpan.FromDays(7);

        // Signs the tokens; a new key at each start, so tokens end with the application.
        private static readonly byte[] SigningKey = NewKey();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri.AbsolutePath.TrimEnd('/');
            var root = (request.GetRequestContext()?.VirtualPathRoot ?? "/").TrimEnd('/');
            if (string.Equals(path, root + "/" + TokenPath, StringComparison.OrdinalIgnoreCase))
                return request.Method == HttpMethod.Post
                    ? await GrantTokenAsync(request).ConfigureAwait(false)
                    : request.CreateResponse(HttpStatusCode.MethodNotAllowed);

            var authorization = request.Headers.Authorization;
            if (authorization != null && string.Equals(authorization.Scheme, "Bearer", StringComparison.OrdinalIgnoreCase))
            {
                var principal = ReadToken(authorization.Parameter);
                if (principal != null)
                {
                    request.GetRequestContext().Principal = principal;
                    Thread.CurrentPrincipal = principal;
                }
            }
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        private async Task<HttpResponseMessage> GrantTokenAsync(HttpRequestMessage request)
        {
            var form = request.Content == null ? null : await request.Content.ReadAsFormDataAsync().ConfigureAwait(false);
            var grantType = form == null ? null : form["grant_type"];
            var userService = (IUserService)request.GetDependencyScope().GetService(typeof(IUserService));
            var provider = new PA7OAuthProvider((ISettingsRetrieveService)request.GetDependencyScope().GetService(typeof(ISettingsRetrieveService)),
                userService, (IApiServerService)request.GetDependencyScope().GetService(typeof(IApiServerService)));
            var owin = new OwinContext();
            owin.Request.ContentType = request.Content?.Headers.ContentType?.MediaType;
            owin.Request.Scheme = request.RequestUri.Scheme;
            owin.Request.QueryString = new QueryString(request.RequestUri.Query.TrimStart('?'));
            var clientId = form == null ? string.Empty : form["client_id"] ?? string.Empty;
            User user;
            if (grantType == "password")
            {
                // At a card reader (auth_type CardReader) the card is the password and the user
                // name is the card owner's network name.
                if (form["auth_type"] == ((int)PAAuthenticationOption.CardReader).ToString())
                {
                    user = string.IsNullOrEmpty(form["password"]) ? null : userService.GetByPINOrCard(form["password"], true);
                    if (user != null && !string.Equals(user.NetworkName, form["username"], StringComparison.OrdinalIgnoreCase))
                        user = null;
                    if (user == null)
                        return Error(request, "invalid_grant", Resources.AuthErrors.invalid_card);
                }
                else
                    user = string.IsNullOrEmpty(form["username"]) ? null
                        : userService.GetByPINOrCardAndPassword(form["username"], form["password"] ?? string.Empty, true);
                if (user == null || !user.IsActive)
                    return Error(request, "invalid_grant", "The user name or password is incorrect.");
                // the provider's lock-out and concurrency checks
                var owner = new OAuthGrantResourceOwnerCredentialsContext(owin, null, clientId, form["username"], form["password"]);
                await provider.GrantResourceOwnerCredentials(owner).ConfigureAwait(false);
                if (owner.HasError)
                    return Error(request, owner.Error, owner.ErrorDescription);
            }
            else if (grantType == "client_credentials")
            {
                // Another API server or the release service, known by its server id, acting for a user.
                var serverService = (IApiServerService)request.GetDependencyScope().GetService(typeof(IApiServerService));
                Guid serverId;
                if (serverService == null || !Guid.TryParse(form["client_id"], out serverId) || serverService.GetServer(serverId) == null)
                    return Error(request, "invalid_client", string.Format("Client '{0}' is not registered in the system.", form["client_id"]));
                int userId;
                int.TryParse(form["impersonate_user_id"], out userId);
                user = userId == 0 ? new User { NetworkName = serverId.ToString(), SecurityProfile = new SecurityProfile { Policies = PAPolicies.CanActAsServer } } : userService.GetById(userId, true);
                if (user == null)
                    return Error(request, "invalid_grant", "The user to act for is not known.");
            }
            else if (grantType == AppSettings.ExternalGrantType)
            {
                // A Windows sign-in, checked by the provider's Windows grant.
                var windows = new OAuthGrantCustomExtensionContext(owin, null, clientId, grantType);
                await provider.GrantCustomExtension(windows).ConfigureAwait(false);
                user = windows.IsValidated ? userService.GetByNetworkName(windows.Ticket.Identity.Name ?? string.Empty, true) : null;
                if (user == null)
                    return Error(request, windows.Error ?? "invalid_grant", windows.ErrorDescription ?? "UN-Authorized Windows Account");
            }
            else
                return Error(request, "unsupported_grant_type", "The grant type must be password, client_credentials or windows.");

            var expires = DateTime.UtcNow.Add(TokenLifetime);
            return request.CreateResponse(HttpStatusCode.OK, new Dictionary<string, object>
            {
                { "access_token", WriteToken(user.UserId, user.NetworkName, expires, user.SecurityProfile?.Policies ?? PAPolicies.NA) },
                { "token_type", "bearer" },
                { "expires_in", (int)TokenLifetime.TotalSeconds },
                { "userName", user.NetworkName },
            });
        }

        private static HttpResponseMessage Error(HttpRequestMessage request, string error, string description)
        {
            return request.CreateResponse(HttpStatusCode.BadRequest, new Dictionary<string, string>
            {
                { "error", error },
                { "error_description", description },
            });
        }

        public static string WriteToken(int userId, string userName, DateTime expiresUtc, PAPolicies policies = PAPolicies.NA)
        {
            var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(
                string.Join("\n", userId, expiresUtc.Ticks, (int)policies, userName ?? string.Empty)));
            return payload + "." + Sign(payload);
        }

        /// <summary>The principal a token stands for; null when it is forged or expired.</summary>
        public static ClaimsPrincipal ReadToken(string token)
        {
            var parts = (token ?? string.Empty).Split('.');
            if (parts.Length != 2 || !FixedTimeEquals(parts[1], Sign(parts[0])))
                return null;
            string[] values;
            try { values = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0])).Split(new[] { '\n' }, 4); }
            catch (FormatException) { return null; }
            if (values.Length != 4 || new DateTime(long.Parse(values[1]), DateTimeKind.Utc) < DateTime.UtcNow)
                return null;

            var identity = new ClaimsIdentity("Bearer");
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, values[0]));
            identity.AddClaim(new Claim(ClaimTypes.Name, values[3]));
            var held = (PAPolicies)int.Parse(values[2]);
            foreach (PAPolicies policy in Enum.GetValues(typeof(PAPolicies)))
                if (policy != PAPolicies.NA && (held & policy) == policy)
                    identity.AddClaim(new Claim(PAClaimTypes.Policy, policy.ToString()));
            return new ClaimsPrincipal(identity);
        }

        private static string Sign(string payload)
        {
            using (var hmac = new HMACSHA256(SigningKey))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(payload)));
        }

        private static bool FixedTimeEquals(string a, string b)
        {
            if (a.Length != b.Length) return false;
            var diff = 0;
            for (var i = 0; i < a.Length; i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }

        private static byte[] NewKey()
        {
            var key = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(key);
            return key;
        }
    }
}
