/*
 * Lets MVC select an action, or all actions of a controller, only for requests flagged as AJAX.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AjaxOnlyAttribute : ActionMethodSelectorAttribute
    {
        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            // A missing context or request short-circuits to false rather than throwing.
            var isValid = controllerContext.HttpContext != null && controllerContext.HttpContext.Request != null && controllerContext.HttpContext.Request.IsAjaxRequest();
            return isValid;
        }
    }
}
