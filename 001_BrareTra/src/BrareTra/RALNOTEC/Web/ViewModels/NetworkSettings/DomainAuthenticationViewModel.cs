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

        /// <summary>
        /// The domain account of the network settings (NetworkSettings.DomainAuthentication) as the
        /// fields above hold it: a stored password is shown as the dummy value, and a password left
        /// at the dummy value (or empty) is read as none, which keeps the stored one.
        /// </summary>
        public DomainInformation DomainAuthentication
        {
            get
            {
                var password = DomainPassword?.Password;
                return new DomainInformation { DomainUsername = DomainUsername, DomainPassword = password == EncryptedPasswordViewModel.DummyPasswordValue ? null : password };
            }
            set
            {
                DomainUsername = value?.DomainUsername;
                DomainPassword = new EncryptedPasswordViewModel(string.IsNullOrEmpty(value?.DomainPassword) ? null : EncryptedPasswordViewModel.DummyPasswordValue);
            }
        }
    }
}
