/*
 * Checks a site user's sign-in against IUserService and lets that user change the PIN password
 * after proving the old one. Both paths resolve the name through Find, which tries it first as a
 * network name and then as a PIN, so they always reach the same user for the same name.
 */
using BrareTra.RALNOTEC.Managers.NetworkAudit;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Sign-in with the site's own users: the user's network name or PIN and PIN password.
    /// </summary>
    public class RoleProviderManagementService
    {
        private readonly IUserService _userService;

        public RoleProviderManagementService(IUserService userService)
        {
            _userService = userService;
        }

        public AuthenticationResult Authenticate(UserInfo userInfo)
        {
            var user = Find(userInfo.Username);
            // Every failure gives the same message: unknown or inactive user, no PIN, empty
            // password, or a PIN and password the service rejects. The password lookup runs last,
            // only after the other checks pass.
            if (user == null || !user.IsActive || string.IsNullOrEmpty(user.PIN) || string.IsNullOrEmpty(userInfo.Password)
                || _userService.GetByPINOrCardAndPassword(user.PIN, userInfo.Password, false) == null)
                return AuthenticationResult.Failed("The user name or password is not correct");
            return new AuthenticationResult { Success = true };
        }

        public AuthenticationResult ChangePassword(string userName, string oldPassword, string newPassword)
        {
            var result = Authenticate(new UserInfo(userName, oldPassword));
            if (result.Success != true)
                return result;
            var changed = _userService.SetPINPassword(Find(userName).UserId, newPassword, false);
            return changed.Success ? new AuthenticationResult { Success = true } : AuthenticationResult.Failed(changed.ToString());
        }

        private User Find(string name)
        {
            return string.IsNullOrEmpty(name) ? null : _userService.GetByNetworkName(name, true) ?? _userService.GetByPIN(name, true);
        }
    }
}
