// Stand-ins for the network sign-in services of the web login (network segment, Windows account,
// Active Directory password change, the display front end's call back to the main server, and the
// roaming-token profile update): none of these hosts can be had here, so each refuses.
using System;
using BrareTra.RALNOTEC.Managers.NetworkAudit;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class SegmentManagementService
    {
        public AuthenticationResult Authenticate(UserInfo userInfo)
        {
            return AuthenticationResult.Failed("Unable to Authenticate Via Network");
        }
    }

    public class WindowsManagementService
    {
        public AuthenticationResult Authenticate(UserInfo userInfo)
        {
            return AuthenticationResult.Failed("Windows authentication is not available");
        }
    }

    public class ActiveDirectoryManagementService
    {
        public AuthenticationResult ResetPassword(string userName, string oldPassword, string newPassword)
        {
            return AuthenticationResult.Failed("The directory is not available");
        }
    }

    public class RoleAuthenticationService
    {
        public AuthenticationResult OutOfChannelChangePassword(string userName, string oldPassword, string newPassword)
        {
            return AuthenticationResult.Failed("The main server is not available");
        }
    }

    public class UserProfileManagementService
    {
        /// <summary>Nothing to update: no roaming tokens are issued here.</summary>
        public void CheckUpdateUserProfileFromAuthenticationEvent(Tuple<bool?, UserInfo, NetworkSettings, object, object, object> authenticationEvent)
        {
        }
    }
}
