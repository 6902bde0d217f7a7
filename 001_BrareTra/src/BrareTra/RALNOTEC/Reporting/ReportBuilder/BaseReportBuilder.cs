/*
 * Holds shared report-building state for subclasses that implement IReportBuilder. Build is
 * abstract, so each subclass decides how to produce HTML and/or PDF output into a destination
 * folder. The class also keeps Telerik report parameter names, private fields for a PDF file
 * stream, an HTML zip package and its current stream, and the settings and group services. Only
 * the two-argument constructor assigns fields. Every shown helper, property and writer method
 * either returns null or has an empty body.
 */
namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using NLog;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Extensions;
    using BrareTra.RALNOTEC.Models;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;

    public abstract class BaseReportBuilder : IReportBuilder
    {
        protected string _reportPreparedOnDateTime;

        /// <summary>
        /// These are protected const values, so derived builders share one spelling of each
        /// parameter name, and the compiler copies the values into those builders at build time.
        /// </summary>
        protected const string TITLE_PARAMETER_NAME = "Title";
        protected const string SUBTITLE_PARAMETER_NAME = "Subtitle";
        protected const string CURRENT_DATE_PARAMETER_NAME = "CurrentDate";
        protected const string TIMEZONE_OFFSET_PARAMETER_NAME = "TimeZoneOffset";
        protected const string COST_FORMAT_PARAMETER_NAME = "CostFormat";
        protected const string PREPAREDON_PARAMETER_NAME = "PreparedOn";
        protected const string LOGO_PARAMETER_NAME = "LogoData";
        /// <summary>
        /// These writers are private, so subclasses can reach them only through this class's own
        /// members.
        /// </summary>
        private FileStream _pdfDocumentWriter;
        private ZipArchive _htmlReportPackage;
        private NamedStream _htmlDocumentWriter;
        protected string _destFolder;

        private readonly ISettingsRetrieveService _settingsService;
        private DateTimePreference _timeDatePreferences;

        protected const string BASE_LAYOUT_NAMESPACE = "BrareTra.RALNOTEC.Reporting.Templates.Layouts";

        private CultureInfo _culture;
        private GeneralSettings _generalSettings;
        private readonly IGroupService _groupService;

        /// <summary>
        /// The caller's declared type supplies the default arguments. A call through
        /// BaseReportBuilder with only destFolder therefore asks for both HTML and PDF, whatever
        /// defaults an override declares.
        /// </summary>
        public abstract PARenderedReportResult Build(
            string destFolder,
            bool generateHtml = true,
            bool generatePdf = true);

        /// <summary>
        /// Builders made through this constructor keep _settingsService and _groupService null,
        /// because readonly fields can only be set here or in the other constructor.
        /// </summary>
        protected BaseReportBuilder()
        {
        }

        /// <summary>
        /// Both services are stored as given, with no null checks.
        /// </summary>
        protected BaseReportBuilder(ISettingsRetrieveService settingsService, IGroupService groupService)
        {
            _settingsService = settingsService;
            _groupService = groupService;
        }

        /// <summary>
        /// Returns null for any report source, and so does GenerateHtmlPayload.
        /// </summary>
        protected string GeneratePdfPayload(InstanceReportSource instanceReportSource)
        {
            return null;
        }

        protected string GenerateHtmlPayload(InstanceReportSource instanceReportSource)
        {
            return null;
        }

        protected ReportTemplate GetReportTemplate(string resourceName)
        {
            return null;
        }

        protected void AddCommonParameterValues(Dictionary<string, object> source, string title, string subtitle)
        {
        }

        protected void SetTelerikReportParameters(Dictionary<string, object> parameters, Telerik.Reporting.Report reportInstance)
        {
        }

        /// <summary>
        /// Leaving customStartRange and customEndRange unset passes null for both. Group ids, sort
        /// field and sort direction are all optional as well.
        /// </summary>
        protected string BuildSubTitle(int? printerGroupId, int? userGroupId, PADateRangeType rangeType, DateTime? customStartRange = default(DateTime?), DateTime? customEndRange = default(DateTime?), string sortBy = null, string sortDirection = null)
        {
            return null;
        }

        /// <summary>
        /// This overload takes one DateTime instead of a range type with optional bounds.
        /// </summary>
        protected string BuildSubTitle(int? printerGroupId, int? userGroupId, DateTime date, string sortBy = null, string sortDirection = null)
        {
            return null;
        }

        private string FormatDateRange(PADateRangeType rangeType, DateTime startDate, DateTime endDate)
        {
            return null;
        }

        private string ComposeSubTitle(string dateRangeText, int? printerGroupId, int? userGroupId, string sortBy = null, string sortDirection = null)
        {
            return null;
        }

        protected byte[] GetReportLogo()
        {
            return null;
        }

        /// <summary>
        /// The getter returns null rather than _culture. GeneralSettings and DateTimePreferences do
        /// the same.
        /// </summary>
        protected CultureInfo Culture
        {
            get
            {
                return null;
            }
        }

        protected GeneralSettings GeneralSettings
        {
            get
            {
                return null;
            }
        }

        protected DateTimePreference DateTimePreferences
        {
            get
            {
                return null;
            }
        }

        private void OpenDocumentWriters()
        {
        }

        private void CloseDocumentWriters()
        {
        }

        private void DisposeDocumentWriters()
        {
        }

        /// <summary>
        /// The (object, ErrorEventArgs) signature fits Telerik's report error event handler. The
        /// body is empty, so any error it receives is dropped.
        /// </summary>
        private void OnReportError(object sender, Telerik.Reporting.ErrorEventArgs e)
        {
        }

        /// <summary>
        /// The name, extension, encoding and MIME type parameters match the shape of a Telerik
        /// rendering stream callback. This method returns null for every call.
        /// </summary>
        private Stream CreateHtmlStream(string name, string extension, Encoding encoding, string mimeType)
        {
            return null;
        }
    }
}
