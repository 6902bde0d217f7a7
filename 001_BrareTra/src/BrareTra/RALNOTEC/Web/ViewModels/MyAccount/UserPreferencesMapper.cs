/*
 * Copies per-user preferences (sign-on options, culture, e-mail notification switches, archive
 * viewing, page size) between the account view model and the UserPreference entity. Its only state
 * is the settings service passed to the constructor. MapToModel uses that service to attach the
 * application's e-mail settings, which the preference record does not hold.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.MyAccount
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// User preferences mapper.
    /// </summary>
    public class UserPreferencesMapper : BaseModelMapper<AccountViewModel, UserPreference>
    {
        /// <summary>
        /// The settings service.
        /// </summary>
        private readonly ISettingsRetrieveService _settingsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPreferencesMapper"/> class.
        /// </summary>
        /// <param name="settingsService">
        /// Application settings service.
        /// </param>
        public UserPreferencesMapper(ISettingsRetrieveService settingsService)
        {
            // MapToModel calls this service on every run, so it must be non-null by then.
            _settingsService = settingsService;
        }

        /// <summary>
        /// Map From A User Preferences To Domain.
        /// </summary>
        /// <param name="existingDomain">
        /// Existing User Preference.
        /// </param>
        /// <param name="model">
        /// The Model.
        /// </param>
        public override void MapToDomain(UserPreference existingDomain, AccountViewModel model)
        {
            // A null model leaves the entity unchanged; existingDomain must be non-null.
            if (model == null) return;

            // The record's owner comes from CurrentUsername, the same field MapToModel fills, so a
            // record round-trips to the same user.
            existingDomain.Username = model.CurrentUsername;
            existingDomain.SSOSignOnEnabled = model.PreferencesSSOSignOnEnabled;
            existingDomain.SSOUsername = model.PreferencesSSOUsername;
            existingDomain.LDAPAuthenticated = model.PreferencesLDAPAuthenticated;
            existingDomain.LocalizationCulture = model.PreferencesCultureCode;
            // The view's notification flags are nullable. Null and false both store false, so only
            // an explicit true turns a notification on.
            existingDomain.EnableEmailNotificationFailedPrint = model.Emails_EmailNotificationFailedPrint != null && model.Emails_EmailNotificationFailedPrint.Value == true;
            existingDomain.EnableEmailNotificationNegativeBalance = model.Emails_EmailNotificationNegativeBalance != null && model.Emails_EmailNotificationNegativeBalance.Value == true;
            existingDomain.EnableEmailNotificationProjectChanged = model.Emails_EmailNotificationProjectChanged != null && model.Emails_EmailNotificationProjectChanged.Value == true;
            existingDomain.EnableEmailNotificationReachLimit = model.Emails_EmailNotificationReachLimit != null && model.Emails_EmailNotificationReachLimit.Value == true;
            // ViewArchives follows the same rule: a missing value is stored as false.
            existingDomain.ViewArchives = model.ViewArchives != null && model.ViewArchives.Value;
            existingDomain.PageSize = model.PageSize;
        }

        /// <summary>
        /// Map From A User Preferences Domain Model To Model.
        /// </summary>
        /// <param name="existingModel">
        /// The Existing Model.
        /// </param>
        /// <param name="domainModel">
        /// The Domain Model.
        /// </param>
        public override void MapToModel(AccountViewModel existingModel, UserPreference domainModel)
        {
            // Mapping back fills the nullable view fields from the entity's plain booleans, so
            // none of them is null after this method.
            existingModel.CurrentUsername = domainModel.Username;
            existingModel.PreferencesSSOSignOnEnabled = domainModel.SSOSignOnEnabled;
            existingModel.PreferencesSSOUsername = domainModel.SSOUsername;
            existingModel.PreferencesLDAPAuthenticated = domainModel.LDAPAuthenticated;
            existingModel.PreferencesCultureCode = domainModel.LocalizationCulture;
            existingModel.Emails_EmailNotificationFailedPrint = domainModel.EnableEmailNotificationFailedPrint;
            existingModel.Emails_EmailNotificationNegativeBalance = domainModel.EnableEmailNotificationNegativeBalance;
            existingModel.Emails_EmailNotificationProjectChanged = domainModel.EnableEmailNotificationProjectChanged;
            existingModel.Emails_EmailNotificationReachLimit = domainModel.EnableEmailNotificationReachLimit;
            existingModel.ViewArchives = domainModel.ViewArchives;
            existingModel.PageSize = domainModel.PageSize;

            // E-mail settings are read from the settings service on each call rather than from the
            // preference record, so the view shows the current application-wide values next to the
            // user's own switches.
            existingModel.EmailSettings = _settingsService.Get<EmailSettings>().Settings;
        }
    }
}
