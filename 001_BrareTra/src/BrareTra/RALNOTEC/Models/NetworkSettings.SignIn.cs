namespace BrareTra.RALNOTEC.Models
{
    using System.Collections.Generic;
    using System.DirectoryServices.AccountManagement;

    /// <summary>
    /// The directory (AD/LDAP) sign-in and lock-out settings the client web API's token provider
    /// reads (PA7OAuthProvider): the directory's host and service account, its roles, and the
    /// limits on failed sign-ins, password changes and concurrent sessions.
    /// </summary>
    public partial class NetworkSettings
    {
        public AuthenticationOption AuthType { get; set; }
        public string Hostname { get; set; }
        public string Port { get; set; }
        public string GlobalCatalog { get; set; }
        public string PathString { get; set; }
        public ContextType AuthenticationContext { get; set; }
        public string ServiceUsername { get; set; }
        public string ServicePassword { get; set; }
        public bool PasswordNeverExpires { get; set; }
        public string Roles { get; set; } = string.Empty;
        public string DefaultRole { get; set; }
        public string DefaultRoleIdentifier { get; set; }
        public List<NetworkRole> NetworkRoles { get; set; } = new List<NetworkRole>();
        public int MaximumInvalidLogins { get; set; }
        /// <summary>Minutes an account stays locked out.</summary>
        public int LockOutDuration { get; set; }
        /// <summary>Days over which PasswordResetLimit password changes are allowed.</summary>
        public int PasswordResetInterval { get; set; }
        public int PasswordResetLimit { get; set; }
        public int MaximumConcurrentSessions { get; set; }
    }

    /// <summary>A directory group that grants a role, with the account it was read for.</summary>
    public class NetworkRole
    {
        public string RoleIdentifier { get; set; }
        public string RoleName { get; set; }
        public string Username { get; set; }
        public string User_Email_Address { get; set; }
        public string Surname { get; set; }
        public string GivenName { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>How a directory sign-in is checked.</summary>
    public enum AuthenticationOption
    {
        None,
        BasicUsingAD,
        BasicUsingLDAP
    }
}
