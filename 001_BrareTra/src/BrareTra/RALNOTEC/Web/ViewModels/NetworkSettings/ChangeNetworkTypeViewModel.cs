using BrareTra.RALNOTEC.WebResources.NetworkSettings;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings
{
    /// <summary>
    /// View model used for changing the network mode for Active Directory/Domain.
    /// </summary>
    public class ChangeNetworkTypeViewModel
    {
        /// <summary>
        /// Gets or sets the network type.
        /// </summary>
        public Models.PANetworkType NetworkType { get; set; }

        /// <summary>
        /// Gets or sets the username / email.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ChangeNetworkType), ErrorMessageResourceName = "UsernameMissingError")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ChangeNetworkType), ErrorMessageResourceName = "PasswordMissingError")]
        public string Password { get; set; }
    }
}
