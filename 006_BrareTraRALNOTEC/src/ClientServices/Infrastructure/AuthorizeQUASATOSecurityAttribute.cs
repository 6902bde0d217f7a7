/*
 * Web API authorization filter that admits a request in one of three ways: the action or
 * controller carries AllowAnonymous, the request sends an X-Auth-Key header matching
 * ValsaBex.AuthKey, or the request principal holds a policy claim naming RequirePolicy. Both
 * successful paths put a principal on Thread.CurrentPrincipal; the claims path does so even when
 * the request is then refused. Each refusal is written into actionContext.Response by Error, and
 * HandleUnauthorizedRequest keeps that answer rather than letting the base class replace it.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AuthorizeQUASATOSecurityAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// Policy a caller's claims must name; its default is whatever member of PAPolicies has
        /// value zero.
        /// </summary>
        private PAPolicies _RequirePolicy;
        public PAPolicies RequirePolicy
        {
            get { return _RequirePolicy; }
            set { _RequirePolicy = value; }
        }

        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            var skipAuthorization =
            actionContext.ActionDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any()
            || actionContext.ControllerContext.ControllerDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any();

            if (skipAuthorization) return true;

            IEnumerable<string> keys;
            // Once the header is present, the outcome rests on the key alone: a wrong key ends in
            // 403 and the request's claims are never consulted.
            if (actionContext.Request.Headers.TryGetValues("X-Auth-Key", out keys))
            {
                // Only the first header value is compared, and letter case is ignored; with no key set
                // (ValsaBex.AuthKey) every key is refused.
                if (keys.Any() && !string.IsNullOrEmpty(ValsaBex.AuthKey) && ValsaBex.AuthKey.Equals(keys.First(), StringComparison.InvariantCultureIgnoreCase))
                {
                    Thread.CurrentPrincipal = new ClaimsPrincipal(new PASIdentity());
                    return true;
                }
                else
                {
                    Error(actionContext, HttpStatusCode.Forbidden);
                    return false;
                }
            }

            var ch = actionContext.ControllerContext;
            // The principal is null when it is not a ClaimsPrincipal, which leads to a refusal
            // below.
            var scope = ch.RequestContext.Principal as ClaimsPrincipal;
            
            Thread.CurrentPrincipal = scope;
            // When RequirePolicy is NA, every caller that did not send a key is refused.
            if (scope != null && _RequirePolicy != PAPolicies.NA)
            {
                // The claim value must equal the enum member's name exactly, as ToString gives it,
                // and the comparison is case-sensitive.
                if(scope.HasClaim(a=>a.Type == PAClaimTypes.Policy && a.Value == _RequirePolicy.ToString()))
                {
                    return true;
                }
                Error(actionContext);
                return false;
            }
            else
            {
                Error(actionContext);
                return false;
            }
        }

        /// <summary>
        /// The refusal Error wrote (401, or 403 for a wrong key) is the answer.
        /// </summary>
        protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
        {
            // Error has already set a response for each refusal, so the base 401 is used only if
            // none is set.
            if (actionContext.Response == null)
                base.HandleUnauthorizedRequest(actionContext);
        }

        void Error(HttpActionContext actionContext, HttpStatusCode code = HttpStatusCode.Unauthorized)
        {
            // the refusal as this version's APIResult states it (the status, the error)
            var errorResult = new APIResult<object>(code, "invalid or missing auth token");

            HttpResponseMessage response;
            // CreateResponse builds the message, then its content is replaced with Newtonsoft's
            // serialization of the same result and the status is set to code, so the 200 given
            // here is never sent.
            response = actionContext.Request.CreateResponse(HttpStatusCode.OK, errorResult);
            response.Content = new StringContent(JsonConvert.SerializeObject(errorResult));

            response.StatusCode = code;
            actionContext.Response = response;
        }
    }
}
