/*
 * Carries one user profile's settings between an MVC form and the server: its name, page and cost
 * allowances and overdrafts, secure job expiry, the automatic allowance reset schedule, release
 * options, and read-only, default and balance state. Nearly every property is a plain get/set over
 * a field with no logic, so values pass unchanged between model binding and the view.
 * DataAnnotations attributes on the properties set the rules MVC validation checks, with messages
 * taken from the Edit resources and, for job expiry, the Models UserProfile resources.
 * UserAllowanceViewModel groups an allowance policy with its mono and colour media lists for the
 * same form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Resources;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.UserProfile;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Web.ViewModels.Common;


namespace BrareTra.RALNOTEC.Web.ViewModels.UserProfile
{
    /// <summary>
    /// Adds only data to BasicRulesOwnerViewModel: there is no constructor or method here, so each
    /// value comes from a field initialiser, model binding, or whatever code fills the model before
    /// rendering.
    /// </summary>
    public class UserProfileViewModel : BasicRulesOwnerViewModel
    {
        /// <summary>
        /// The fields the profiles screen edits inline (UpdateInline): the profile's property names.
        /// </summary>
        public const string FIELD_NAME_SESSIONLIMIT = "SessionLimit";
        /// <summary>
        /// Each constant is a plain string with no compile-time link to a property;
        /// FIELD_NAME_XPRESSCOPY and FIELD_NAME_SCANSEND equal the names of this class's
        /// TrackAllowance properties, so renaming those properties leaves these strings unchanged.
        /// </summary>
        public const string FIELD_NAME_ROLLOVER_UNUSED = "RolloverUnused";
        public const string FIELD_NAME_ROLLOVER_LIMIT = "RolloverLimit";
        public const string FIELD_NAME_ROLLOVER_PERIOD = "RolloverPeriod";
        public const string FIELD_NAME_XPRESSCOPY = "TrackAllowanceForXpressCopy";
        public const string FIELD_NAME_SCANSEND = "TrackAllowanceForScanSend";
        public const string FIELD_NAME_RESETOPTION = "AllowanceResetOption";

        #region Attributes

        /// <summary>
        /// Backing fields for the properties below; each property reads and writes its field
        /// without checks, so the attributes on the properties are the only limits this class
        /// declares.
        /// </summary>
        private string _name;
        private int _bwOverdraft;
        private int _bwPageAllowance;
        private int _colorOverdraft;
        private int _colorPageAllowance;
        private decimal _costAllowance;
        private decimal _overdraft;
        private int _pageAllowance;
        private int _pageOverdraft;
        /// <summary>
        /// Nullable, so the model can carry no expiry value at all, which is distinct from 0 days.
        /// </summary>
        private int? _daysToExpireSecureJobs;
        /// <summary>
        /// Starts true, so a freshly constructed model allows release options to be edited until
        /// something sets CanEditReleaseOptions to false.
        /// </summary>
        private bool _canEditReleaseOptions = true;

        //Enumeration Lookup Options
        private int _selectedAllowanceTypeOption;
        /// <summary>
        /// These start at 0, and the time at DateTime.MinValue; 0 lies outside the Range on
        /// AutoResetAllowanceMonth and AutoResetAllowanceDay, so an unset month or day fails
        /// validation whenever those properties are validated, while 0 is accepted for the day of
        /// week.
        /// </summary>
        private int _period;
        private int _autoResetAllowanceMonth;
        private int _autoResetAllowanceDay;
        private DateTime _autoResetAllowanceTime;
        private int _autoResetAllowanceDayOfWeek;


        //Release Options
        private bool _clearAdditionalBalancesToZero = true;
        /// <summary>
        /// Every release-option flag in this group starts true and the integers start at 0, so a
        /// model built without binding shows all those switches on and MaxSnooze as 0.
        /// </summary>
        private int _selectedBalanceResetOption;
        private bool _useAdditionalBalances = true;
        private bool _addValuesFromPopup = true;
        private int _maxSnooze;
        private bool _overridePopupCosts = true;
        private bool _showPopupCosts = true;
        private bool _snoozeMode = true;
        private bool _trackJobUser = true;
        private bool _trackJobDocument = true;

        #endregion

        #region Properties

        /// <summary>
        /// RequiredAttribute rejects null and, by default, empty or whitespace-only strings,
        /// reporting the NameError text from the Edit resources.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "NameError")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Page counts are limited to 0 through 99999 with the flags true, false; the monetary
        /// amounts below use 99999.99 with false, false, and each property names its own Edit
        /// resource for the message.
        /// </summary>
        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesBWOverdraftError", ErrorMessageResourceType = typeof(Edit))]
        public int BWOverdraft
        {
            get { return _bwOverdraft; }
            set { _bwOverdraft = value; }
        }

        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesBWPageAllowanceError", ErrorMessageResourceType = typeof(Edit))]
        public int BWPageAllowance
        {
            get { return _bwPageAllowance; }
            set { _bwPageAllowance = value; }
        }

        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesColorOverdraftError", ErrorMessageResourceType = typeof(Edit))]
        public int ColorOverdraft
        {
            get { return _colorOverdraft; }
            set { _colorOverdraft = value; }
        }

        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesColorPageAllowanceError", ErrorMessageResourceType = typeof(Edit))]
        public int ColorPageAllowance
        {
            get { return _colorPageAllowance; }
            set { _colorPageAllowance = value; }
        }

        /// <summary>
        /// UIHint("Cost") makes MVC's EditorFor and DisplayFor look for a template named Cost for
        /// this amount and for Overdraft.
        /// </summary>
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceName = "AllowancesCostAllowanceError", ErrorMessageResourceType = typeof(Edit))]
        [UIHint("Cost")]
        public decimal CostAllowance
        {
            get { return _costAllowance; }
            set { _costAllowance = value; }
        }

        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceName = "AllowancesOverdraftError", ErrorMessageResourceType = typeof(Edit))]
        [UIHint("Cost")]
        public decimal Overdraft
        {
            get { return _overdraft; }
            set { _overdraft = value; }
        }

        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesPageAllowanceError", ErrorMessageResourceType = typeof(Edit))]
        public int PageAllowance
        {
            get { return _pageAllowance; }
            set { _pageAllowance = value; }
        }

        [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "AllowancesPageOverdraftError", ErrorMessageResourceType = typeof(Edit))]
        public int PageOverdraft
        {
            get { return _pageOverdraft; }
            set { _pageOverdraft = value; }
        }

        /// <summary>
        /// The only range here that passes true as its last flag and the only message taken from
        /// the Models UserProfile resources rather than Edit; the limit is 0 to 365 days.
        /// </summary>
        [RangeWithType(0, 365, true, true, ErrorMessageResourceName = "ValidSecureJobsExpire", ErrorMessageResourceType = typeof(RALNOTEC.Models.Resources.UserProfile))]
        public int? SecureJobsExpireInDays
        {
            get
            {
                return _daysToExpireSecureJobs;
            }
            set
            {
                _daysToExpireSecureJobs = value;
            }
        }

        public bool CanEditReleaseOptions
        {
            get { return _canEditReleaseOptions; }
            set
            {
                _canEditReleaseOptions = value;
            }
        }

        /// <summary>
        /// AllowanceType and Period hold enumeration option values as plain ints with no validation
        /// attribute, so any integer that binds is kept as posted.
        /// </summary>
        public int AllowanceType
        {
            get
            {
                return _selectedAllowanceTypeOption;
            }
            set
            {
                _selectedAllowanceTypeOption = value;
            }
        }

        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;
            }
        }

        /// <summary>
        /// Example: a posted month of 13, or an unset 0, fails this Range and adds
        /// AllowanceAutoResetMonthlyError to ModelState; 1 and 12 both pass.
        /// </summary>
        [Range(1, 12, ErrorMessageResourceName = "AllowanceAutoResetMonthlyError", ErrorMessageResourceType = typeof(Edit))]
        public int AutoResetAllowanceMonth
        {
            get { return _autoResetAllowanceMonth; }
            set
            {
                _autoResetAllowanceMonth = value;
            }
        }

        [Range(1, 32, ErrorMessageResourceName = "AllowanceAutoResetDayError", ErrorMessageResourceType = typeof(Edit))]
        public int AutoResetAllowanceDay
        {
            get { return _autoResetAllowanceDay; }
            set
            {
                _autoResetAllowanceDay = value;
            }
        }

        public DateTime AutoResetTime
        {
            get { return _autoResetAllowanceTime; }
            set { _autoResetAllowanceTime = value; }
        }

        /// <summary>
        /// Days of the week run 0 to 6, so 0 is a valid value here, unlike the month and day above;
        /// 7 fails with AllowanceAutoResetDayOfWeekError.
        /// </summary>
        [Range(0, 6, ErrorMessageResourceName = "AllowanceAutoResetDayOfWeekError", ErrorMessageResourceType = typeof(Edit))]
        public int AutoResetAllowanceDayOfWeek
        {
            get { return _autoResetAllowanceDayOfWeek; }
            set
            {
                _autoResetAllowanceDayOfWeek = value;
            }
        }

        public bool AdditionalBalancesToZero
        {
            get { return _clearAdditionalBalancesToZero; }
            set { _clearAdditionalBalancesToZero = value; }
        }

        public int SelectedBalanceReset
        {
            get { return _selectedBalanceResetOption; }
            set { _selectedBalanceResetOption = value; }
        }

        public bool UseAdditionalBalances
        {
            get { return _useAdditionalBalances; }
            set { _useAdditionalBalances = value; }
        }

        public bool AddValuesFromPopup
        {
            get { return _addValuesFromPopup; }
            set { _addValuesFromPopup = value; }
        }

        /// <summary>
        /// Two checks apply: Range rejects negatives, and RegularExpression, which DataAnnotations
        /// matches against the value's whole string form, rejects anything but digits; -3 fails
        /// both, and posted text such as 2.5 never reaches them because it cannot bind to an int
        /// and the model binder records that as an error.
        /// </summary>
        [Range(0, int.MaxValue, ErrorMessageResourceName = "ClientMaxSnoozeError", ErrorMessageResourceType = typeof(Edit))]
        [RegularExpression(@"([0-9]+)", ErrorMessageResourceName = "ClientMaxSnoozeDecimalError", ErrorMessageResourceType = typeof(Edit))]
        public int MaxSnooze
        {
            get { return _maxSnooze; }
            set { _maxSnooze = value; }
        }

        public bool OverridePopupCosts
        {
            get { return _overridePopupCosts; }
            set { _overridePopupCosts = value; }
        }

        public bool ShowPopupCosts
        {
            get { return _showPopupCosts; }
            set { _showPopupCosts = value; }
        }

        public bool SnoozeMode
        {
            get { return _snoozeMode; }
            set { _snoozeMode = value; }
        }

        public bool TrackJobUser
        {
            get { return _trackJobUser; }
            set { _trackJobUser = value; }
        }

        public bool TrackJobDocument
        {
            get { return _trackJobDocument; }
            set { _trackJobDocument = value; }
        }

        /// <summary>
        /// The allowance form's automatic allowance: on, its type, mono and colour amounts (the
        /// profile's BWAllowanceDefault and ColorAllowanceDefault) and whether XpressCopy and
        /// scan-to-send jobs count against it.
        /// </summary>
        public bool AutoAllowance { get; set; }
        public decimal AllowanceMono { get; set; }
        public decimal AllowanceColour { get; set; }
        public bool TrackAllowanceForXpressCopy { get; set; }
        public bool TrackAllowanceForScanSend { get; set; }

        /// <summary>
        /// Whether the form shows the profile without letting it be changed; the default profile,
        /// and the balances, which only the billing system sets (a new profile starts with none).
        /// </summary>
        public bool IsReadOnly { get; set; }
        public bool IsDefault { get; set; }
        public decimal Balance { get; set; }
        public decimal PostpaidBalance { get; set; }

        /// <summary>
        /// The allowance policy the form shows and whether the profile's policy overrides its
        /// account's (UserProfileMapper's allowance maps).
        /// </summary>
        public UserAllowanceViewModel UserAllowance { get; set; }
        public bool PolicyOverride { get; set; }
    }

    /// <summary>
    /// An allowance policy on the form: the one that applies and the paper formats counted in mono
    /// and colour.
    /// </summary>
    public class UserAllowanceViewModel
    {
        /// <summary>
        /// The policy and its type are domain model objects from BrareTra.RALNOTEC.Models, not
        /// flattened values, so the view reads their members directly.
        /// </summary>
        public PAAllowance DefaultPolicy { get; set; }
        public PAAllowanceType AllowanceType { get; set; }
        /// <summary>
        /// Both media lists are null until assigned, because nothing in this class creates them;
        /// whoever fills the model must set them before a view enumerates them.
        /// </summary>
        public System.Collections.Generic.List<PAMediaType> BWMediaList { get; set; }
        public System.Collections.Generic.List<PAMediaType> ColorMediaList { get; set; }

        #endregion
    }
}
