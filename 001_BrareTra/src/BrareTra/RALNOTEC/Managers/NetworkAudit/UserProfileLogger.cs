/*
 * Writes sign-in outcomes to the log named UserAccess, with one success method and one failure
 * method for each route (LDAP, network segment, Windows). Each public method forwards to Log with
 * its route's label. Only the exception argument picks between an Info success line and a Warn
 * failure line, so a null exception always yields the success line, whichever method was called.
 */
using System;
using System.Web;
using NLog;
using BrareTra.RALNOTEC.Managers.NetworkAudit;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Records web sign-ins and failed sign-ins in the log.
    /// </summary>
    public class UserProfileLogger
    {
        private static readonly Logger logger = LogManager.GetLogger("UserAccess");

        public void LogAccessLDAP(UserInfo user, HttpRequestBase request, bool details) { Log(user, "LDAP", null, request, details); }
        public void LogAccessFailedLDAP(UserInfo user, Exception e, HttpRequestBase request, bool details) { Log(user, "LDAP", e, request, details); }
        public void LogAccessSegment(UserInfo user, HttpRequestBase request, bool details) { Log(user, "network segment", null, request, details); }
        public void LogAccessFailedSegment(UserInfo user, Exception e, HttpRequestBase request, bool details) { Log(user, "network segment", e, request, details); }
        public void LogAccessWindows(UserInfo user, HttpRequestBase request, bool details) { Log(user, "Windows", null, request, details); }
        public void LogAccessFailedWindows(UserInfo user, Exception e, HttpRequestBase request, bool details) { Log(user, "Windows", e, request, details); }

        /// <param name="details">Also record the request's address and browser.</param>
        private static void Log(UserInfo user, string via, Exception e, HttpRequestBase request, bool details)
        {
            // The address and browser suffix is added only when details is set and a request
            // exists. For example, details true with a null request gives no suffix.
            var from = details && request != null ? $" from {request.UserHostAddress} ({request.UserAgent})" : "";
            if (e == null)
                logger.Info($"{user?.Username} signed in via {via}{from}");
            else
                logger.Warn(e, $"{user?.Username} failed to sign in via {via}{from}");
        }
    }
}
