using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    public class CachedLicense
    {
        bool m_support = true;
        PALicenseFeatures m_features;
        int m_daysToFix;
        bool m_enforcement = true;
        bool m_doWarning = true;
        PALicenseState m_validState;
        DateTime m_lastNotified;

        public bool SupportsEmbedded
        {
            get { return true; }
            set { }
        }

        public PALicenseFeatures Features
        {
            get { return default(PALicenseFeatures); }
            set { }
        }

        public int DaysToFix
        {
            get { return 0; }
            set { }
        }

        public bool LicenseValid
        {
            get { return true; }
            set { }
        }

        public bool DoWarning
        {
            get { return true; }
            set { }
        }

        public PALicenseState ValidState
        {
            get { return default(PALicenseState); }
            set { }
        }

        public DateTime LastNotified
        {
            get { return default(DateTime); }
            set { }
        }

        public bool HasFeature(PALicenseFeatures feature)
        {
            return true;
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
