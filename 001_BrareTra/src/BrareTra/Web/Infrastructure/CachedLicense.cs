/*
 * Holds the outcome of a licence check so it can be reused between checks: feature flags,
 * validity, warning and last-notified state, and days to fix. WebCachedLicenseStore keeps one
 * instance in the runtime cache. HasFeature combines the validity flag with the feature flags.
 */
using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    public class CachedLicense
    {
        bool m_support = true;
        PALicenseFeatures m_features;
        int m_daysToFix;
        /// <summary>
        /// Starts true, so a new instance counts as valid until set otherwise; LicenseValid reads
        /// and writes this field.
        /// </summary>
        bool m_enforcement = true;
        bool m_doWarning = true;
        PALicenseState m_validState;
        /// <summary>
        /// Stays DateTime.MinValue until assigned.
        /// </summary>
        DateTime m_lastNotified;

        public bool SupportsEmbedded
        {
            get { return m_support; }
            set { m_support = value; }
        }

        public PALicenseFeatures Features
        {
            get { return m_features; }
            set { m_features = value; }
        }

        public int DaysToFix
        {
            get { return m_daysToFix; }
            set { m_daysToFix = value; }
        }

        public bool LicenseValid
        {
            get { return m_enforcement; }
            set { m_enforcement = value; }
        }

        public bool DoWarning
        {
            get { return m_doWarning; }
            set { m_doWarning = value; }
        }

        public PALicenseState ValidState
        {
            get { return m_validState; }
            set { m_validState = value; }
        }

        public DateTime LastNotified
        {
            get { return m_lastNotified; }
            set { m_lastNotified = value; }
        }

        /// <summary>
        /// A valid licence holding the feature (or, for several, one of them).
        /// </summary>
        public bool HasFeature(PALicenseFeatures feature)
        {
            // Any shared bit counts: asking for two flags when only one is held gives a nonzero
            // AND, so true. A zero argument always gives false.
            return LicenseValid && (m_features & feature) != 0;
        }

        public bool FilterTrackOption(PATrackOption toCheck)
        {
            return true;
        }

        public PATrackOption MapTrackOption(PATrackOption toMap)
        {
            return default(PATrackOption);
        }
    }
}
