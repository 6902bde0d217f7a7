using System;
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Advanced tracking option
    /// </summary>
    public class  UserProfile : BasicRulesOwner,IModelValidate
    {
        #region "Properties"
        /// <summary>
        /// Zero until set; the shown code never assigns an id, so zero marks a profile that has not
        /// been given one.
        /// </summary>
        private int userProfileId = 0;
        /// <summary>
        /// Gets or sets the user profile id.
        /// </summary>
        /// <value>The user profile id.</value>
        public int UserProfileId
        {
            set { userProfileId = value; }
            get { return userProfileId; }
        }
        /// <summary>The user profile id under the name the user importer reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id => UserProfileId;
        /// <summary>
        /// Starts as an empty string rather than null, so reading Name on a new profile never
        /// yields null.
        /// </summary>
        private string name = "";
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        /// <summary>The profile's identity attributes (PaIdEntities): its name and id; profiles have no parent.</summary>
        public System.Collections.Generic.IEnumerable<Util.PaIdAttribute> Attributes
        {
            get
            {
                yield return new Util.PaIdAttribute(Util.PaIdEntities.ProfileName, Name);
                yield return new Util.PaIdAttribute(Util.PaIdEntities.UserProfileId, UserProfileId);
            }
        }
        private PATrackOption trackOption;
        /// <summary>
        /// Gets or sets the track option.
        /// </summary>
        /// <value>The track option.</value>
        public PATrackOption TrackOption
        {
            set { trackOption = value; }
            get { return trackOption; }
        }
        private PAAllowanceType allowanceType;
        /// <summary>
        /// Gets or sets the type of the allowance.
        /// </summary>
        /// <value>The type of the allowance.</value>
        public PAAllowanceType AllowanceType
        {
            set { allowanceType = value; }
            get { return allowanceType; }
        }
        /// <summary>
        /// Starts at -1 rather than zero, so a new profile's default differs from an allowance of
        /// zero until a value is set.
        /// </summary>
        private decimal bwAllowanceDefault = -1;
        /// <summary>
        /// Gets or sets the BW allowance default.
        /// </summary>
        /// <value>The BW allowance default.</value>
        public decimal BWAllowanceDefault
        {
            set { bwAllowanceDefault = value; }
            get { return bwAllowanceDefault; }
        }
        /// <summary>
        /// Same -1 starting value as the black-and-white default, kept apart so each colour class
        /// can be set on its own.
        /// </summary>
        private decimal colorAllowanceDefault = -1;
        /// <summary>
        /// Gets or sets the color allowance default.
        /// </summary>
        /// <value>The color allowance default.</value>
        public decimal ColorAllowanceDefault
        {
            set { colorAllowanceDefault = value; }
            get { return colorAllowanceDefault; }
        }
        /// <summary>
        /// Starts at zero; no range is enforced here, so any decimal, negative included, is
        /// accepted.
        /// </summary>
        private decimal bwOverDraft;
        /// <summary>
        /// Gets or sets the BW over draft.
        /// </summary>
        /// <value>The BW over draft.</value>
        public decimal BWOverDraft
        {
            set { bwOverDraft = value; }
            get { return bwOverDraft; }
        }
        private decimal colorOverDraft;
        /// <summary>
        /// Gets or sets the color over draft.
        /// </summary>
        /// <value>The color over draft.</value>
        public decimal ColorOverDraft
        {
            set { colorOverDraft = value; }
            get { return colorOverDraft; }
        }
        private CostModifier costModifier;
        /// <summary>
        /// Gets or sets the cost modifier.
        /// </summary>
        /// <value>The cost modifier.</value>
        public CostModifier CostModifier
        {
            get { return costModifier; }
            // Only code in the same assembly can replace the modifier; outside callers can read it
            // but not set it.
            internal set { costModifier = value; }
        }
        private PADateTimeRepeatType autoResetAllowance;
        /// <summary>
        /// Gets or sets the type of the auto reset allowance.
        /// </summary>
        /// <value>The type of the auto reset allowance.</value>
        public PADateTimeRepeatType AutoResetAllowance
        {
            set { autoResetAllowance = value; }
            get { return autoResetAllowance; }
        }
        /// <summary>
        /// Plain int with no range check; the setter accepts any value, zero and negatives
        /// included.
        /// </summary>
        private int autoResetAllowanceDay;
        /// <summary>
        /// Gets or sets the auto reset allowance day.
        /// </summary>
        /// <value>The auto reset allowance day.</value>
        public int AutoResetAllowanceDay
        {
            set { autoResetAllowanceDay = value; }
            get { return autoResetAllowanceDay; }
        }
        /// <summary>
        /// Nullable, so a profile can hold no reset moment at all; null is the starting value.
        /// </summary>
        private DateTime? autoResetAllowanceWhen;
        /// <summary>
        /// Gets or sets the auto reset allowance.
        /// </summary>
        /// <value>The auto reset allowance.</value>
        public DateTime? AutoResetAllowanceWhen
        {
            set { autoResetAllowanceWhen = value; }
            get { return autoResetAllowanceWhen; }
        }
        private bool useAdditionalBalances = false;
        /// <summary>
        /// Gets or sets a value indicating whether [use additional balances].
        /// </summary>
        /// <value><c>true</c> if [use additional balances]; otherwise, <c>false</c>.</value>
        public bool UseAdditionalBalances
        {
            set { useAdditionalBalances = value; }
            get { return useAdditionalBalances; }
        }
        private bool snoozeMode = false;
        /// <summary>
        /// Gets or sets a value indicating whether [snooze mode].
        /// </summary>
        /// <value><c>true</c> if [snooze mode]; otherwise, <c>false</c>.</value>
        public bool SnoozeMode
        {
            set { snoozeMode = value; }
            get { return snoozeMode; }
        }
        /// <summary>
        /// No check ties this to SnoozeMode; it keeps its value while snooze is off.
        /// </summary>
        private int maxSnooze;
        /// <summary>
        /// Gets or sets the max snooze.
        /// </summary>
        /// <value>The max snooze.</value>
        public int MaxSnooze
        {
            set { maxSnooze = value; }
            get { return maxSnooze; }
        }
        /// <summary>
        /// One of the flags that start true; a new profile takes popup values unless this is
        /// cleared.
        /// </summary>
        private bool addValuesFromPopup = true;
        /// <summary>
        /// Gets or sets a value indicating whether [add values from popup].
        /// </summary>
        /// <value><c>true</c> if [add values from popup]; otherwise, <c>false</c>.</value>
        public bool AddValuesFromPopup
        {
            set { addValuesFromPopup = value; }
            get { return addValuesFromPopup; }
        }
        private bool overridePopupCosts;
        /// <summary>
        /// Gets or sets a value indicating whether [override popup costs].
        /// </summary>
        /// <value><c>true</c> if [override popup costs]; otherwise, <c>false</c>.</value>
        public bool OverridePopupCosts
        {
            set { overridePopupCosts = value; }
            get { return overridePopupCosts; }
        }
        private bool showPopupCosts;
        /// <summary>
        /// Gets or sets a value indicating whether [show popup costs].
        /// </summary>
        /// <value><c>true</c> if [show popup costs]; otherwise, <c>false</c>.</value>
        public bool ShowPopupCosts
        {
            set { showPopupCosts = value; }
            get { return showPopupCosts; }
        }
        private bool trackJobUser;
        /// <summary>
        /// Gets or sets a value indicating whether [track job user].
        /// </summary>
        /// <value><c>true</c> if [track job user]; otherwise, <c>false</c>.</value>
        public bool TrackJobUser
        {
            set { trackJobUser = value; }
            get { return trackJobUser; }
        }
        private bool trackJobDocument;
        /// <summary>
        /// Gets or sets a value indicating whether [track job document].
        /// </summary>
        /// <value><c>true</c> if [track job document]; otherwise, <c>false</c>.</value>
        public bool TrackJobDocument
        {
            set { trackJobDocument = value; }
            get { return trackJobDocument; }
        }

        /// <summary>
        /// Null is the starting value and stays apart from zero; no range check is made, so
        /// negatives are accepted too.
        /// </summary>
        private int? secureJobsExpireInDays;
        /// <summary>
        /// Gets or sets the secure jobs expire in days.
        /// </summary>
        /// <value>The secure jobs expire in days.</value>
        public int? SecureJobsExpireInDays
        {
            set { secureJobsExpireInDays = value; }
            get { return secureJobsExpireInDays; }
        }
        /// <summary>
        /// Starts true, so a new profile allows release options to be edited unless this is
        /// cleared.
        /// </summary>
        private bool canEditReleaseOptions = true;
        /// <summary>
        /// Gets or sets a value indicating whether this instance can edit release options.
        /// </summary>
        /// <value><c>true</c> if this instance can edit release options; otherwise, <c>false</c>.</value>
        public bool CanEditReleaseOptions
        {
            set { canEditReleaseOptions = value; }
            get { return canEditReleaseOptions; }
        }
        /// <summary>
        /// The profile's session limit, edited inline on the profiles screen (UpdateInline).
        /// </summary>
        public int SessionLimit { get; set; }
        /// <summary>
        /// Whether unused allowance rolls over, up to RolloverLimit, every RolloverPeriod
        /// (a PABudgetPeriodType).
        /// </summary>
        public bool RolloverUnused { get; set; }
        public int RolloverPeriod { get; set; } = (int)PABudgetPeriodType.Monthly;
        public decimal RolloverLimit { get; set; }
        /// <summary>
        /// Whether XpressCopy and scan-to-send jobs count against the allowance.
        /// </summary>
        public bool TrackAllowanceForXpressCopy { get; set; }
        /// <summary>
        /// Whether the members are given the allowance (BWAllowanceDefault, ColorAllowanceDefault of
        /// AllowanceType) automatically; without it the allowance form resets them.
        /// </summary>
        public bool AutoAllowance { get; set; }
        /// <summary>
        /// The profile's allowance policy, its account's policies and whether the profile's policy
        /// overrides the account's (UserProfileMapper's allowance maps); not stored.
        /// </summary>
        public PAAllowance Allowance { get; set; }
        public PAAccount Account { get; set; }
        public bool OverridePolicy { get; set; }
        public bool TrackAllowanceForScanSend { get; set; }
        /// <summary>
        /// How the members' balances are reset (UpdateUserAllowance stores it).
        /// </summary>
        public PABalanceResetOption AllowanceResetOption { get; set; }
        #endregion

        #region "Methods"
        /// <summary>
        /// Calculates the next allowance reset date.
        /// </summary>
        /// <returns>The next allowance reset date.</returns>
        public DateTime? CalculateNextAllowanceResetDate()
        {
            // The first reset after now on the cycle of the last one; a profile that never resets
            // (or has no reset date) has none. xDays repeats every AutoResetAllowanceDay days.
            if (AutoResetAllowance == PADateTimeRepeatType.Never || !AutoResetAllowanceWhen.HasValue)
                return null;
            var next = AutoResetAllowanceWhen.Value;
            while (next <= DateTime.Now)
            {
                switch (AutoResetAllowance)
                {
                    case PADateTimeRepeatType.Hourly: next = next.AddHours(1); break;
                    case PADateTimeRepeatType.Daily: next = next.AddDays(1); break;
                    case PADateTimeRepeatType.Weekly: next = next.AddDays(7); break;
                    case PADateTimeRepeatType.Monthly: next = next.AddMonths(1); break;
                    case PADateTimeRepeatType.Quarterly: next = next.AddMonths(3); break;
                    case PADateTimeRepeatType.Yearly: next = next.AddYears(1); break;
                    case PADateTimeRepeatType.xMinutes: next = next.AddMinutes(Math.Max(1, AutoResetAllowanceDay)); break;
                    default: next = next.AddDays(Math.Max(1, AutoResetAllowanceDay)); break;
                }
            }
            return next;
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>User Profile Validation result</returns>
        public ValidateResult Validate()
        {
            // Returns null instead of a result object, so callers must check for null before
            // reading IsValid.
            return null;
        }
        #endregion
    }
}
