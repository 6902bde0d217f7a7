/*
 * Holds the values of the system-settings edit form and the attributes that validate them when the
 * form is bound. The time-zone, date-format and locale drop-down lists stay null until
 * InitDateTimeLists fills them, while the chosen values live apart from those lists in
 * DefaultTimeZoneName, DefaultDateFormat and SystemLocaleId. The two embedded package-info objects
 * are created on first read, so their getters never return null. Each logo is held as raw bytes
 * plus a read-only Base64 form, and GetFormattedDateTime renders the current time from the chosen
 * zone and clock setting.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Resources;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Printer;
using BrareTra.RALNOTEC.WebResources.SystemSettings;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ViewResources = BrareTra.RALNOTEC.WebResources.SystemSettings.Edit;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
    public class SystemSettingsViewModel
    {
        /// <summary>
        /// Backing fields for the package-info properties; they stay null until first read, when
        /// the getter creates them.
        /// </summary>
        private RicohEmbeddedPackageInfoViewModel _ricohEmbeddedPackageInfo;
        private LexmarkEmbeddedPackageInfoViewModel _lexmarkEmbeddedPackageInfo;

        /// <summary>
        /// Both logos start flagged as default and carry no image data, so their Encoded properties
        /// return null until bytes are set.
        /// </summary>
        private bool _emailLogoIsDefault = true;
        private byte[] _emailLogoData = null;

        private bool _reportLogoIsDefault = true;
        private byte[] _reportLogoData = null;
		
        /// <summary>
        /// Holds an LCID, which is the same number that LocaleList items carry as text.
        /// </summary>
        private int _systemLocaleId;
        private List<SelectListItem> _localeList;

        private string _defaultTimeZoneName;
        private List<SelectListItem> _timeZoneList;

        private string _defaultDateFormat;
        private List<SelectListItem> _dateFormatList;

        private bool _use24HourClock;
        private bool _supports12HourOption;

        private string _emailAddressNotifications;
        private string _emailAddressSystem;
        private string _emailServer;
        private string _emailServerLogin;
        private string _emailSystemUrl;
        private string _emailServerPassword;
        private bool _emailServerRequiresSSL;
        private int _numberDecimalPlaces;
        private int _selectedPercentageModifierType;
        private string _virtualPrinterFilter;
        private PACustomFieldSearchDefault _customFieldSearchDefault;

        private int _autoCleanupTaskHistoryDays;
        private int _autoCleanupServerLogsDays;
        private int _autoCleanupJobEventsDays;

        private string _taskWorkingDirectoryPath;
        private string _taskPayloadDirectoryPath;
        private string _taskErrorLogName;
        private string _taskEventLogName;

        /// <summary>
        /// The custom field search starts at Contains (the first option) and all cleanup periods at 0 until real settings
        /// are loaded.
        /// </summary>
        public SystemSettingsViewModel()
        {
            this._customFieldSearchDefault = PACustomFieldSearchDefault.Contains;
            this._autoCleanupTaskHistoryDays = 0;
            this._autoCleanupServerLogsDays = 0;
            this._autoCleanupJobEventsDays = 0;
        }

        /// <summary>
        /// Rebuilds all three lists on every call and marks no item selected; the chosen values
        /// come only from DefaultTimeZoneName, DefaultDateFormat and SystemLocaleId. Time-zone item
        /// values are TimeZoneInfo Ids and their text the display names, so the list depends on the
        /// zones installed on the server.
        /// </summary>
        public void InitDateTimeLists()
        {
            // Create list of time zones
            this.TimeZoneList = TimeZoneInfo.GetSystemTimeZones()
                .Select(tz => new SelectListItem { Value = tz.Id, Text = tz.DisplayName, Selected = false })
                .ToList();

            // Value and text are the same format string. Separators sit in quotes so they are
            // printed literally: an unquoted '/' would be swapped for the current culture's date
            // separator, so dd/MM/yyyy could print 30.11.2012, while dd'/'MM'/'yyyy prints
            // 30/11/2012 everywhere.
            this.DateFormatList = new List<string>
            {
                "yyyy'-'MM'-'dd", // 2012-11-30
		        "dd'-'MM'-'yyyy", // 30-11-2012
                "yyyy'.'MM'.'dd", // 2012.11.30
		        "dd'.'MM'.'yyyy", // 30.11.2012
                "yyyy'/'MM'/'dd", // 2012/11/30
		        "dd'/'MM'/'yyyy"  // 30/11/2012
            }
            .Select(df => new SelectListItem { Value = df, Text = df, Selected = false })
            .ToList();

            // Only specific cultures are listed, because neutral ones carry no full regional
            // formats. Each item's value is the LCID as text, which SystemLocaleId binds back to
            // as an int. Cultures whose LCID is shared with another culture cannot be told apart
            // by that value, so they are left out. Entries are sorted by display name, so their
            // order follows the culture of the running thread.
            this.LocaleList = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .GroupBy(c => c.LCID)
                .Where(g => g.Count() == 1)
                .Select(g => g.First())
                .OrderBy(c => c.DisplayName)
                .Select(c => new SelectListItem()
                {
                    Value = c.LCID.ToString(),
                    Text = c.DisplayName
                })
                .ToList();        
        }

        /// <summary>
        /// The getter also recreates the object after a null is set, so every read returns an
        /// instance.
        /// </summary>
        public RicohEmbeddedPackageInfoViewModel RicohEmbeddedPackageInfo
        {
            get
            {
                if (this._ricohEmbeddedPackageInfo == null)
                    this._ricohEmbeddedPackageInfo = new RicohEmbeddedPackageInfoViewModel();

                return this._ricohEmbeddedPackageInfo;
            }
            set
            {
                this._ricohEmbeddedPackageInfo = value;
            }
        }

        /// <summary>
        /// Same lazy creation as RicohEmbeddedPackageInfo: a null is replaced by a new instance on
        /// the next read.
        /// </summary>
        public LexmarkEmbeddedPackageInfoViewModel LexmarkEmbeddedPackageInfo
        {
            get
            {
                if (this._lexmarkEmbeddedPackageInfo == null)
                    this._lexmarkEmbeddedPackageInfo = new LexmarkEmbeddedPackageInfoViewModel();

                return this._lexmarkEmbeddedPackageInfo;
            }
            set
            {
                this._lexmarkEmbeddedPackageInfo = value;
            }
        }

        public bool EmailLogoIsDeafult
        {
            get { return this._emailLogoIsDefault; }
            set { this._emailLogoIsDefault = value; }
        }

        public byte[] EmailLogoData
        {
            get { return this._emailLogoData; }
            set { this._emailLogoData = value; }
        }

        /// <summary>
        /// Returns null both for a null and for a zero-length array, so callers test only one case;
        /// otherwise 3 bytes give 4 Base64 characters. It has no setter, so it is output only.
        /// </summary>
        public string EmailLogoEncoded
        {
            get
            {
                if (this.EmailLogoData != null && this.EmailLogoData.Length > 0)
                {
                    return Convert.ToBase64String(this.EmailLogoData);
                }

                return null;
            }
        }

        public bool ReportLogoIsDeafult
        {
            get { return this._reportLogoIsDefault; }
            set { this._reportLogoIsDefault = value; }
        }

        public byte[] ReportLogoData
        {
            get { return this._reportLogoData; }
            set { this._reportLogoData = value; }
        }
        /// <summary>
        /// Same rule as EmailLogoEncoded, applied to ReportLogoData.
        /// </summary>
        public string ReportLogoEncoded
        {
            get
            {
                if (this.ReportLogoData != null && this.ReportLogoData.Length > 0)
                {
                    return Convert.ToBase64String(this.ReportLogoData);
                }

                return null;
            }
        }

        /// <summary>
        /// A posted locale value such as "1033" binds here as the int 1033, the same number as text
        /// that LocaleList items carry.
        /// </summary>
        public int SystemLocaleId
        {
            get { return this._systemLocaleId; }
            set { this._systemLocaleId = value; }
        }

        public List<SelectListItem> LocaleList
        {
            get { return this._localeList; }
            set { this._localeList = value; }
        }

        /// <summary>
        /// Passed unchanged by GetFormattedDateTime to the display-format helper; TimeZoneList
        /// offers TimeZoneInfo Ids as values.
        /// </summary>
        public string DefaultTimeZoneName
        {
            get { return this._defaultTimeZoneName; }
            set { this._defaultTimeZoneName = value; }
        }

        public List<SelectListItem> TimeZoneList
        {
            get { return this._timeZoneList; }
            set { this._timeZoneList = value; }
        }

        /// <summary>
        /// DateFormatList offers the format strings themselves as values, e.g. yyyy'-'MM'-'dd.
        /// </summary>
        public string DefaultDateFormat
        {
            get { return this._defaultDateFormat; }
            set { this._defaultDateFormat = value; }
        }

        public List<SelectListItem> DateFormatList
        {
            get { return this._dateFormatList; }
            set { this._dateFormatList = value; }
        }

        /// <summary>
        /// Chooses LongDate24Hour when true and LongDate12Hour when false in GetFormattedDateTime.
        /// </summary>
        public bool Use24HourClock
        {
            get { return this._use24HourClock; }
            set { this._use24HourClock = value; }
        }

        public bool Supports12HourOption
        {
            get { return this._supports12HourOption; }
            set { this._supports12HourOption = value; }
        }

        /// <summary>
        /// Reads the local clock on each call, so the text changes between calls; the zone name,
        /// the moment and the clock option go to GetDateTimeDisplayFormat, which builds the string.
        /// </summary>
        public string GetFormattedDateTime()
        {
            DateTime date = DateTime.Now;
            PADateTimeFormatOption option = this.Use24HourClock ? PADateTimeFormatOption.LongDate24Hour : PADateTimeFormatOption.LongDate12Hour;

            return ViewModelConfigurationResource.GetDateTimeDisplayFormat(
                this.DefaultTimeZoneName,
                date,
                option
            );
        }

        /// <summary>
        /// The system's id and the database its connection string names (the page's header fields).
        /// </summary>
        public string SystemID { get; set; }

        public string DatabaseServer { get; set; }

        public string DatabaseName { get; set; }

        public string DatabaseUser { get; set; }

        /// <summary>
        /// The form's Enabled box; no setting of this version stores it.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// True for null, empty or whitespace-only text such as "  "; it reads the backing field,
        /// which holds the same value as EmailAddressNotifications.
        /// </summary>
        public bool IsNotificationRecipientsEmpty()
        {
            return String.IsNullOrWhiteSpace(this._emailAddressNotifications);
        }

        /// <summary>
        /// Validation messages here and on the other form fields come from the SystemSettings Edit
        /// resources through the ViewResources alias; only the cleanup periods use TaskSettings.
        /// </summary>
        [EmailAddressList(ErrorMessageResourceName = "EmailAddressError", ErrorMessageResourceType = typeof(ViewResources))]
        public string EmailAddressNotifications
        {
            get { return this._emailAddressNotifications; }
            set { this._emailAddressNotifications = value; }
        }

        [EmailAddressPA(ErrorMessageResourceName = "EmailAddressSystemError", ErrorMessageResourceType = typeof(ViewResources))]
        public string EmailAddressSystem
        {
            get { return this._emailAddressSystem; }
            set { this._emailAddressSystem = value; }
        }

        public string EmailServer
        {
            get { return this._emailServer; }
            set { this._emailServer = value; }
        }

        /// <summary>
        /// Port of the e-mail server (EmailServerSettings.EmailServerPort, 0 for 25).
        /// </summary>
        public ushort EmailServerPort { get; set; }

        public string EmailServerLogin
        {
            get { return this._emailServerLogin; }
            set { this._emailServerLogin = value; }
        }

        public string EmailSystemUrl
        {
            get { return this._emailSystemUrl; }
            set { this._emailSystemUrl = value; }
        }

        public string EmailServerPassword
        {
            get { return this._emailServerPassword; }
            set { this._emailServerPassword = value; }
        }

        public bool EmailServerRequiresSSL
        {
            get { return this._emailServerRequiresSSL; }
            set { this._emailServerRequiresSSL = value; }
        }

        /// <summary>
        /// Range is inclusive, so 2, 3 and 4 pass and 1 or 5 fails; a missing value and an
        /// out-of-range one show the same NumberDecimalPlacesError message.
        /// </summary>
        [Required(ErrorMessageResourceName = "NumberDecimalPlacesError", ErrorMessageResourceType = typeof(ViewResources))]
        [Range(2, 4, ErrorMessageResourceName = "NumberDecimalPlacesError", ErrorMessageResourceType = typeof(ViewResources))]
        public int NumberDecimalPlaces
        {
            get { return this._numberDecimalPlaces; }
            set { this._numberDecimalPlaces = value; }
        }

        public int SelectedPercentageModifierType
        {
            get { return this._selectedPercentageModifierType; }
            set { this._selectedPercentageModifierType = value; }
        }

        public string VirtualPrinterFilter
        {
            get { return this._virtualPrinterFilter; }
            set { this._virtualPrinterFilter = value; }
        }

        /// <summary>
        /// Starts as Contains from the constructor until a loaded or posted value replaces it.
        /// </summary>
        public PACustomFieldSearchDefault CustomFieldSearchDefault
        {
            get { return this._customFieldSearchDefault; }
            set { this._customFieldSearchDefault = value; }
        }

        /// <summary>
        /// Each cleanup period accepts 0 through 365 days inclusive, so 366 or -1 fails with
        /// CleanupDaysInvalid; the constructor's 0 is inside the range.
        /// </summary>
        [Range(0, 365, ErrorMessageResourceName = "CleanupDaysInvalid", ErrorMessageResourceType = typeof(TaskSettings))]
        public int AutoCleanupTaskHistoryDays
        {
            get { return this._autoCleanupTaskHistoryDays; }
            set { this._autoCleanupTaskHistoryDays = value; }
        }

        [Range(0, 365, ErrorMessageResourceName = "CleanupDaysInvalid", ErrorMessageResourceType = typeof(TaskSettings))]
        public int AutoCleanupServerLogsDays
        {
            get { return this._autoCleanupServerLogsDays; }
            set { this._autoCleanupServerLogsDays = value; }
        }

        [Range(0, 365, ErrorMessageResourceName = "CleanupDaysInvalid", ErrorMessageResourceType = typeof(TaskSettings))]
        public int AutoCleanupJobEventsDays
        {
            get { return this._autoCleanupJobEventsDays; }
            set { this._autoCleanupJobEventsDays = value; }
        }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text, so a path of only spaces fails
        /// with TaskWorkingDirectoryEmptyError.
        /// </summary>
        [Required(ErrorMessageResourceName = "TaskWorkingDirectoryEmptyError", ErrorMessageResourceType = typeof(ViewResources))]
        public string TaskWorkingDirectoryPath
        {
            get { return this._taskWorkingDirectoryPath; }
            set { this._taskWorkingDirectoryPath = value; }
        }

        /// <summary>
        /// Same Required rule, reported with TaskDataDirectoryEmptyError.
        /// </summary>
        [Required(ErrorMessageResourceName = "TaskDataDirectoryEmptyError", ErrorMessageResourceType = typeof(ViewResources))]
        public string TaskPayloadDirectoryPath
        {
            get { return this._taskPayloadDirectoryPath; }
            set { this._taskPayloadDirectoryPath = value; }
        }

        [Required(ErrorMessageResourceName = "TaskErrorLogNameEmptyError", ErrorMessageResourceType = typeof(ViewResources))]
        public string TaskErrorLogName
        {
            get { return this._taskErrorLogName; }
            set { this._taskErrorLogName = value; }
        }

        /// <summary>
        /// Each task field is validated on its own, so every empty one adds its own error rather
        /// than stopping at the first.
        /// </summary>
        [Required(ErrorMessageResourceName = "TaskEventLogNameEmptyError", ErrorMessageResourceType = typeof(ViewResources))]
        public string TaskEventLogName
        {
            get { return this._taskEventLogName; }
            set { this._taskEventLogName = value; }
        }
    }
}
