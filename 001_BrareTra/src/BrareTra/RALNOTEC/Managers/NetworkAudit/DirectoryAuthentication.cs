using System;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;

namespace BrareTra.RALNOTEC.Managers.NetworkAudit
{
    /// <summary>
    /// Sign-in and password change against the directory, in the form the web login calls them.
    /// </summary>
    public static class DirectoryAuthentication
    {
        /// <param name="directory">Null when this host has no directory service: sign-in through it is refused.</param>
        public static AuthenticationResult Authenticate(this IDirectoryService directory, string userName, string password)
        {
            if (directory == null)
                return AuthenticationResult.Failed("The directory is not available");
            try
            {
                var parts = (userName ?? "").Split('\\');
                var domain = parts.Length > 1 ? parts[0] : null;
                return directory.ValidateUserCredentials(parts[parts.Length - 1], password, domain)
                    ? new AuthenticationResult { Success = true }
                    : AuthenticationResult.Failed("The directory refused the user name or password");
            }
            catch (Exception e)
            {
                return AuthenticationResult.Failed("The directory is not available", e);
            }
        }

        /// <summary>
        /// The directory's password can't be changed from here; with the site's own users as a
        /// fallback, their password is changed instead.
        /// </summary>
        public static AuthenticationResult ResetPassword(this IDirectoryService directory, string userName, string oldPassword,
            string newPassword, RoleProviderManagementService roleProvider = null)
        {
            return roleProvider != null
                ? roleProvider.ChangePassword(userName, oldPassword, newPassword)
                : AuthenticationResult.Failed("The directory password can't be changed from this site");
        }
    }
}
