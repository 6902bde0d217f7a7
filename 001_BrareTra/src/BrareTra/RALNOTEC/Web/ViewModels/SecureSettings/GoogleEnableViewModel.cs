using BrareTra.RALNOTEC.WebResources.SecureSettings;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureSettings
{
    public class GoogleEnableViewModel
    {
        /// <summary>
        /// Validation fails when the code is missing or empty, using the GoogleAuthCodeError
        /// resource message.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(GoogleEnable), ErrorMessageResourceName = "GoogleAuthCodeError")]
        public string AuthorizationCode { get; set; }


        /// <summary>
        /// No validation attributes, so a posted form without this value still passes.
        /// </summary>
        public string AuthorizationUrl { get; set; }

        /// <summary>
        /// The enable page's field: it posts the code under this name, kept out of the page (a
        /// password box shown empty).
        /// </summary>
        public const string NamedPassword = "Password";

        public static object GetPasswordHtmlEmpty
        {
            get { return new { id = NamedPassword, type = "password", autocomplete = "off" }; }
        }

        [Display(Name = "Authorization code")]
        public string Password
        {
            get { return AuthorizationCode; }
            set { AuthorizationCode = value; }
        }
    }
}
