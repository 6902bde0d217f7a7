using System.ComponentModel.DataAnnotations;
using Ninject;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Authentication
{
    /// <summary>
    /// Represents a reset password view model
    /// </summary>
    public class ResetPasswordViewModel
    {
        /// <summary>
        /// Not validated here, so any URL-handling rule has to be applied by whoever redirects to
        /// it.
        /// </summary>
        public string ReturnUrl { get; set; }
        public string Instructions { get; set; }
        public string NewPlaceholder { get; set; }
        public string ConfirmPlaceholder { get; set; }
        /// <summary>
        /// Carries no validation attributes, so a blank or mismatched password passes model binding
        /// unchecked.
        /// </summary>
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }

        // What the password page shows and the password action reports back.
        public string UserName { get; set; }
        public string CurrentUserName { get; set; }
        public string OldPassword { get; set; }
        public bool MaintainState { get; set; }
        public bool HasErrorMessage { get; set; }
        public string ErrorMessage { get; set; }
        public string AuthenticationAuthorityIsRoleProvider { get; set; }
        public string AuthenticationAuthorityIsActiveDirectoryProvider { get; set; }
        public string AuthenticationAuthorityIsAllProvider { get; set; }

        /// <summary>
        /// Shows the message; the exception's text only to a local browser.
        /// </summary>
        public void SetErrorMessage(string message, bool isLocal, System.Exception exception)
        {
            HasErrorMessage = true;
            ErrorMessage = isLocal && exception != null ? message + "\n" + exception.Message : message;
        }
    }
}
