using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings
{
    /// <summary>
    /// Holds the network and sign-in settings form. Validation limits: TokenExpiry must be 1 to 24
    /// hours inclusive, and each login label may be at most 15 characters.
    /// AutoCleanupActiveDirectoryDays must be 0 to 365 inclusive. Error text for each limit comes
    /// from the named resource classes. AutoCleanupActiveDirectoryTime is shown as a time of day
    /// only and is not converted from UTC.
    /// </summary>
    public class NetworkSettingsViewModel
    {
        /// <summary>
        /// Cloud or server type print management
        /// </summary>
        public PANetworkType NetworkType { get; set; }

        /// <summary>
        /// The length of time in hours that an auth token is active
        /// </summary>
        [Range(1, 24, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.NetworkSettings), ErrorMessageResourceName = "InvalidTokenExpiry")]
        public int TokenExpiry { get; set; }

        /// <summary>
        /// Whether web auth requires SSL
        /// </summary>
        public bool RequireSSL { get; set; }

        /// <summary>
        /// How the web front end should authenticate the user
        /// </summary>
        public PAAuthenticationOption WebAuthOption { get; set; }

        /// <summary>
        /// Whether the web front end requires a password to be entered
        /// </summary>
        public bool RequirePassword { get; set; }

        /// <summary>
        /// The label for the PIN field on the login screen. Usually unused with only PIN as an option, but still required as part of the core functionality.
        /// </summary>
        [MaxLength(15, ErrorMessageResourceName = "InvalidPINLabelLength", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.NetworkSettings))]
        public string PINLabel { get; set; }

        /// <summary>
        /// The label for the PIN password field on the login screen.
        /// </summary>
        [MaxLength(15, ErrorMessageResourceName = "InvalidPINPasswordLabelLength", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.NetworkSettings))]
        public string PINPasswordLabel { get; set; }

        /// <summary>
        /// CardReaderFormat Setting
        /// </summary>
        public PACardReaderFormat CardReaderFormat { get; set; }

        /// <summary>
        /// Custom format expression for card reader card data
        /// </summary>
        public string CardReaderCustom { get; set; }

        /// <summary>
        /// The username of the domain account to use when performing user attribute searches
        /// </summary>
        public string DomainUsername { get; set; }

        /// <summary>
        /// The encrypted password of the domain account to use when performing user attribute searches
        /// </summary>
        public EncryptedPasswordViewModel DomainPassword { get; set; }

        /// <summary>
        /// Whether the web front end auto cleans inactive AD accounts
        /// </summary>
        public bool AutoCleanupActiveDirectory { get; set; }

        /// <summary>
        /// How many days of inactivity on a AD account results in account deletion
        /// </summary>
        [Range(0, 365, ErrorMessageResourceType = typeof(WebResources.NetworkSettings.Edit), ErrorMessageResourceName = "ActiveDirectoryDaysError")]
        public int AutoCleanupActiveDirectoryDays { get; set; }

        /// <summary>
        /// At what time of day AD account cleanup should occur
        /// </summary>
        [DateTimeHint(ConvertUTC = false, Option = PADateTimeFormatOption.TimeOnly)]
        public DateTime AutoCleanupActiveDirectoryTime { get; set; }

        /// <summary>
        /// The last device-local date/time AD account cleanup occurred
        /// </summary>
        public DateTime? AutoCleanupLastRun { get; set; }

        /// <summary>
        /// The status of the last AD account cleanup operation
        /// </summary>
        public PATaskState AutoCleanupStatus { get; set; }

        /// <summary>
        /// The active directory attribute value name of the balance
        /// </summary>
        public string BalanceAttributeName { get; set; }

        /// <summary>
        /// The active directory attribute value name of the PIN
        /// </summary>
        public string PINAttributeName { get; set; }

        /// <summary>
        /// Whether to authenticate PIN numbers directly with Active Directory - instead of searching for a ldap entry then performing the same search
        /// </summary>
        public bool DirectAuthenticatePINWithActiveDirectory { get; set; }

        /// <summary>
        /// The page's directory server form: the server, its port, the domain and the account that
        /// signs in to it (NetworkSettings Hostname, Port, the directory's Domain, ServiceUsername
        /// and ServicePassword; the password is never shown, an empty one keeps the stored one).
        /// </summary>
        public string ServerName { get; set; }

        public string ServerPort { get; set; }

        public string DomainName { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The settings are one record, with no id: always 0.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// No connection test is kept in this program: always false.
        /// </summary>
        public bool ShowConnectionTestResults { get; set; }

        /// <summary>
        /// The other program's device sign-in options; none is stored here: always false.
        /// </summary>
        public bool PAAuthenticationOptions { get; set; }

        /// <summary>
        /// The clean-up dialogs' members (AutoCleanupDetails, DirectoryCleanup): the hour and days of
        /// the directory clean-up above, and its state.
        /// </summary>
        public int RunHour
        {
            get { return AutoCleanupActiveDirectoryTime.Hour; }
            set { AutoCleanupActiveDirectoryTime = AutoCleanupActiveDirectoryTime.Date.AddHours(value); }
        }

        public int RecentDaysToKeep
        {
            get { return AutoCleanupActiveDirectoryDays; }
            set { AutoCleanupActiveDirectoryDays = value; }
        }

        /// <summary>
        /// No archive is kept in this program: always 0.
        /// </summary>
        public int ArchiveDaysToKeep { get; set; }

        public PATaskState PATaskState
        {
            get { return AutoCleanupStatus; }
        }

        /// <summary>
        /// Checks whether the authentication option is valid
        /// </summary>
        /// <param name="option">Authentication option</param>
        public bool ValidAuthOption(PAAuthenticationOption option)
        {
            // Every authentication option is accepted here, and the option argument is not read.
            return true;
        }
    }
}
