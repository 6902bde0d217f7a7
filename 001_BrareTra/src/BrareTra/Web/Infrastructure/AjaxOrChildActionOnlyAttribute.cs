/*
 * Lets MVC select an action, or every action of a controller, only for AJAX requests or
 * child-action calls.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AjaxOrChildActionOnlyAttribute : ActionMethodSelectorAttribute
    {
        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            // The null checks are tested first, so even a child action is rejected without an
            // HttpContext and Request.
            var isValid = controllerContext.HttpContext != null && controllerContext.HttpContext.Request != null && (controllerContext.HttpContext.Request.IsAjaxRequest() || controllerContext.IsChildAction);
            return isValid;
        }
    }
}
