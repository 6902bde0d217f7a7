namespace BrareTra.RALNOTEC.DataLayer
{
    using System;
    using System.Collections.Generic;
    using BrareTra.RALNOTEC.Authentication;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// The sign-in checks and lookups the client web API's token provider (PA7OAuthProvider) calls,
    /// over the services' own members. The provider names no user to the checks (null): a check of no
    /// user finds nothing; the licence's user count is checked; no session, failed sign-in or password change history is stored, so only
    /// an inactive account counts as locked out.
    /// </summary>
    public static class SignInChecks
    {
        private static readonly ValidationError NoError = new ValidationError(string.Empty, string.Empty, ValidationErrorType.None);

        public static ValidationError ValidateAccountLockedOut(this IUserService service, User user, int maximumInvalidLogins, int lockOutSeconds)
        {
            return user != null && !user.IsActive
                ? new ValidationError("The account is locked out.", string.Empty, ValidationErrorType.Invalid_Account_Locked_Out)
                : NoError;
        }

        public static ValidationError ValidateTwentyFourHourPasswordChangeLimit(this IUserService service, User user, int hours, int limit) => NoError;

        public static ValidationError ValidateSixtyMinutePasswordChangeLimit(this IUserService service, User user, int minutes, int limit) => NoError;

        public static ValidationError ValidateUserConcurrentLimit(this IUserService service, User user) => NoError;

        /// <summary>The licence in force has no user left to sign in (its own AnyUsersRemaining).</summary>
        public static ValidationError ValidateLicenseConcurrentLimit(this IUserService service)
        {
            return Licensing.ProductLicense.GetCurrent().AnyUsersRemaining
                ? NoError
                : new ValidationError("The licence allows no more users.", string.Empty, ValidationErrorType.Invalid_Concurrent_License_Limit);
        }

        public static ValidationError ValidateSameUserLoginLimit(this IUserService service, User user) => NoError;

        public static ValidationError ValidateConcurrentIPLimit(this IUserService service, User user, int maximumSessions) => NoError;

        /// <summary>The directory user's account (DOMAIN\name), made when it is not stored yet.</summary>
        public static User CreateUserAccount(this IUserService service, string issuer, string domain, string host, AuthenticatedUser user, bool activate, List<NetworkRole> roles)
        {
            User created;
            service.GetOrCreate(string.IsNullOrEmpty(domain) ? user.NetworkName : domain + "\\" + user.NetworkName, PANetworkType.ActiveDirectory, out created);
            return created;
        }

        /// <summary>The server a client id (its server identifier) names; null when none.</summary>
        public static ApiServer GetServerUsingClientId(this IApiServerService service, string clientId)
        {
            Guid id;
            return Guid.TryParse(clientId, out id) ? service.GetServer(id) : null;
        }

        /// <summary>The network sign-in settings a server's clients sign in under.</summary>
        public static NetworkSettings GetSettings(this ISettingsRetrieveService service, ApiServer server) => service.GetNetworkSettings();
    }
}
