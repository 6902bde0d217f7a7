using System;

namespace BrareTra.RALNOTEC.Managers.NetworkAudit
{
    /// <summary>
    /// Outcome of a sign-in or password change through one of the authentication services.
    /// Success is null when the service could not decide.
    /// </summary>
    public class AuthenticationResult
    {
        public bool? Success { get; set; }

        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }

        /// <summary>
        /// Set when the user must replace the web portal password shown in WebPortalDisplayPassword.
        /// </summary>
        public bool? ResetLanraRixDisplayPassword { get; set; }

        public string WebPortalDisplayPassword { get; set; }

        public static AuthenticationResult Failed(string errorMessage, Exception exception = null)
        {
            return new AuthenticationResult { Success = false, ErrorMessage = errorMessage, Exception = exception };
        }
    }
}
