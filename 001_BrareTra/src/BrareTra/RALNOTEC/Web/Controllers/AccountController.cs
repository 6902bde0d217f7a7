/*
 * Serves the signed-in user's account page and its inline edits. Edit builds the page model from
 * the user record, the network and general settings and the user's date and time preference.
 * UpdatePreferencesInline and UpdateUserSettingsInline each take one field name and value per Ajax
 * post, change the matching preference or user property, and return JSON merged with any
 * validation errors. All four actions load the user through GetUser, using the integer id of the
 * signed-in identity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Resources;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels.MyAccount;
using BrareTra.Web.Infrastructure;
// ReSharper disable UnusedAutoPropertyAccessor.Local

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class AccountController : InlineUpdateController
    {
        private readonly IUserService _userService;
        private readonly ISettingsRetrieveService _settingsService;

        /// <summary>
        /// The customer's settings the device screens take (the embedded profiles), the licence's features
        /// (none without a valid licence) and the organization (the default company).
        /// </summary>
        public static BrareTra.RALNOTEC.Embedded.CustomerSettings CustomerSettings
        {
            // A new CustomerSettings is built on each read; if the resolver returns no
            // IEmbeddedService, Profiles is an empty list rather than null.
            get { return new BrareTra.RALNOTEC.Embedded.CustomerSettings { Profiles = DependencyResolver.Current.GetService<IEmbeddedService>()?.GetProfileListItems() ?? new List<CopierProfileListItem>() }; }
        }

        public static PALicenseFeatures LicenseInfo
        {
            // The cached licence is read once into a local, so the null check, the validity check
            // and the feature read all use the same object.
            get { var license = CachedSettings.License; return license != null && license.LicenseValid ? license.Features : 0; }
        }

        public const int OrganizationId = 1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AccountController(IUserService userService, ISettingsRetrieveService settingsService)
        {
            _userService = userService;
            _settingsService = settingsService;
        }

        // GET: /Account/Edit
        [System.Web.Mvc.HttpGet]
        public ActionResult Edit()
        {
            User user = GetUser(User.IntId());
            if (user == null)
                return HttpNotFound();

            NetworkSettings networkSettings = _settingsService.GetNetworkSettings();
            // An empty GeneralSettings stands in when none is stored, so the default formats below
            // read as null instead of throwing.
            GeneralSettings generalSettings = _settingsService.GetGeneralSettings() ?? new GeneralSettings();
            DateTimePreference preference = _userService.GetDateTimePreference(user.UserId);
            // The user's time format wins, then the system default, then an empty string, so
            // Contains and Replace below never see null. For example, "HH:mm" sets Use24HourClock,
            // and 12-hour support then holds only if "hh:mm" is in SupportedTimeFormats.
            string timeFormat = preference.TimeFormat ?? generalSettings.DefaultTimeFormat ?? string.Empty;

            var model = new AccountViewModel
            {
                PrimaryEmail = user.PrimaryEmailAddress,
                GoogleAccounts = user.GoogleEmailAddresses,
                HasPINOrCard = user.HasPINOrCard,
                PINLabel = networkSettings.PINLabel,
                PINPasswordLabel = networkSettings.PINPasswordLabel,
                RemainingBWBalance = user.TotalBWBalance(true),
                RemainingColorBalance = user.TotalColorBalance(true),
                AllowanceType = user.UserProfile == null ? PAAllowanceType.None : user.UserProfile.AllowanceType,
                // no date format of the user's own: the system's defaults apply
                UseDefaultDateTime = preference.DateFormat == null && preference.TimeFormat == null,
                DateFormat = preference.DateFormat ?? generalSettings.DefaultDateFormat,
                DateFormatList = GeneralSettings.SupportedDateFormats,
                Use24HourClock = timeFormat.Contains("H"),
                Supports12HourClock = GeneralSettings.SupportedTimeFormats.Contains(timeFormat.Replace("H", "h"))
            };

            // Views/Account/Edit.cshtml is another version's account page (budgets, quotas, roles)
            return View("~/Views/MyAccount/Edit.cshtml", model);
        }
        
        // GET: /Account/ShowUserPin
        [AjaxOnly]
        [HttpGet]
        public ActionResult ShowUserPin()
        {
            User user = GetUser(User.IntId());
            // A missing user yields a PIN of null rather than an error; AllowGet is needed because
            // MVC refuses JSON responses to GET by default.
            return Json(new { PIN = user == null ? null : user.PIN }, JsonRequestBehavior.AllowGet);
        }        

        // POST: /Account/UpdatePreferencesInline
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdatePreferencesInline(string name, string value)
        {
            User user = GetUser(User.IntId());
            // When no preferences are stored, a new record keyed to this user is built, so
            // UpdatePreferences at the end saves either an existing or a new record.
            UserPreference preferences = _userService.GetPreferences(user.UserId) ?? new UserPreference { UserId = user.UserId, Username = user.UserName };
            // The assignment inside ?? attaches a new DateTimePreference to preferences, so
            // changes made through dateTime are saved along with it.
            DateTimePreference dateTime = preferences.DateTimePreference ?? (preferences.DateTimePreference = new DateTimePreference());
            GeneralSettings generalSettings = _settingsService.GetGeneralSettings() ?? new GeneralSettings();
            var result = new ValidateResult();

            switch (name)
            {
                case "UseDefaultDateTime":
                    // the defaults apply while the user has no formats of their own
                    bool useDefault = bool.Parse(value);
                    // Turning the defaults off keeps the user's existing format, else the system
                    // default, else the first supported format. For example, with no user format
                    // and a null DefaultDateFormat, SupportedDateFormats[0] is stored.
                    dateTime.DateFormat = useDefault ? null : dateTime.DateFormat ?? generalSettings.DefaultDateFormat ?? GeneralSettings.SupportedDateFormats[0];
                    // The time has no supported-list fallback, so it stays null when the user and
                    // system formats are both null.
                    dateTime.TimeFormat = useDefault ? null : dateTime.TimeFormat ?? generalSettings.DefaultTimeFormat;
                    break;
                case "DateFormat":
                    // Unsupported values return the error at once, without calling
                    // UpdatePreferences.
                    if (!GeneralSettings.SupportedDateFormats.Contains(value))
                        return Json(result.Merge(new[] { new ValidationError("The date format is not one of the supported formats.", name) }));
                    dateTime.DateFormat = value;
                    break;
                case "Use24HourClock":
                    // Only these two fixed patterns are stored, whatever the earlier format was;
                    // "false" stores "hh:mm tt".
                    dateTime.TimeFormat = bool.Parse(value) ? "HH:mm" : "hh:mm tt";
                    break;
                default:
                    // Unknown field names throw instead of returning a validation error.
                    throw new ArgumentOutOfRangeException("name");
            }
            return Json(result.Merge(_userService.UpdatePreferences(preferences)));
        }

        // POST: /Account/UpdateUserSettingsInline
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateUserSettingsInline(string name, string value)
        {
            User user = GetUser(User.IntId());
            // The field, the new value, the acting user and the local time go into the response.
            var result = new InlineUpdateResult<AccountViewModel, User> { Name = name, NewValue = value, UserModified = User.Identity.Name, DateModified = DateTime.Now };
            var model = new AccountViewModel();
            var errors = new List<ValidationResult>();

            switch (name)
            {
                case "PrimaryEmail":
                    // The old address is captured before the entity is overwritten on the next
                    // line.
                    result.OriginalValue = user.PrimaryEmailAddress;
                    // The value goes to the view model for the attribute check below and to the
                    // entity for saving.
                    model.PrimaryEmail = user.PrimaryEmailAddress = value;
                    break;
                case "GoogleAccounts":
                    result.OriginalValue = user.GoogleEmailAddresses;
                    model.GoogleAccounts = user.GoogleEmailAddresses = value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }

            // the address is checked as the view model's attributes say
            if (!Validator.TryValidateProperty(value, new ValidationContext(model) { MemberName = name }, errors))
                return Json(result.Merge(errors.Select(e => new ValidationError(e.ErrorMessage, name))));

            // This point is reached only when the attribute check passes, so rejected addresses
            // return as errors and never reach UpdateUser.
            user.UserModified = User.Identity.Name;
            result.Merge(_userService.UpdateUser(user));
            // The returned model carries only the edited property.
            result.ViewModel = model;
            return Json(result);
        }        

        /// <summary>
        /// All four actions share this lookup, so each loads the user with the same service
        /// arguments.
        /// </summary>
        private User GetUser(int value)
        {
            return _userService.GetById(value, true);
        }
    }
}
