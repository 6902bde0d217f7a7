using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Globalization;

namespace BrareTra.RALNOTEC.Models
{
    //a class that supports versioning of its xml data.
    public class GeneralSettings : SettingsBlob<GeneralSettings>
    {
        private bool m_AppTrackOnly = false;
        private PACustomFieldSearchDefault m_CustomFieldSearchDefault = PACustomFieldSearchDefault.Off;
        private DateTime? m_DateLastExport = null;
        private string m_DefaultDateFormat = "";
        private string m_DefaultTimeFormat = "";
        /// <summary>
        /// Captured from the server's local zone when the object is created.
        /// </summary>
        private string m_DefaultTimeZoneName = TimeZoneInfo.Local.Id; //default
        private short m_NumberDecimalPlaces = 0;
        private PAPercentageModifierOption m_PercentageModifierOption = PAPercentageModifierOption.None;
        private Int32 m_SystemLocaleId = 0;
        private string m_VirtualPrinterFilter = "pdf|fax|mail";

        /// <summary>
        /// These go through the property setters, so a freshly built object already has
        /// XmlForceUpdate set.
        /// </summary>
        public GeneralSettings()
        {
            NumberDecimalPlaces = 2;
            DefaultDateFormat = "MM/dd/yyyy";
            DefaultTimeFormat = "hh:mm tt";
            SystemLocaleId = CultureInfo.CurrentCulture.LCID;
        }

        //
        // CONTENT FIELDS
        //
        public bool AppTrackOnly
        {
            get { return m_AppTrackOnly; }
            set
            {
                m_AppTrackOnly = value;
                XmlForceUpdate = true;
            }
        }

        public PACustomFieldSearchDefault CustomFieldSearchDefault
        {
            get { return m_CustomFieldSearchDefault; }
            set
            {
                m_CustomFieldSearchDefault = value;
                XmlForceUpdate = true;
            }
        }

        public DateTime? DateLastExport
        {
            get { return m_DateLastExport; }
            set { m_DateLastExport = value; XmlForceUpdate = true; }
        }

        public string DefaultDateFormat
        {
            get { return m_DefaultDateFormat; }
            set
            {
                // Null or empty input silently falls back to the default format instead of being
                // rejected; any other text is accepted without checking it against
                // SupportedDateFormats.
                if (!RegexValidation(value))
                    m_DefaultDateFormat = "MM/dd/yyyy";
                else
                    m_DefaultDateFormat = value;
                XmlForceUpdate = true;
            }
        }

        public string DefaultTimeFormat
        {
            get { return m_DefaultTimeFormat; }
            set
            {
                // Same fallback rule as DefaultDateFormat: only null or empty is replaced, here
                // with "hh:mm tt".
                if (!RegexValidation(value))
                    m_DefaultTimeFormat = "hh:mm tt";
                else
                    m_DefaultTimeFormat = value;
                XmlForceUpdate = true;
            }
        }

        public string DefaultTimeZoneName
        {
            get { return m_DefaultTimeZoneName; }
            set { m_DefaultTimeZoneName = value; XmlForceUpdate = true; }
        }

        public short NumberDecimalPlaces
        {
            get { return m_NumberDecimalPlaces; }
            set { m_NumberDecimalPlaces = value; XmlForceUpdate = true; }
        }

        public PAPercentageModifierOption PercentageModifierOption
        {
            get { return m_PercentageModifierOption; }
            set
            {
                m_PercentageModifierOption = value;
                XmlForceUpdate = true;
            }
        }

        public CultureInfo SystemCulture
        {
            // Builds a new CultureInfo on every read; an LCID the platform does not know makes
            // this throw CultureNotFoundException.
            get { return new CultureInfo(this.SystemLocaleId); }
        }

        // returns a list of the available variations to the build in date formats.
        // eg the valid formats are YMD, YDM, YM and I'm sure there are a few more out there.
        public static List<String> SupportedDateFormats
        {
            // A new list is returned on every call, so callers may change it without affecting
            // other callers.
            get { return new List<string> { "M/d/yyyy", "d/M/yyyy", "yyyy-M-d", "yyyy/M/d", "M/yyyy", "yyyy/M" }; }
        }

        // returns a list of the available variations to the build in time formats
        // HH is the 24hour format, hh is 12 hour with AM or PM.
        public static List<String> SupportedTimeFormats
        {
            get { return new List<string> { "hh:mm", "HH:mm", "hh:mm:ss", "HH:mm:ss", "hh:mm:ss tt", "hh:mm tt", "HH:mm:ss zz", "HH:mm:ss z", "HH:mm:ss.fff" }; }
        }

        // system locale - by default taken from the current culture (CultureInfo.CurrentCulture.LCID by default)
        public Int32 SystemLocaleId
        {
            get { return m_SystemLocaleId; }
            set { m_SystemLocaleId = value; XmlForceUpdate = true; }
        }

        // pipe seperated list of names that are considered virtual - default to 'pdf|fax|mail'
        // filter list is case insensitive, separated by the '|' delimiter.
        public string VirtualPrinterFilter
        {
            get
            {
                return m_VirtualPrinterFilter;
            }
            set
            {
                m_VirtualPrinterFilter = value;
                XmlForceUpdate = true;
            }
        }

        //
        // CLASS PROPERTIES
        //
        public override ValidateResult Validate()
        {
            // we handle system culture and settings outside of this validate method.
            return base.Validate();
        }

        /// <summary>
        /// Checks only that the string is non-empty; no regular expression is applied.
        /// </summary>
        bool RegexValidation(String r)
        {
            if (String.IsNullOrEmpty(r))
                return false;
            // Never reached with a non-empty string, since IsNullOrEmpty already returned false
            // for a zero length.
            if (r.Length <= 0)
                return false;
            return true;
        }
    }

}
