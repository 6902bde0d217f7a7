/*
 * Gates MVC controllers and actions on a license feature first and then on a policy of the current
 * user. OnAuthorization settles the feature first. When the action's own copy names none, it takes
 * the controller's. If the user's license lacks the feature, it redirects to the AccessDenied
 * route. Only after that does it let AllowAnonymous actions through, check the policy with
 * HasAnyPolicy, and hand off to the base AuthorizeAttribute for the authentication check. Any
 * failure sets filterContext.Result, which stops the action from running.
 */
namespace BrareTra.Web.Infrastructure
{
    using System;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Security;
    using System.Web.Mvc;
    /// <summary>
    /// Authorize attribute to determine access based on policies and license features
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AuthorizeQUASATOSecurityAttribute : AuthorizeAttribute
    {
        PAPolicies _requiredPolicy;
        /// <summary>
        /// False by default, so an attribute that names no policy and leaves AnyPolicy unset falls
        /// through to the plain base check.
        /// </summary>
        bool _anyPolicy = false;
        PALicenseFeatures _requireFeature;

        /// <summary>
        /// Policy that is required
        /// </summary>
        public PAPolicies RequirePolicy
        {
            get { return _requiredPolicy; }
            set { _requiredPolicy = value; }
        }

        /// <summary>
        /// Determines if the required policy can be any of its children or exact match
        /// </summary>
        public bool AnyPolicy
        {
            get { return _anyPolicy; }
            set { _anyPolicy = value; }
        }

        /// <summary>
        /// License Feature that is required
        /// </summary>
        public PALicenseFeatures RequireFeature
        {
            get { return _requireFeature; }
            set { _requireFeature = value; }
        }
        
        /// <summary>
        /// Nothing is guaranteed to be injected at this point of the MVC lifecycle.
        /// </summary>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {


          
            

            // One copy runs per action, the action's own in place of its controller's, so an action
            // that names only a policy keeps the feature that its controller requires.
            var requireFeature = _requireFeature;
            // PALicenseFeatures.NA means no feature is required. If the controller's attribute
            // also holds NA, the license check below is skipped. The loop keeps the feature of the
            // last attribute returned.
            if (requireFeature == PALicenseFeatures.NA && filterContext.ActionDescriptor != null)
                foreach (AuthorizeQUASATOSecurityAttribute controllerCheck in filterContext.ActionDescriptor.ControllerDescriptor.GetCustomAttributes(typeof(AuthorizeQUASATOSecurityAttribute), true))
                    requireFeature = controllerCheck.RequireFeature;

            // This check comes before the AllowAnonymous test, so a licensed feature is enforced
            // even on anonymous actions.
            if (requireFeature != PALicenseFeatures.NA)
            {
                var retVal = false;
                retVal = filterContext.HttpContext.User.License(requireFeature);

                if (!retVal)
                {
                    filterContext.Result = new RedirectToRouteResult("AccessDenied", null);
                    return;
                }
            }

            // An action marked AllowAnonymous needs no policy (as base.OnAuthorization lets it in).
            if (filterContext.ActionDescriptor != null && filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
                return;

            // Check for authorize attribute and no policy set
            if (_requiredPolicy == PAPolicies.NA && AnyPolicy == false)
            {
                // No policy is named, so only the base check applies, and it rejects
                // unauthenticated users.
                base.OnAuthorization(filterContext);
                return;
            }
            // user must hold the required policy
            if (filterContext.HttpContext.User.HasAnyPolicy(_requiredPolicy, AnyPolicy))
            {
                base.OnAuthorization(filterContext);
                return;
            }

            // Reached only when the user lacks the required policy; this redirect takes the place
            // of the base check's result.
            filterContext.Result = new RedirectToRouteResult("AccessDenied", null);
        }

        private static AuthorizeQUASATOSecurityAttribute _instance;
    }
}
