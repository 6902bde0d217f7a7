using NLog;
using System;
using System.Web;
using System.Web.Http.ExceptionHandling;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Exception logging to main log file.  Called as a filter to all web api core exceptions (also should log crashing errors)
    /// </summary>
    public class PAExceptionLogger : ExceptionLogger
    {
        
        /// <summary>
        /// One static logger for all instances, named after this class.
        /// </summary>
        private static NLog.Logger logger = (NLog.Logger)LogManager.GetCurrentClassLogger();

        private string mDebugMessage;

        /// <summary>
        /// Web API calls this for unhandled exceptions. It records the error and does not change
        /// the response.
        /// </summary>
        public override void Log(ExceptionLoggerContext context)
        {
            mDebugMessage = string.Format("{0} {1}", context.Request.Method, context.Request.RequestUri);
            logger.Error(context.Exception, mDebugMessage);
        }
    }
}
