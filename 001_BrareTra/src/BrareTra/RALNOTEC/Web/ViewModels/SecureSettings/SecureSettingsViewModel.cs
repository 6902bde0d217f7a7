/*
 * Holds the secure-release settings form. Release-code, expiry and auto-cleanup values are checked
 * by data-annotation ranges, and Google integration flags and account email sit alongside them.
 * Error texts come from the SecureSettings resource class.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.SecureSettings;
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureSettings
{
    public class SecureSettingsViewModel
    {
        /// <summary>
        /// RangeIf ties the 3 to 10 length check to the UseReleaseCodes property and the value
        /// true. The other numeric fields use plain Range.
        /// </summary>
        [RangeIf("UseReleaseCodes", true, 3, 10, false, ErrorMessageResourceName = "ValidReleaseCodeLength", ErrorMessageResourceType = typeof(Models.Resources.SecureSettings))]
        public int ReleaseCodeLength { get; set; }

        /// <summary>
        /// The upper bound of 1440 minutes is one full day, and 0 is inside the range.
        /// </summary>
        [Range(0, 1440, ErrorMessageResourceName = "ValidUnauthenticatedExpiry", ErrorMessageResourceType = typeof(Models.Resources.SecureSettings))]
        public int UnauthenticatedJobsExpireInMinutes { get; set; }

        [Range(0, 365, ErrorMessageResourceName = "ValidDefaultJobsExpire", ErrorMessageResourceType = typeof(Models.Resources.SecureSettings))]
        public int DefaultJobsExpireInDays { get; set; }

        /// <summary>
        /// Each Range checks its own value alone, so nothing here requires DefaultJobsExpireInDays
        /// to be at most MaxJobsExpireInDays.
        /// </summary>
        [Range(0, 365, ErrorMessageResourceName = "ValidMaxJobExpire", ErrorMessageResourceType = typeof(Models.Resources.SecureSettings))]
        public int MaxJobsExpireInDays { get; set; }

        [Range(0, 365, ErrorMessageResourceName = "ValidAutoCleanupDays", ErrorMessageResourceType = typeof(Models.Resources.SecureSettings))]
        public int AutoCleanupDays { get; set; }

        /// <summary>
        /// DateTimeHint selects the time-only format option with ConvertUTC false for this value.
        /// </summary>
        [DateTimeHint(ConvertUTC = false, Option = PADateTimeFormatOption.TimeOnly)]
        public DateTime AutoCleanupTime { get; set; }

        public String GoogleAuthUserEmail { get; set; }

        public bool UseReleaseCodes { get; set; }

        public bool AllowAnonymousRelease { get; set; }

        public bool AutoCleanupEnabled { get; set; }

        public bool GoogleIntegrationEnabled { get; set; }

        public bool GoogleSelfRegistrationOn { get; set; }

        public bool GoogleDeleteJobHistory { get; set; }
    }
}
