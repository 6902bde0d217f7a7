/*
 * Holds one user profile's print tracking, allowance, popup and secure job settings. The
 * constructor wires delegate members that the class does not declare itself: defaults parsing, the
 * validation rules, string formatting and XML load/save hooks. Validate simply runs the validation
 * delegate. Property setters keep cross-field rules: the two popup flags are never both set to
 * true, turning snooze off zeroes MaxSnooze, and negative expiry days become 1.
 * CalculateNextAllowanceResetDate returns null when logoff reset is on or no auto reset is set;
 * otherwise it hands this profile to AllowanceResetCalculator.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class UserProfile : BasicRulesOwner, IModelValidate
    {
        #region Fields
        /// <summary>
        /// Backing field shared with the OverridePopupCosts setter, which clears it when that flag
        /// turns on.
        /// </summary>
        private bool _ContactData_AddValuesFromPopup;
        private bool _ContactData_OverridePopupCosts;
        private int? _secureJobsExpireInDays;
        /// <summary>
        /// Backing field for SnoozeMode; changing it to false also resets MaxSnooze.
        /// </summary>
        private bool _ContactData_SnoozeMode;
        private bool _canEditReleaseOptions;
        #endregion

        #region Constructor
        public UserProfile()
        {
            ParseDefaults = delegate () { return this.ParseUserProfileDefaults(); };
            // Collects every failing rule into one result instead of stopping at the first; each
            // error carries a key, a display name and a message.
            ValidateTest = delegate ()
            {
                var result = new ValidateResult();
                // FixedAmount allowances are checked for negatives whatever the TrackOption is.
                if (AllowanceType == PAAllowanceType.FixedAmount)
                {
                    if (BWAllowanceDefault < 0)
                    {
                        result.AddError("BWPageAllowance", "Black and White Toner/ Maintenance Kit Allowance",
                            string.Format("{0} must be 0 or greater.", "Black and White Toner/ Maintenance Kit Allowance"));
                    }
                    if (ColorAllowanceDefault < 0)
                    {
                        result.AddError("ColorPageAllowance", "Color Toner/ Maintenance Kit Allowance",
                            string.Format("{0} must be 0 or greater.", "Color Toner/ Maintenance Kit Allowance"));
                    }
                }
                // The yield and daily rules apply only when tracking is on and not PrintQuota;
                // with NoTracking, a FixedLife profile whose YieldPageAllowance is null passes.
                if (TrackOption != PATrackOption.NoTracking && TrackOption != PATrackOption.PrintQuota)
                {
                    if (AllowanceType == PAAllowanceType.FixedLife)
                    {
                        // Null is tested first and the range check is an else-if, so a missing
                        // value yields one error, not two; 99 fails and 100 passes.
                        if (YieldPageAllowance == null)
                        {
                            result.AddError("YieldPageAllowance", "B/W Yield Page Allowance",
                                string.Format("{0} must have a vlaue.", "B/W Yield Page Allowance"));
                        }
                        else if (YieldPageAllowance < 100)
                        {
                            result.AddError("YieldPageAllowance", "B/W Yield Page Allowance",
                                string.Format("{0} must have a vlaue of atleat 100.", "B/W Yield Page Allowance"));
                        }
                        if (ColorYieldPageAllowance == null)
                        {
                            result.AddError("ColorYieldPageAllowance", "Color Yield Page Allowance",
                                string.Format("{0} must have a vlaue.", "Color Yield Page Allowance"));
                        }
                        else if (ColorYieldPageAllowance < 100)
                        {
                            result.AddError("ColorYieldPageAllowance", "Color Yield Page Allowance",
                                string.Format("{0} must have a vlaue of atleat 100.", "Color Yield Page Allowance"));
                        }
                    }
                    if (AllowanceType == PAAllowanceType.Daily)
                    {
                        if (BWAllowanceDefault < 0)
                        {
                            result.AddError("BWPageAllowance", "Black and White Toner/ Maintenance Kit Allowance",
                                string.Format("{0} must be 0 or greater.", "Black and White Toner/ Maintenance Kit Allowance"));
                        }
                        if (ColorAllowanceDefault < 0)
                        {
                            result.AddError("ColorPageAllowance", "Color Toner/ Maintenance Kit Allowance",
                                string.Format("{0} must be 0 or greater.", "Color Toner/ Maintenance Kit Allowance"));
                        }
                        // Any frequency other than Daily, including None, fails when the allowance
                        // type is Daily.
                        if (AutoResetAllowance != PADateTimeRepeatType.Daily)
                        {
                            result.AddError("AutoResetAllowanceFrequency", "Auto Reset Allowance Frequency",
                                "The Allowance Type is set to Daily, the Auto Reset Allowance Frequency must be set to Daily also.");
                        }
                    }
                }
                // Condense runs on the collected errors before the result is returned.
                result.Condense();
                return result;
            };
            ToStringHandler = delegate () { return this.UserProfileToString(); };
            XmlLoaded = delegate () { this.OnUserProfileXmlLoaded(); };
            XmlSaving = delegate () { this.OnUserProfileXmlSaving(); };
        }
        #endregion

        #region Public Properties
        public int UserProfileId { get; set; }
        public string Name { get; set; }
        public PATrackOption TrackOption { get; set; }
        public PAAllowanceType AllowanceType { get; set; }
        public decimal BWAllowanceDefault { get; set; }
        public decimal ColorAllowanceDefault { get; set; }
        public decimal BWOverDraft { get; set; }
        public decimal ColorOverDraft { get; set; }
        /// <summary>
        /// Only code in this assembly can replace the modifier; outside callers can only read it.
        /// </summary>
        public CostModifier CostModifier { get; internal set; }
        public PADateTimeRepeatType AutoResetAllowance { get; set; }
        public int AutoResetAllowanceDay { get; set; }
        public DateTime? AutoResetAllowanceWhen { get; set; }
        public bool UseAdditionalBalances { get; set; }
        public bool SnoozeMode
        {
            get
            {
                return _ContactData_SnoozeMode;
            }
            set
            {
                // The guard means MaxSnooze is zeroed only on a true-to-false change; setting
                // false when already false leaves MaxSnooze as it is.
                if (_ContactData_SnoozeMode != value)
                {
                    _ContactData_SnoozeMode = value;
                    if (!_ContactData_SnoozeMode)
                    {
                        MaxSnooze = 0;
                    }
                }
            }
        }
        public int MaxSnooze { get; set; }
        public bool AddValuesFromPopup
        {
            get
            {
                return _ContactData_AddValuesFromPopup;
            }
            set
            {
                // Turning this on clears the other flag through its field, so that flag's setter
                // logic does not run; turning it off leaves the other flag alone, so both can be
                // false.
                if (_ContactData_AddValuesFromPopup != value)
                {
                    _ContactData_AddValuesFromPopup = value;
                    if (_ContactData_AddValuesFromPopup)
                    {
                        _ContactData_OverridePopupCosts = false;
                    }
                }
            }
        }
        public bool OverridePopupCosts
        {
            get
            {
                return _ContactData_OverridePopupCosts;
            }
            set
            {
                // Mirror of AddValuesFromPopup: the last flag set to true wins and the other is
                // cleared.
                if (_ContactData_OverridePopupCosts != value)
                {
                    _ContactData_OverridePopupCosts = value;
                    if (_ContactData_OverridePopupCosts)
                    {
                        _ContactData_AddValuesFromPopup = false;
                    }
                }
            }
        }
        public bool ShowPopupCosts { get; set; }
        public bool TrackJobUser { get; set; }
        public bool TrackJobDocument { get; set; }
        public int? SecureJobsExpireInDays
        {
            get
            {
                return _secureJobsExpireInDays;
            }
            set
            {
                // Negative values are clamped to 1, not 0: setting -5 stores 1, while null and 0
                // are stored unchanged.
                if (value != null)
                {
                    if (value < 0)
                    {
                        _secureJobsExpireInDays = 1;
                        return;
                    }
                }
                _secureJobsExpireInDays = value;
            }
        }
        public bool CanEditReleaseOptions
        {
            get
            {
                return _canEditReleaseOptions;
            }
            set
            {
                if (_canEditReleaseOptions != value)
                {
                    _canEditReleaseOptions = value;
                }
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null for no scheduled reset; the result is only computed when both early exits
        /// are skipped.
        /// </summary>
        public Nullable<System.DateTime> CalculateNextAllowanceResetDate()
        {
            // Logoff reset is checked first, so a profile with both logoff reset and a daily auto
            // reset still returns null.
            if (LogoffReset.PABooleanBase_RuleType == PABooleanRuleType.True)
            {
                return null;
            }
            if (AutoResetAllowance == PADateTimeRepeatType.None)
            {
                return null;
            }
            // The whole profile is passed, so the calculator can read AutoResetAllowance,
            // AutoResetAllowanceDay and AutoResetAllowanceWhen itself.
            return AllowanceResetCalculator.CalculateNextResetDate(this);
        }
        public ValidateResult Validate()
        {
            // Runs whatever ValidateTest currently holds; the constructor sets it to the rules
            // above.
            return ValidateTest();
        }
        #endregion
    }
}
