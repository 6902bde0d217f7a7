using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Each feature is its own bit; 0x20 and 0x40 are not used.
    /// </summary>
    [Flags]
    public enum PALicenseFeatures
    {
        None = 0x00,
        /// <summary>
        /// No feature required (AuthorizeQUASATOSecurityAttribute's default).
        /// </summary>
        NA = None,
        Analyze = 0x01,
        Rules = 0x02,
        Recover = 0x04,
        IDMOnly = 0x08,
        OfflineValidation = 0x10,
        Secure = 0x80,
        /// <summary>
        /// Suite is Analyze, Rules, Recover and Secure together, which is 0x87; IDMOnly and
        /// OfflineValidation are not in it.
        /// </summary>
        Suite = Analyze | Rules | Recover | Secure,

        // edition bits read by Licensing.PAInstallation
        OfflineVersion = 0x100,
        OnlineVersion = 0x200,
        TrialVersion = 0x400,
        EmbeddedVersion = 0x800,
        ExtraFeatureUnlimitedNumberOfUsers = 0x1000,

        // What the printer profile page asks for: tracking (Analyze) and the features beside it;
        // no licence holds these bits, SessionManagement.LicenseManager reads them as those features.
        TRACKING = 0x10000,
        NONTRACKING = 0x20000
    }
}
