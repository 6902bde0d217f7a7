using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings
{
    /// <summary>
    /// Holds domain sign-in credentials; the password is an EncryptedPasswordViewModel rather than
    /// a plain string.
    /// </summary>
    public class DomainAuthenticationViewModel
    {
        /// <summary>
        /// Domain username.
        /// </summary>
        public string DomainUsername { get; set; }

        /// <summary>
        /// Domain password.
        /// </summary>
        public EncryptedPasswordViewModel DomainPassword { get; set; }
    }
}
