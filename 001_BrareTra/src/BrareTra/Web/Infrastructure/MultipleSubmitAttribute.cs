/*
 * Declares an action-name selector for controller methods, with a SubmitTo setting, that MVC
 * consults when it chooses an action; it matches every requested name.
 */
using System;
using System.Reflection;
using System.Web;

namespace BrareTra.Web.Infrastructure
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class MultipleSubmitAttribute : System.Web.Mvc.ActionNameSelectorAttribute
    {
        #region Public Method
        public string SubmitTo { get; set; }
        public override bool IsValidName(System.Web.Mvc.ControllerContext controllerContext, string actionName, MethodInfo methodInfo)
        {
            // True makes the method eligible whatever action name was requested.
            return true;
        }
        #endregion
    }
}
