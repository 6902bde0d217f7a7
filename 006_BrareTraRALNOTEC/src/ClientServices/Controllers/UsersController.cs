/*
 * Serves the signed-in user's data under printapi/users. GetInfo loads the stored user once per
 * request through GetActiveUser and registers a smart card from the identity's "SmartCard" claims,
 * giving a new card a generated PIN. It then builds a UserInfo from the stored user, the session
 * token, the client settings and the identity's claims, and records the client's "agent" header.
 * The other actions return the session token, set the user's PIN password and clear its reset
 * flag, or register a card from posted credentials.
 */
using System;
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Collections.Generic;
using System.Security.Claims;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    using User = BrareTra.RALNOTEC.Models.User;

    [RoutePrefix("printapi/users")]
    public class UsersController : BaseController
    {
        private IUserService _userService;
        private ISettingsRetrieveService _settingsService;
        private IGroupService _groupService;
        private static NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        public UsersController(IUserService userService, ISettingsRetrieveService settingsService, IGroupService groupService)
        {
            _userService = userService;
            _settingsService = settingsService;
            _groupService = groupService;
        }

        /// <summary>
        /// Caches the stored user for this controller instance, so repeated GetActiveUser calls
        /// within one action work on the same object.
        /// </summary>
        private User _activeUser;

        /// <summary>The signed-in user, read once per request, so a change to it is saved with SaveUser.</summary>
        private User GetActiveUser()
        {
            // The lookup runs on the first call only, and later calls return the cached object, so
            // a flag changed on it is the one SaveUser writes. A null result is not cached and is
            // looked up again on the next call.
            return _activeUser ?? (_activeUser = _userService.GetById(CurrentUser.UserId, true));
        }

        [Authorize]
        public IHttpActionResult Get()
        {
            // The bare route carries no content and answers 404 to every caller.
            return NotFound();
        }

        [Route("info")]
        [Authorize]
        public IHttpActionResult GetInfo()
        {
            try
            {
                User user = GetActiveUser();

                IEnumerable<Claim> smartCardClaims = User.Identity is ClaimsIdentity ? ((ClaimsIdentity)User.Identity).FindAll("SmartCard") : null;
                // All SmartCard claim values are joined with commas, so claims "A" and "B" become
                // "A,B". An identity with no such claims gives an empty string, which skips card
                // registration.
                string smartCardClaim = smartCardClaims == null ? null : string.Join(",", smartCardClaims.Select(m => m.Value));
                if (user != null && !string.IsNullOrEmpty(smartCardClaim))
                {
                    _logger.Debug("Registering card {0} if needed", smartCardClaim);

                    UserCard card = _userService.AddCardIfNeeded(user, smartCardClaim);
                    // Only a card added by this call gets a PIN; an existing card keeps the PIN it
                    // has.
                    if (card.IsNew)
                    {
                        string pinCode = new PinGenerator().GeneratePIN(6);
                        _userService.SetUserCardPIN(user, card.CardNumber, pinCode);
                        _logger.Debug("Generated PIN for new card");
                    }
                }

                UserInfo userInfo = PopulateUserInfo(user);

                // Stores the values of the request's "agent" header as the client version this
                // user last used.
                _userService.UpdateLastClientVersion(user, Request.Headers.GetValuesShortList("agent"));
                
                _logger.Debug("Returning user info for {0}", userInfo.Username);
                
                return Ok(userInfo);
            }
            catch(Exception ex)
            {
                _logger.Error(ex);

                InternalErrorResponseMessage.ThrowHttpResponseException(Request, string.Format("Error occured while processing request from User #{0}", GetActiveUser().ID), ex);
                return InternalServerError();
            }
        }

        [Authorize]
        [Route("session")]
        public IHttpActionResult GetSession()
        {
            string session = GetUserSessionToken();
            // A missing or empty token gives 403 with an empty body instead of 200.
            if (string.IsNullOrEmpty(session))
                return Content(HttpStatusCode.Forbidden, string.Empty);
            else
                return Ok(session);
        }

        [Authorize]
        [HttpPost]
        [Route("setpinpassword")]
        public IHttpActionResult SetPINPassword([FromBody] string newPassword)
        {
            if (string.IsNullOrEmpty(newPassword))
                return new ResultWithError(false, string.Empty);

            _logger.Debug("Setting PIN password for user {0}", GetActiveUser().ID);
            bool result = _userService.SetUserPassword(GetActiveUser(), newPassword);

            // The reset flag is cleared and saved only when the password was set and the flag was
            // on; a failed set leaves the flag in place.
            var mustSave = result && result && GetActiveUser().MustSetPassword;
            if (mustSave)
            {
                _logger.Debug("Deactivating reset flag for user");
                GetActiveUser().MustSetPassword = false;
                _userService.SaveUser(GetActiveUser());
            }

            return new ResultWithError(result, result ? string.Empty : "Error setting user PIN");
        }

        [HttpPost]
        [Authorize]
        [Route("registercard")]
        public IHttpActionResult RegisterCard(CardCredentials credentials)
        {
            // A body that does not bind yields null credentials and a 400.
            if (credentials == null)
                return BadRequest();

            string username;
            // Returns 200 with the username the service reports, or 409 when the service rejects
            // the card.
            return _userService.RegisterCard(credentials.UserCard, credentials.Password, out username) ? Ok(username) : (IHttpActionResult)Conflict();
        }

        private UserInfo PopulateUserInfo(User dataUser)
        {
            _logger.Debug("Populating user info");

            UserInfo returnUserInfo = new UserInfo();
           
            // The stored-user fields are copied only when there is a stored user.
            if (dataUser != null)
            {
                returnUserInfo.ID = dataUser.ID;
                returnUserInfo.Username = dataUser.Username;
                returnUserInfo.Name = dataUser.FullName;
                returnUserInfo.TrackingNumbe = dataUser.TrackingNumber;
                returnUserInfo.AccountBalance = dataUser.AccountBalance;
                returnUserInfo.Groups = _groupService.ListMembershipsForUser(dataUser.UserId).Select(g => g.GroupId).ToList();
                returnUserInfo.LastUsedValues = _userService.GetLastUsedValues(dataUser.UserId);
            }
            // Session and settings are filled even when there is no stored user.
            returnUserInfo.Session = GetUserSessionToken();
            returnUserInfo.Settings = _settingsService.GetClientSettings();

            User user;
            // The role flags come from the claims identity when there is one, turned into a User
            // with group lookups, and otherwise from the stored user. With neither, all four flags
            // stay false.
            if (User.Identity is ClaimsIdentity)
                user = ((ClaimsIdentity)User.Identity).ToUser(_groupService);
            else
                user = dataUser;


            if (user != null)
            {
                // IsAdministrator and IsInternalUser follow the runtime type of that User, not
                // stored fields.
                returnUserInfo.IsAdministrator = (user is Administrator);
                returnUserInfo.IsInternalUser = (user is UserBase);
                returnUserInfo.IsDomainUser = (user.AuthenticationType == AuthenticationTypes.DomainUser);
                returnUserInfo.IsAnonymous = (user.AuthenticationType == AuthenticationTypes.Anonymous);
            }

            // The alias of this type is read only for a stored user; otherwise Alias stays unset.
            if (dataUser != null)
                returnUserInfo.Alias = _userService.GetUserAliasByType(dataUser.ID, "ACCMGMT_REF");


            return returnUserInfo;
        }
    }
}
