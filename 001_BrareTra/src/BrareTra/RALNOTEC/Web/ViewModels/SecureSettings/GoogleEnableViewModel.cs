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
    }
}
