using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Encrypted password mapper.
    /// </summary>
    public abstract class EncryptedPasswordMapper
    {
        /// <summary>
        /// Map a encrypted password to a domain model.
        /// </summary>
        /// <param name="currentPassword">Current password.</param>
        /// <param name="model">Encrypted password view model.</param>
        public static string MapToDomain(string currentPassword, EncryptedPasswordViewModel model)
        {
            // Null means no stored password: either none exists and no change was asked for, or a
            // change was asked for with an empty new value.
            var currentPasswordIsEmpty = !model.ChangePassword && string.IsNullOrEmpty(currentPassword);
            var newPasswordIsEmpty = model.ChangePassword && string.IsNullOrEmpty(model.EncryptedPassword);

            return
                currentPasswordIsEmpty || newPasswordIsEmpty
                    ? null
                    : MapToDomain(currentPassword, model.EncryptedPassword);
        }

        /// <summary>
        /// Map a password to a domain model.
        /// </summary>
        /// <param name="currentPassword">Current password.</param>
        /// <param name="newPassword">New Password.</param>
        public static string MapToDomain(string currentPassword, string newPassword)
        {
            // An empty new password keeps the current one by decrypting and re-encrypting it, so
            // the current value must be a valid encrypted string here.
            return
                BrareTraEncryption.Encrypt(
                    string.IsNullOrEmpty(newPassword)
                        ? BrareTraEncryption.Decrypt(currentPassword)
                        : newPassword);
        }

        /// <summary>
        /// Map a domain model to an EncryptedPasswordViewModel.
        /// </summary>
        /// <param name="domainModel">Domain Model.</param>
        public static EncryptedPasswordViewModel MapToViewModel(string domainModel)
        {
            // The view model never carries the stored password; it is only non-null when a
            // password exists, so the view can show that one is set.
            return
                string.IsNullOrEmpty(domainModel)
                    ? null
                    : new EncryptedPasswordViewModel();
        }

        /// <summary>
        /// Map a domain model to a model.
        /// </summary>
        /// <param name="domainModel">Domain model.</param>
        public static string MapToModel(string domainModel)
        {
            return BrareTraEncryption.Decrypt(domainModel);
        }
    }
}
