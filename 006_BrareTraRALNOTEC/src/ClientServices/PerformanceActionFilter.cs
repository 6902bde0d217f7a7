using System;
using System.Net.Http;
using System.Web.Http.Filters;
using System.Web.Http.Controllers;
using NLog;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Attribute action filter for performance measurement.
    /// </summary>
    /// <inheritdoc />
    public class PerformanceActionFilter : ActionFilterAttribute
    {
        #region Private Member Variables

        /// <summary>
        /// The logger
        /// </summary>
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        #endregion Private Member Variables

        #region Overrides of ActionFilterAttribute

        /// <summary>
        /// Occurs before the action method is invoked.
        /// </summary>
        /// <param name="actionContext">The action context.</param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
        }

        /// <summary>
        /// Occurs after the action method is invoked.
        /// </summary>
        /// <param name="actionExecutedContext">The action executed context.</param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
        }

        #endregion Overrides of ActionFilterAttribute
    }
}
