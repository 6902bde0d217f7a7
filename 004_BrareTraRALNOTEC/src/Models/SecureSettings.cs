namespace BrareTra.RALNOTEC.Models
{
    using System;
    using System.Linq;

    /// <summary>
    /// Contains high security settings which can impact how prints get accounted.
    /// </summary>
    /// <remarks>
    /// These configurables are kept separate from other settings, so the appropriate security precautions
    /// can be taken. Currently stored in AppSettings table, with a SettingName of "SecureSettings". Similar 
    /// to the "Licenses", all the blob type properties must be defaulted when the table is created.
    /// </remarks>
    public class SecureSettings : SettingsBlob<SecureSettings>
    {
        #region [    PROPERTIES    ] //-----[ PROPERTIES ]------------

        /// <summary>
        /// Determines whether Release Codes are used for release prints. If not, without anonymous releases, it will just use user credentials.
        /// </summary>
        public bool UseReleaseCodes { get; set; } = true;

        /// <summary>
        /// Determines whether anonymous releases are allowed (without logging in). If not, users are provided to select their print job to retrieve.
        /// </summary>
        public bool AllowAnonymousRelease { get; set; } = true;

        /// <summary>
        /// By default 4, max 10. When allowed to use Release Codes, this determines how long the release code is.
        /// </summary>
        public int ReleaseCodeLength { get; set; }

        /// <summary>
        /// When using an anonymous release, this determines how quickly unreleased prints are deleted. By default 15 minutes.
        /// </summary>
        public int UnauthenticatedJobsExpireInMinutes { get; set; }

        /// <summary>
        /// How long prints are kept unclaimed/unreleased, when the device doesn't specify how long. By default 28 days, max 180.
        /// </summary>
        public int DefaultJobsExpireInDays { get; set; }

        /// <summary>
        /// The most amount of days a print job can be retained for before cleaned up. By default 180 days (6 months).
        /// </summary>
        public int MaxJobsExpireInDays { get; set; }

        /// <summary>
        /// Determines whether the client has stipulated prints should only be kept until a certain date. If so, AutoCleanupDays will be used to clean up.
        /// </summary>
        public bool AutoCleanupEnabled { get; set; } = true;

        /// <summary>
        /// The default amount of days to keep released prints before cleaning up. By default 365 days, or 1 year.
        /// </summary>
        public int AutoCleanupDays { get; set; }

        /// <summary>
        /// The time of day the cleanup process should be run.
        /// </summary>
        public DateTime AutoCleanupTime { get; set; }
        #endregion

        #region [    PUBLIC METHODS    ] //-----[ PUBLIC METHODS ]------------

        /// <summary>
        /// Validates the class to make sure there are no issues with the data stored.
        /// </summary>
        public override ValidateResult Validate()
        {
            // Only the bool flags have initializers. A new instance holds 0 for every int setting
            // and DateTime.MinValue for AutoCleanupTime, so the documented defaults are not
            // applied by construction. This method returns null for every instance, so no range
            // such as max 10 or max 180 is checked here.
            return null;
        }
        #endregion
    }
}
