using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The authentication services of the web login.
    /// </summary>
    public static class DataLayerFactory
    {
        /// <summary>
        /// The users the site's own sign-in checks against; the web site sets it at start.
        /// </summary>
        public static Func<IUserService> UserService { get; set; }

        public static UserProfileLogger GetUserProfileLogger() { return new UserProfileLogger(); }

        public static RoleProviderManagementService GetRoleProviderManagementService() { return new RoleProviderManagementService(UserService()); }

        public static SegmentManagementService GetSegmentManagementService() { return new SegmentManagementService(); }

        public static WindowsManagementService GetWindowsManagementService() { return new WindowsManagementService(); }

        public static ActiveDirectoryManagementService GetActiveDirectoryManagementService() { return new ActiveDirectoryManagementService(); }

        public static RoleAuthenticationService GetRoleAuthenticationService() { return new RoleAuthenticationService(); }

        public static UserProfileManagementService GetUserProfileManagementService() { return new UserProfileManagementService(); }
    }
}
