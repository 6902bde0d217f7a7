/*
 * Handles sign-in, password change and sign-out for the web site. The GET Login either sends the
 * visitor to the cookie portal or renders a login form. Which options that form shows depends on
 * whether the request comes from a privileged network and on the configured authentication
 * authority. The POST Login passes credentials to ValidateLogin, which picks role provider,
 * network segment, Windows or directory authentication from the authority type and the chosen
 * option; the outcome is then written to the user profile log and either issues a
 * forms-authentication cookie or redisplays the form. Network settings are fetched lazily from the
 * settings service and cached in one field used by every action and helper of an instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using NLog;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Managers.NetworkAudit;
using BrareTra.RALNOTEC.Web.ViewModels.Authentication;
using BrareTra.Web.Infrastructure;
using BrareTra.Web;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Controller for the login, password reset and logout pages; all credential checks run through
    /// ValidateLogin or the password-change services chosen in ResetPassword.
    /// </summary>
    public class AuthenticationController : BaseController
    {
        private readonly ISettingsRetrieveService _settingsService;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Cache for the network settings, filled on first need through "??" so later reads in the
        /// same instance reuse it instead of calling the settings service again; the Apply helpers
        /// also assign it from their argument.
        /// </summary>
        private NetworkSettings _networkSettings;
        private readonly IDirectoryService _directoryService;
        private readonly IUserService _userService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AuthenticationController" /> class.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="directoryService">The directory service.</param>
        public AuthenticationController(ISettingsRetrieveService settingsService, IUserService userService,
            IDirectoryService directoryService)
        {
            // The services are stored without null checks, so a null dependency shows up only when
            // an action that uses it runs.
            _settingsService = settingsService;
            _directoryService = directoryService;
            _userService = userService;
        }

        /// <param name="returnUrl">The return URL.</param>
        /// <param name="forceNetwork">if set to <c>true</c> [force network].</param>
        /// <param name="overrideCookieAuthOption">if set to <c>true</c> [override cookie authentication option].</param>
        [HttpGet]
        public ActionResult Login(string returnUrl, bool forceNetwork = false, bool overrideCookieAuthOption = false)
        {
            /*
				We want to use cookie or forms authentication for read-only/user portal
				and we want to use user segement windows or active directory authentication
				for anything that allows configuration changes
			*/

            if (CurrentUser != null)
            {
                // A request that already carries an authenticated user never sees the form;
                // forceNetwork plays no part in this or any later decision here.
                logger.Debug($"Authenticated via cookie -- bypassing login");
                return RedirectToAction("Index", "Home");
            }

            var vm = new LoginViewModel();
            vm.ReturnUrl = returnUrl;

            // overrideCookieAuthOption lets a caller insist on the full login form even when
            // CookiePortal would choose the cookie flow for this return URL.
            if (!overrideCookieAuthOption && MvcApplication.CookiePortal(HttpContext, returnUrl))
            {
                logger.Debug("User Portal linked optin, cookie usage");
                return RedirectToAction("Login", "AuthenticationCookie");
            }

            /*
                              This is a clever workaround where we make several 3
                              separate authentication components look kind of like one.

                              We don't want to include these with our usual components
                              because there will be confusion over the startup policy
                              Cookies can be configured by GeneralSettingsComponent
                              and Forms Authentication can be configured by GeneralSettings

                              However, ActiveDirectory and Network Segment
                              presence detection are all configured by Network Settings Component

                              There might be a good way to simplify this by adding the policies
                            DB after all.
                              */
            if ("true".Equals(Server.UrlDecode(Request.QueryString["unauthorized"]),
                StringComparison.InvariantCultureIgnoreCase))
            {
                // The flag is compared case-insensitively after URL decoding, so
                // "unauthorized=TRUE" shows the message too; any other value, or no value, leaves
                // it off.
                vm.HasErrorMessage = true;
                vm.ErrorMessageText = "You do not have permission to access that area of the site";
            }

            // Fetched once and cached; the labels and the privilege check below all read the same
            // settings object.
            _networkSettings = _networkSettings ?? _settingsService.GetNetworkSettings();

            // The user name comes from the network security settings, not from the request, so the
            // label reads the same for every visitor.
            vm.WindowsAutoLoginText =
                $"Login Automatically Using Windows {_networkSettings.NetworkSecurity.GetWindowsUserName()}";

            vm.ActiveDirectoryLoginText =
                $"Login Using your Active Directory Account ({_networkSettings.NetworkSecurity.ActiveDirectoryInfo.GetUserName()})";

            //At this point we need to see if we're on a privileged network
            if (AuthenticationUtilities.DetectPrivileged(_networkSettings.NetworkSecurity))
            {
                // Only a privileged network gets the option switches worked out from the authority
                // type; ApplyLoginOptions is handed the cached settings, so the cache keeps its
                // value.
                this.ApplyLoginOptions(vm, _networkSettings);
            }
            else
            {
                // On an unprivileged network all three credential options are hidden, whatever the
                // authority type is.
                vm.HideActiveDirectoryAuthentication = true;
                vm.HideExplicitPAUserAuthentication = true;
                vm.HideWindowsAutoLogin = true;
            }

            // The whole view model is serialised to the debug log before rendering.
            logger.Debug($"{vm.ToJsonLoggerString()}");

            return View(vm);
        }

        /// <param name="loginInfo">The login information.</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Login(LoginViewModel loginInfo)
        {
            // The posted model is logged as JSON before any check, including the already-signed-in
            // shortcut below.
            logger.Debug($"{loginInfo.ToJsonLoggerString()}");

            if (CurrentUser != null)
            {
                logger.Debug($"Authenticated via cookie -- bypassing login");
                // Same shortcut as the GET action: an existing user is sent home and the posted
                // credentials are ignored.
                return RedirectToAction("Index", "Home");
            }

            /*
              Note that at this stage we may have pulled some information in from the network
              roaming token. We will use the supplied LDAP credentials if this information
              doesn't match the network profile.
            */

            logger.Debug("Validating '{0} - [{1}] ' ", loginInfo.UserName, loginInfo.AuthOption);

            // ValidateLogin may change loginInfo.AuthOption when an InitialLogin is rerouted to
            // Windows or segment login, so the option tests below see the rerouted value. It may
            // also return null, for example when the authority is All, the option is InitialLogin
            // and no roaming token is found; then none of the logging branches match.
            var result = ValidateLogin(loginInfo);

            // Access logging and the special-password check happen only when the request is not
            // yet authenticated.
            if (!Request.IsAuthenticated)
            {
                // The profile logger is fetched from the data layer for each post rather than
                // injected.
                var userProfileLogger = BrareTra.RALNOTEC.DataLayer.DataLayerFactory.GetUserProfileLogger();

                // Each of the three logged options has a success branch and a failure branch;
                // other options, such as ExplicitLanraRixUser or an InitialLogin that was not
                // rerouted, are not written to the profile log.
                if (result != null && result.Success.Value && loginInfo.AuthOption == PAAuthenticationOption.LDAP)
                {
                    logger.Debug("{0} Logged on via LDAP", loginInfo.UserName);
                    userProfileLogger.LogAccessLDAP(new UserInfo(loginInfo.UserName, null),
                        Request, MvcApplication.rhttpdbOn);
                }
                else if (result != null && result.Success == false &&
                         loginInfo.AuthOption == PAAuthenticationOption.LDAP)
                {
                    // Default failure text; it is replaced below only when the result carries a
                    // non-blank error message, which is then shown as the LDAP result code.
                    Exception exToLog = new
                        UnauthorizedAccessException($"Login for user {loginInfo.UserName} failed. Authentication Option: {loginInfo.AuthOption}");

                    if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                    {
                        exToLog = new UnauthorizedAccessException(
                            $"Login for user {loginInfo.UserName} failed. Authentication Option: {loginInfo.AuthOption}. LDAP Result Code: {result.ErrorMessage}");
                    }


                    // The failure goes both to the application log as an error and to the user
                    // profile log with the request details.
                    logger.Error(exToLog, $"{loginInfo.UserName} ERROR via LDAP");
                    userProfileLogger.LogAccessFailedLDAP(new UserInfo(loginInfo.UserName, null), exToLog,
                        Request, MvcApplication.rhttpdbOn);
                }
                else if (result != null && result.Success.Value &&
                         loginInfo.AuthOption == PAAuthenticationOption.NetworkSegment)
                {
                    logger.Debug("{0} Logged on via Segment", loginInfo.UserName);
                    userProfileLogger.LogAccessSegment(new UserInfo(loginInfo.UserName, null),
                        Request, MvcApplication.rhttpdbOn);
                }
                else if (result != null && result.Success == false &&
                         loginInfo.AuthOption == PAAuthenticationOption.NetworkSegment)
                {
                    // Segment failures carry a fixed message; any error text from the result is
                    // not included.
                    var exToLog = new UnauthorizedAccessException(
                        $"Login for user {loginInfo.UserName} failed. Authentication Option: NetworkSegment");
                    logger.Error(exToLog, $"{loginInfo.UserName} ERROR via Segment");
                    userProfileLogger.LogAccessFailedSegment(new UserInfo(loginInfo.UserName, null),
                        exToLog, Request, MvcApplication.rhttpdbOn);
                }
                else if (result != null && result.Success.Value &&
                         loginInfo.AuthOption == PAAuthenticationOption.WindowsAccount)
                {
                    logger.Debug("{0} Logged on via Windows", loginInfo.UserName);
                    userProfileLogger.LogAccessWindows(new UserInfo(loginInfo.UserName, null),
                        Request, MvcApplication.rhttpdbOn);
                }
                else if (result != null && result.Success == false &&
                         loginInfo.AuthOption == PAAuthenticationOption.WindowsAccount)
                {
                    // Windows failures likewise log a fixed message naming only the user and the
                    // option.
                    var exToLog = new UnauthorizedAccessException(
                        $"Login for user {loginInfo.UserName} failed. Authentication Option: WindowsAccount");
                    logger.Error(exToLog, $"{loginInfo.UserName} ERROR via Windows");
                    userProfileLogger.LogAccessFailedWindows(new UserInfo(loginInfo.UserName, null),
                        exToLog, Request, MvcApplication.rhttpdbOn);
                }

                // The "SPECIALPASSWORDRETRIEVED" marker in the error message, matched
                // case-insensitively, turns on the reset-password panel whether or not the login
                // succeeded.
                if (result != null)
                {
                    if (result.ErrorMessage != null &&
                        result.ErrorMessage.Equals("SPECIALPASSWORDRETRIEVED", StringComparison.InvariantCultureIgnoreCase))
                    {
                        loginInfo.ResetPasswordVisibility = PAStatics.ShowElement;
                    }
                }
            }
                // A null Success counts as failure here, so a missing result and an undecided
                // result both fall into the else branch.
                if (result != null && result.Success != null && (bool) result.Success)
            {
                logger.Debug("Authentication Successful");
                if (result.Success != null)
                {
                    // A non-null ResetLanraRixDisplayPassword switches the success path to showing
                    // a stored display password instead of signing in; only when it is null is the
                    // cookie issued.
                    logger.Debug("ResetPasswordPAdminFlag = {0}", result.ResetLanraRixDisplayPassword);
                    if (result.ResetLanraRixDisplayPassword != null)
                    {
                        logger.Debug("Web Display password retrieved: {0}",
                            !string.IsNullOrWhiteSpace(result.WebPortalDisplayPassword));

                        // When the display password is non-blank it is copied into the model and
                        // the form is shown again with the reset panel visible; no cookie is
                        // issued on this path.
                        if (!string.IsNullOrWhiteSpace(result.WebPortalDisplayPassword))
                        {
                            logger.Debug("Setting Password Values");

                            loginInfo.SetOldWebPortalPasswordValue = result.WebPortalDisplayPassword;
                            loginInfo.ResetPasswordVisibility = PAStatics.ShowElement;

                            return View(loginInfo);
                        }
                    }
                    else
                    {
                        logger.Debug("Completed login process");
                        // The forms cookie is issued only here, after authentication succeeded and
                        // no display-password flag was set.
                        SignIn(loginInfo.UserName, loginInfo.RememberMe);

                        if (!string.IsNullOrWhiteSpace(loginInfo.ReturnUrl) &&
                            Url.IsLocalUrl(loginInfo.ReturnUrl) &&
                            !loginInfo.ReturnUrl.StartsWith("/siteadmin",
                                StringComparison.InvariantCultureIgnoreCase) &&
                            !loginInfo.ReturnUrl.StartsWith("/systemadmin",
                                StringComparison.InvariantCultureIgnoreCase))
                        {
                            return Redirect(loginInfo.ReturnUrl);
                        }
                        return RedirectToAction("Index", "Home");
                    }
                }
            }
            else
            {
                // Failure path: the reset panel is shown only for the special marker and hidden
                // for every other error, including a null result.
                logger.Debug("Authentication Failed");

                if (result?.ErrorMessage != null &&
                    result.ErrorMessage.Equals("SPECIALPASSWORDRETRIEVED", StringComparison.InvariantCultureIgnoreCase))
                {
                    loginInfo.ResetPasswordVisibility = PAStatics.ShowElement;
                }
                else
                {
                    loginInfo.ResetPasswordVisibility = PAStatics.HiddenElement;
                }

                return View(loginInfo);
            }
			// Reached after a successful login whose display-password flag is set but whose
			// display password is blank; the form comes back without signing in.
			return View(loginInfo);
        }

        /// <summary>
        ///     Resets the password.
        /// </summary>
        /// <param name="returnUrl">The return URL.</param>
        [AuthorizeQUASATOSecurity]
        [HttpGet]
        public ActionResult ResetPassword(string returnUrl)
        {
            // The return URL is logged and carried on the model so the POST can redirect back
            // after a successful change.
            logger.Debug("{0}", returnUrl);
            var vm = new ResetPasswordViewModel();
            vm.ReturnUrl = returnUrl;
            // With a signed-in user, "force=true" in the query string fills the user name field
            // with the current account; without it, the field is left empty.
            if (CurrentUser != null)
            {
                vm.CurrentUserName = CurrentUser.UserName;
                if ("true".Equals(Server.UrlDecode(Request.QueryString["force"]), StringComparison.InvariantCultureIgnoreCase))
                {
                    vm.UserName = vm.CurrentUserName;
                }
            }

            // The cached settings are used when present; otherwise they are fetched, and
            // ApplyResetPasswordAuthority then stores them in the field.
            var networkSettings = _networkSettings ?? _settingsService.GetNetworkSettings();
            //At this point we need to see if we're on a privileged network
            if (AuthenticationUtilities.DetectPrivileged(networkSettings.NetworkSecurity))
            {
                // On a privileged network the view gets the authority flags it needs to decide
                // which password store the change will target.
                ApplyResetPasswordAuthority(vm, networkSettings);
            }
            else
            {
                // Off a privileged network the form is still rendered, with an error message and
                // none of the authority flags set.
                vm.ErrorMessage = "Web Portal Password Required: must be on privileged network";
                vm.HasErrorMessage = true;

                // Diagnostic text listing the user names, authority flags, client address and
                // configured network address and mask that the privilege check compared.
                StringBuilder debuggingString = new StringBuilder();

                debuggingString.AppendLine($"Current User Name: {vm.CurrentUserName}");
                debuggingString.AppendLine($"UserName: {vm.UserName}");
                debuggingString.AppendLine($"Authentication Authority Is Role Provider: {vm.AuthenticationAuthorityIsRoleProvider}");
                debuggingString.AppendLine($"Authentication Authority Is Active Directory Provider: {vm.AuthenticationAuthorityIsActiveDirectoryProvider}");
                debuggingString.AppendLine($"Authentication Authority Is All Provider: {vm.AuthenticationAuthorityIsAllProvider}");
                debuggingString.AppendLine($"IP Address AS BYTES: {PAStatics.GetRequestIPAddress(Request).GetAddressBytes()}");
                debuggingString.AppendLine($"IP Address AS STRING: {PAStatics.GetRequestIPAddress(Request).ToString()}");
                debuggingString.Append($"Unprivileged: NetworkAddress: {networkSettings.NetworkSecurity.NetworkAddress} SubnetMask: {networkSettings.NetworkSecurity.SubnetMask}");

                // The diagnostics are appended to the visible error message after a newline, so
                // the page shows the same details that are logged.
                vm.ErrorMessage = $"{vm.ErrorMessage}\n{debuggingString}";

                // The same diagnostic block goes to the log as a warning.
                logger.Warn($"Web Portal Password Required: {debuggingString}");
            }

            return View(vm);
        }

        /// <summary>
        ///     Resets the password.
        /// </summary>
        /// <param name="resetInfo">The reset information.</param>
        [ValidateAntiForgeryToken]
        [AuthorizeQUASATOSecurity]
        [HttpPost]
        public ActionResult ResetPassword(ResetPasswordViewModel resetInfo)
        {
            // The model is logged through its ToString before validation.
            logger.Debug("{0}", resetInfo);

            // Each required field adds its own model error; all four checks run, so several errors
            // can pile up at once.
            if (string.IsNullOrWhiteSpace(resetInfo.UserName))
            {
                ModelState.AddModelError("UserName", "UserName is required");
            }

            if (string.IsNullOrWhiteSpace(resetInfo.OldPassword))
            {
                ModelState.AddModelError("OldPassword", "Old Password is required");
            }

            if (string.IsNullOrWhiteSpace(resetInfo.NewPassword))
            {
                ModelState.AddModelError("NewPassword", "New Password is required");
            }

            if (string.IsNullOrWhiteSpace(resetInfo.ConfirmPassword))
            {
                ModelState.AddModelError("ConfirmPassword", "New Password Confirmation is required");
            }

            // The mismatch test uses plain string equality, so two blank fields pass it, while New
            // "a" with Confirm "" gives ConfirmPassword both the required error and the mismatch
            // error.
            if (resetInfo.NewPassword != resetInfo.ConfirmPassword)
            {
                ModelState.AddModelError("ConfirmPassword", "Password Confirmation is different");
            }

            // On validation failure the GET action rebuilds a fresh model with a null return URL;
            // the errors added above stay in this controller's ModelState and are shown by that
            // view.
            if (ModelState.IsValid == false)
            {
                resetInfo.MaintainState = true;
                return ResetPassword((string)null);
            }

            // Filled by exactly one of the branches below.
            AuthenticationResult result = null;

            /*We're a front end... need to send this up to the database */
            if (MvcApplication.OperationMode == ProjectOperationModes.DisplayFrontEnd)
            {
				/*This wants to do an out of channel call back to the IIS server*/
				var dbResp =
					DataLayerFactory.GetRoleAuthenticationService()
						.OutOfChannelChangePassword(resetInfo.UserName, resetInfo.OldPassword, resetInfo.NewPassword);
				// In front-end mode a response whose Success is null or false stops here with its
				// own message or a default text; the authority switch below is not consulted.
				if (dbResp != null && (!dbResp.Success.HasValue || dbResp.Success.Value == false))
				{
					resetInfo.SetErrorMessage(dbResp.ErrorMessage ?? "Unable to Reset Password", Request.IsLocal, dbResp.Exception);
                    resetInfo.MaintainState = PAStatics.ShowElement;
					return View(resetInfo);
				}
				// A successful out-of-channel response becomes the result checked by the shared
				// success test below.
				result = dbResp;
            }
            else /*We're here and need to follow the AuthProvider switch */
            {
                // A local copy only; unlike the GET action, this path does not store fetched
                // settings in the field.
                NetworkSettings networkSettings = _networkSettings ?? _settingsService.GetNetworkSettings();

                var adInfo = networkSettings.NetworkSecurity.ActiveDirectoryInfo;
                // The authority type chosen in network settings decides which store receives the
                // change.
                switch (adInfo.AuthenticationAuthorityType)
                {
                    // Role-provider authority changes the password only in the role provider
                    // store.
                    case PAAuthenticationAuthorityType.RoleProviders:
                        result = DataLayerFactory.GetRoleProviderManagementService().ChangePassword(
                            resetInfo.UserName, resetInfo.OldPassword, resetInfo.NewPassword);
                        break;
                    case PAAuthenticationAuthorityType.ActiveDirectory:
                        // Active Directory authority changes the password only through the
                        // injected directory service.
                        result = _directoryService.ResetPassword(resetInfo.UserName, resetInfo.OldPassword,
                            resetInfo.NewPassword);
                        break;
                    case PAAuthenticationAuthorityType.All:
                        // With All, the directory service also receives the role provider
                        // management service, leaving it to apply the change across both stores.
                        result = _directoryService.ResetPassword(resetInfo.UserName, resetInfo.OldPassword,
                            resetInfo.NewPassword,DataLayerFactory.GetRoleProviderManagementService());
                        break;
                    default:
                        // Any other authority tries the Active Directory management service first.
                        result = DataLayerFactory.GetActiveDirectoryManagementService().ResetPassword(
                            resetInfo.UserName, resetInfo.OldPassword, resetInfo.NewPassword);
                        // The role provider is tried only when the first result is exactly false;
                        // a null Success keeps the Active Directory result.
                        if (result.Success == false)
                        {
                            result = DataLayerFactory.GetRoleProviderManagementService().ChangePassword(
                                resetInfo.UserName, resetInfo.OldPassword, resetInfo.NewPassword);
                        }
                        break;
                }
            }

            // A null Success is treated as failure, so only an explicit true redirects.
            if (result.Success ?? false)
            {
                // Default landing page after a change depends on the operation mode.
                var returnURL = MvcApplication.OperationMode == ProjectOperationModes.DisplayFrontEnd
                    ? "/AuthenticationCookie/Index"
                    : "/Home/Index";

                // A non-blank local return URL overrides that default; a non-local one is ignored.
                if (!string.IsNullOrWhiteSpace(resetInfo.ReturnUrl) && Url.IsLocalUrl(resetInfo.ReturnUrl))
                {
                    returnURL = resetInfo.ReturnUrl;
                }
                return Redirect(returnURL);
            }

            // On failure the form is shown again with the provider's message, or a default text,
            // and the exception handed to the model.
            resetInfo.SetErrorMessage(result.ErrorMessage ?? "Unable to Reset Password", Request.IsLocal,
                result.Exception);
            return View(resetInfo);
        }

        /// <summary>Logout</summary>
        /// <returns>
        ///     Redirect to homepage
        /// </returns>
        [HttpGet]
        [Authorize]
        public ActionResult Logout()
        {
            // Session contents are cleared before the forms cookie is removed.
            Session.RemoveAll();
            Session.Clear();
            // SignOut removes the forms-authentication ticket, so the next request has no
            // CurrentUser.
            FormsAuthentication.SignOut();

            return Redirect(Request.UrlReferrer == null
                ? "http://localhost"
                : (Request.UrlReferrer.ToString()));
        }

        /// <param name="resetPasswordViewModel">The vm.</param>
        /// <param name="networkSettings">The network settings.</param>
        private void ApplyResetPasswordAuthority(ResetPasswordViewModel resetPasswordViewModel, NetworkSettings networkSettings = null)
        {
            // When the cache is empty it takes the argument or, failing that, freshly fetched
            // settings; when the cache is already set, the argument is assigned to it instead.
            _networkSettings = _networkSettings == null ? networkSettings ?? _settingsService.GetNetworkSettings() : networkSettings;

            // The flags are the strings "true" or "false". The AD flag is the negation of the
            // role-provider flag, so authority All gives RoleProvider "false", ActiveDirectory
            // "true" and All "true".
            resetPasswordViewModel.AuthenticationAuthorityIsRoleProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.RoleProviders ? "true" : "false";
            resetPasswordViewModel.AuthenticationAuthorityIsActiveDirectoryProvider = !("true".Equals(resetPasswordViewModel.AuthenticationAuthorityIsRoleProvider, StringComparison.CurrentCultureIgnoreCase)) ? "true" : "false";
            resetPasswordViewModel.AuthenticationAuthorityIsAllProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.All ? "true" : "false";
        }

        /// <param name="vm">The vm.</param>
        /// <param name="networkSettings">The network settings.</param>
        private void ConfigureLoginOptions(LoginViewModel vm, NetworkSettings networkSettings = null)
        {
            // Same cache rule as ApplyResetPasswordAuthority; the body of this method matches
            // ApplyLoginOptions.
            _networkSettings = _networkSettings == null ? networkSettings ?? _settingsService.GetNetworkSettings() : networkSettings;

            // String flags worked out exactly as in ApplyLoginOptions, so authority All sets both
            // the AD flag and the All flag to "true".
            vm.AuthenticationAuthorityIsRoleProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.RoleProviders ? "true" : "false";
            vm.AuthenticationAuthorityIsActiveDirectoryProvider = !("true".Equals(vm.AuthenticationAuthorityIsRoleProvider, StringComparison.CurrentCultureIgnoreCase)) ? "true" : "false";
            vm.AuthenticationAuthorityIsAllProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.All ? "true" : "false";

            // Role-provider authority shows only the explicit user form.
            if ("true".Equals(vm.AuthenticationAuthorityIsRoleProvider))
            {
                vm.HideExplicitPAUserAuthentication = false;
                vm.HideActiveDirectoryAuthentication = true;
                vm.HideWindowsAutoLogin = true;
            }
            /*not just AD anymore - can try a variety of schemes */
            else if ("false".Equals(vm.AuthenticationAuthorityIsRoleProvider))
            {
                // For any other authority, Active Directory and Windows login are shown only when
                // VerifyADPrivAccess passes for the network security settings.
                vm.HideActiveDirectoryAuthentication =
                    !IPAISecurityADSearch.VerifyADPrivAccess(_networkSettings.NetworkSecurity);
                vm.HideExplicitPAUserAuthentication = false;
                vm.HideWindowsAutoLogin =
                    !IPAISecurityADSearch.VerifyADPrivAccess(_networkSettings.NetworkSecurity);
            }

            // An enabled network segment always makes the explicit user form visible, overriding
            // both branches above.
            if (_networkSettings.NetworkSecurity.NetworkSegmentEnabled != null
                && _networkSettings.NetworkSecurity.NetworkSegmentEnabled == true)
            {
                vm.HideExplicitPAUserAuthentication = false;
            }
        }

        /// <param name="loginInfo">The login information.</param>
        private AuthenticationResult ValidateLogin(LoginViewModel loginInfo)
        {
            // Credentials are bundled with the client host address, which the segment, Windows and
            // role-provider services receive with the user name and password.
            var userInfo = new UserInfo(this.Request.UserHostAddress, loginInfo.UserName, loginInfo.Password);

            // Cached or fetched settings; the authority type read here decides the whole
            // authentication order below.
            _networkSettings = _networkSettings ?? _settingsService.GetNetworkSettings();

            AuthenticationResult result = null;

            logger.Debug("{0}", _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType);

            // Each authority case leaves one AuthenticationResult or null; under All and
            // RoleProviders an InitialLogin can instead return the result of a recursive call.
            switch (_networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType)
            {
                // Under All the user's chosen option picks exactly one mechanism, with a fallback
                // only for ExplicitLanraRixUser.
                case PAAuthenticationAuthorityType.All:
                    if (loginInfo.AuthOption == PAAuthenticationOption.LDAP)
                    {
                        // LDAP sends the raw user name and password to the directory service.
                        result = _directoryService.Authenticate(loginInfo.UserName, loginInfo.Password);
                    }
                    else if (loginInfo.AuthOption == PAAuthenticationOption.NetworkSegment)
                    {
                        // Admin write access is decided by AllowAdminPrivileges for the segment
                        // option before the segment service sees the user.
                        userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                            PAAuthenticationOption.NetworkSegment, this.Request, _networkSettings);

                        result = DataLayerFactory.GetSegmentManagementService().Authenticate(userInfo);
                    }
                    else if (loginInfo.AuthOption == PAAuthenticationOption.WindowsAccount)
                    {
                        if (!string.IsNullOrWhiteSpace(loginInfo.UserName)
                            && loginInfo.UserName.Contains("\\"))
                        {
                            userInfo.Username = loginInfo.UserName.Split('\\').LastOrDefault();
                        }

                        userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                            PAAuthenticationOption.WindowsAccount, this.Request, _networkSettings);
                        result = DataLayerFactory.GetWindowsManagementService().Authenticate(userInfo);
                    }
                    else if (loginInfo.AuthOption == PAAuthenticationOption.ExplicitLanraRixUser)
                    {
                        // The explicit user option tries the role provider store first and falls
                        // back to the directory service when Success is null or false.
                        result = DataLayerFactory.GetRoleProviderManagementService().Authenticate(userInfo);
                        if (result.Success == null || ((bool)result.Success) == false)
                        {
                            result = _directoryService.Authenticate(loginInfo.UserName, loginInfo.Password);
                        }
                    }
                    else if (loginInfo.AuthOption == PAAuthenticationOption.InitialLogin)
                    {
                        try
                        {
                            // Marks this as a full login attempt; the RoleProviders case sets the
                            // same flag to false.
                            userInfo.FullLoginAttempt = true;

                            // The tuple holds the roaming token in Item1 and whether one was found
                            // in Item2.
                            var tokenHolder = QUASATOSecurityUtilities.GetWindowsAuthResponseToken(this.Request);
                            userInfo.NetworkRoamingToken = tokenHolder.Item1;
                            userInfo.HasNetworkRoamingToken = tokenHolder.Item2;

                            // With a token, a default option of Windows or segment, and both user
                            // name and password non-blank, the option is rewritten and validation
                            // runs again. The recursion ends after one step because the new option
                            // is no longer InitialLogin; every other combination leaves the result
                            // null.
                            if (userInfo.HasNetworkRoamingToken ?? false)
                            {
                                var opt =
                                    AuthenticationUtilities.DefaultAuthenticationOption(_networkSettings.NetworkSecurity,
                                        Request);
                                if ((opt == PAAuthenticationOption.WindowsAccount
                                     || opt == PAAuthenticationOption.NetworkSegment)
                                    && string.IsNullOrWhiteSpace(loginInfo.UserName) == false
                                    && string.IsNullOrWhiteSpace(loginInfo.Password) == false)
                                {
                                    logger.Debug("Resetting Login Authentiocation OptionL {0}", loginInfo.AuthOption);
                                    loginInfo.AuthOption = opt;
                                    return this.ValidateLogin(loginInfo);
                                }
                            }
                        }
                        catch (Exception initEx)
                        {
                            // Exceptions while reading the token are logged as warnings and
                            // swallowed, leaving the result null.
                            logger.Warn(initEx, "Unable to Determine Auto Login Default Handling");
                        }
                    }
                    else
                    {
                        // Any option not handled above produces a null result.
                        logger.Warn("Default Authentication Method Not Set");
                    }
                    break;
                /*
				If this is the case, we want results with a failure on these as well, since for each
				system, 1 and only 1 of these should return true
			    */
                case PAAuthenticationAuthorityType.ActiveDirectory:
                    // Active Directory authority walks segment, Windows and directory login in
                    // that order, moving on only when the previous result is exactly false.
                    userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                        PAAuthenticationOption.NetworkSegment, this.Request, _networkSettings);

                    if (_networkSettings.NetworkSecurity.NetworkSegmentEnabled ?? false)
                    {
                        result = DataLayerFactory.GetSegmentManagementService().Authenticate(userInfo);
                    }
                    else
                    {
                        // With segments disabled a failed result is created so that the Windows
                        // step still runs.
                        result = new AuthenticationResult
                        {
                            Success = false,
                            ErrorMessage = "Unable to Authenticate Via Network"
                        };
                    }

                    // Admin write access is worked out again for the Windows option before the
                    // Windows service runs.
                    if (result.Success == false)
                    {
                        userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                            PAAuthenticationOption.WindowsAccount, this.Request, _networkSettings);
                        result = DataLayerFactory.GetWindowsManagementService().Authenticate(userInfo);
                    }

                    // The directory service is the last resort; any other outcome, true or null,
                    // goes to the else branch.
                    if (result.Success == false)
                    {
                        result = _directoryService.Authenticate(loginInfo.UserName, loginInfo.Password);
                    }
                    else
                    {
                        // After a success, when the form reported no roaming token and either a
                        // token or a password is present, the user profile is updated from this
                        // authentication event.
                        if (result.Success != null
                            && (bool)result.Success
                            && loginInfo.HasNetworkRoamingToken == false
                            && (userInfo.NetworkRoamingToken != null
                                || loginInfo.Password != null))
                        {
                            logger.Debug("Correcting Network Roaming Token");
                            // The update runs only when the ENABLE_PA_AUTH_UPDATE_USERPROFILE
                            // environment variable, converted by ConvertBoolToNullableBool with
                            // true as its second argument, comes out true.
                            if (PAUitilties.ConvertBoolToNullableBool(
                                Environment.GetEnvironmentVariable("ENABLE_PA_AUTH_UPDATE_USERPROFILE"), true) == true)
                            {
                                // Local function wrapping the profile update; the tuple carries
                                // true, the user info and the network settings, with its last
                                // three slots left null.
                                void CorrectNetworkRoaming() => DataLayerFactory
                                    .GetUserProfileManagementService()
                                    .CheckUpdateUserProfileFromAuthenticationEvent(
                                        new Tuple<bool?, UserInfo, NetworkSettings, object, object, object>(true,
                                            userInfo,
                                            _networkSettings,
                                            null, null, null));

                                // Invoked immediately, inside the same gate that defined it.
                                CorrectNetworkRoaming();
                            }
                        }
                    }
                    break;

                /* If the Authority is RoleProviders, we want to authenticate using the local
			       PA roles*/
                case PAAuthenticationAuthorityType.RoleProviders:

                    /* if the user chose to automatically log in */
                    if (loginInfo.AuthOption == PAAuthenticationOption.InitialLogin)
                    {
                        // Same token-based rerouting as in the All case, but with FullLoginAttempt
                        // set to false.
                        try
                        {
                            userInfo.FullLoginAttempt = false;
                            var tokenHolder = QUASATOSecurityUtilities.GetWindowsAuthResponseToken(this.Request);
                            userInfo.NetworkRoamingToken = tokenHolder.Item1;
                            userInfo.HasNetworkRoamingToken = tokenHolder.Item2;

                            if (userInfo.HasNetworkRoamingToken ?? false)
                            {
                                var opt =
                                    AuthenticationUtilities.DefaultAuthenticationOption(_networkSettings.NetworkSecurity,
                                        Request);
                                if ((opt == PAAuthenticationOption.WindowsAccount
                                     || opt == PAAuthenticationOption.NetworkSegment)
                                    && string.IsNullOrWhiteSpace(loginInfo.UserName) == false
                                    && string.IsNullOrWhiteSpace(loginInfo.Password) == false)
                                {
                                    logger.Debug("Resetting Login Authentiocation OptionL {0}", loginInfo.AuthOption);
                                    loginInfo.AuthOption = opt;
                                    // The recursive call returns directly, so the role-provider
                                    // attempt below is skipped for a rerouted login.
                                    return ValidateLogin(loginInfo);
                                }
                            }
                        }
                        catch (Exception initEx)
                        {
                            logger.Warn(initEx, "Unable to Determine Auto Login Default Handling");
                        }
                    }

                    // Reached for every option that was not rerouted, including an InitialLogin
                    // whose token lookup failed, so role-provider authority always ends with a
                    // role-provider check.
                    result = DataLayerFactory.GetRoleProviderManagementService().Authenticate(userInfo);
                    break;

                /*
				This is the default authority which uses our current pa roles database firsts,
				then attempts LDAP
			    */
                default:
                    /*Attempt to authenticate using the lanrarix framework*/
                    result = DataLayerFactory.GetRoleProviderManagementService().Authenticate(userInfo);

                    /*If that fails attempt segments*/
                    if ((result.Success == null || result.Success == false))
                    {
                        // Any other authority starts with the role provider; a null or false
                        // Success moves on to segment, Windows and directory login in turn. For
                        // example, role provider null, segments disabled and Windows false leads
                        // to the directory service.
                        userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                            PAAuthenticationOption.NetworkSegment, this.Request, _networkSettings);

                        if (_networkSettings.NetworkSecurity.NetworkSegmentEnabled ?? false)
                        {
                            result = DataLayerFactory.GetSegmentManagementService().Authenticate(userInfo);
                        }
                        else
                        {
                            result = new AuthenticationResult
                            {
                                Success = false,
                                ErrorMessage = "Unable to Authenticate Via Network"
                            };
                        }
                        /*if unsuccessful attempt windows auth */
                        if (result.Success == false)
                        {
                            // After the segment step only an exactly false result reaches Windows
                            // login.
                            userInfo.FullAdminWriteAccess = AuthenticationUtilities.AllowAdminPrivileges(
                                PAAuthenticationOption.WindowsAccount, this.Request, _networkSettings);

                            result = DataLayerFactory.GetWindowsManagementService().Authenticate(userInfo);
                        }
                        /*if unsuccessful attempt AD */
                        if (result.Success == false)
                        {
                            // Directory login runs only when Windows also returned exactly false.
                            result = _directoryService.Authenticate(
                                loginInfo.UserName, loginInfo.Password);
                        }
                    }
                    break;
            }

            // May be null under All and RoleProviders; callers check for null before reading
            // Success.
            return result;
        }

        /// <summary>
        ///     Issues the login cookie; what the user may do is read from their security profile at
        ///     each request (see PrincipalExtensions.HasAnyPolicy).
        /// </summary>
        private void SignIn(string userName, bool persistent)
        {
            // The cookie is only added to the response; the current request stays unauthenticated
            // until the browser sends it back, so callers redirect right after.
            Response.Cookies.Add(FormsAuthentication.GetAuthCookie(userName, persistent));
        }

        /// <summary>
        ///     Gets the network settings.
        /// </summary>
        private NetworkSettings GetNetworkSettings()
        {
            // The assignment expression both fills the cache and returns it.
            return _networkSettings = _networkSettings ?? _settingsService.GetNetworkSettings();
        }

        /// <summary>
        /// Sets the three authority flags and the hide switches for the login form; Login calls it
        /// only for privileged networks.
        /// </summary>
        private void ApplyLoginOptions(LoginViewModel vm, NetworkSettings networkSettings = null)
        {
            // When the cache is empty the argument, or freshly fetched settings, fill it; when it
            // is set, the argument is assigned to it, and Login passes the cached value itself.
            _networkSettings = _networkSettings == null ? networkSettings ?? _settingsService.GetNetworkSettings() : networkSettings;

            // Flags are strings; the AD flag is the negation of the role-provider flag, so All
            // gives AD "true" and All "true".
            vm.AuthenticationAuthorityIsRoleProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.RoleProviders ? "true" : "false";
            vm.AuthenticationAuthorityIsActiveDirectoryProvider = !("true".Equals(vm.AuthenticationAuthorityIsRoleProvider, StringComparison.CurrentCultureIgnoreCase)) ? "true" : "false";
            vm.AuthenticationAuthorityIsAllProvider = _networkSettings.NetworkSecurity.ActiveDirectoryInfo.AuthenticationAuthorityType == PAAuthenticationAuthorityType.All ? "true" : "false";

            // Role-provider authority shows only the explicit user form and hides both
            // directory-based options.
            if ("true".Equals(vm.AuthenticationAuthorityIsRoleProvider))
            {
                vm.HideExplicitPAUserAuthentication = false;
                vm.HideActiveDirectoryAuthentication = true;
                vm.HideWindowsAutoLogin = true;
            }
            /*not just AD anymore - can try a variety of schemes */
            else if ("false".Equals(vm.AuthenticationAuthorityIsRoleProvider))
            {
                // Active Directory and Windows login are offered only when VerifyADPrivAccess
                // passes; the check is evaluated once for each switch.
                vm.HideActiveDirectoryAuthentication = !IPAISecurityADSearch.VerifyADPrivAccess(_networkSettings.NetworkSecurity);
                vm.HideExplicitPAUserAuthentication = false;
                vm.HideWindowsAutoLogin = !IPAISecurityADSearch.VerifyADPrivAccess(_networkSettings.NetworkSecurity);
            }

            // An enabled network segment forces the explicit user form visible regardless of the
            // authority type.
            if (_networkSettings.NetworkSecurity.NetworkSegmentEnabled != null
                && _networkSettings.NetworkSecurity.NetworkSegmentEnabled == true)
            {
                vm.HideExplicitPAUserAuthentication = false;
            }
        }
    }
}
