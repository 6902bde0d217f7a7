/*
 * Base for the API controllers: it resolves the calling user from the request's claims identity
 * unless a subclass has set one, reads the bearer token from the Authorization header, and wraps
 * validation results into action results bound to the request.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public abstract class BaseController : ApiController
    {
        /// <summary>Where TorvibexAuthenticationAttribute leaves the caller (MireniaAuthParams) in the route data.</summary>
        public const string ParamNamePaAuth = "paAuth";

        private AuthenticatedUser _authUser;
        public AuthenticatedUser CurrentUser
        {
            get
            {
                // Without a user set, the signed-in caller of the request (the bearer token's user).
                var identity = User?.Identity as ClaimsIdentity;
                // The user is built once per controller instance and cached in _authUser; a value
                // given to SetCurrentUser wins, because the claims are read only while the field
                // is null.
                if (_authUser == null && identity != null && identity.IsAuthenticated)
                {
                    var id = identity.FindFirst(ClaimTypes.NameIdentifier);
                    // A missing NameIdentifier claim gives UserId 0, while a present but
                    // non-numeric value makes int.Parse throw FormatException.
                    _authUser = new AuthenticatedUser { UserId = id == null ? 0 : int.Parse(id.Value), NetworkName = identity.Name };
                }
                return _authUser;
            }
        }

        protected void SetCurrentUser(AuthenticatedUser toSet)
        {
            _authUser = toSet;
        }

        protected ValidateResultActionResult ValidateActionResult(ValidateResult result)
        {
            return new ValidateResultActionResult(result, Request);
        }

        protected bool IsRemoteRequest(ApiServer targetServer)
        {
            return false;
        }

        protected string CurrentToken
        {
            // Null when there is no request or no Authorization header; for the header "Bearer
            // abc" this returns "abc".
            get { return Request?.Headers.Authorization?.Parameter; }
        }

        /// <summary>The signed-in user's session: the bearer token of the request.</summary>
        protected string GetUserSessionToken()
        {
            return CurrentToken;
        }
    }
}
