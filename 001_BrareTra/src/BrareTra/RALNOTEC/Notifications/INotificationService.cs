/*
 * Sends the product's notification mails, one method per event, such as job routing, release
 * codes, licensing problems and finished tasks. Most methods answer with a bool, and GetLastError
 * gives the text of the last error to a caller that got false.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Notifications
{
    public interface INotificationService
    {
        string GetLastError();
        bool GoogleRegister(string googleEmail, string registrationUrl);
        bool JobReleaseCancelled(string userEmail, string userName);
        bool JobReleaseCode(string emailAddress, string releaseCode);
        bool JobRouted(SecureJob routed, string routedTo, string userEmail, string userName);
        bool JobReleased(SecureJob routed, string releasedTo, string userEmail, string userName);
        bool LicensingIssue(PALicenseState state, int daysRemaining);
        bool LicensingUserIssue();
        bool SendCustomEmail(CustomEmailInfo emailInfo);
        /// <summary>
        /// SendCustomEmail with its outcome as a result: the last error when the mail was not sent.
        /// </summary>
        System.Threading.Tasks.Task<ValidateResult> SendCustomMessageAsync(CustomEmailInfo emailInfo);
        /// <summary>
        /// finishTime and runTime are taken as strings, so the caller formats them before the call.
        /// </summary>
        bool TaskFinished(string emailAddress, string taskName, string taskClass, string runResult, string message, string finishTime, string runTime);
        bool TestMessage();
    }
}
