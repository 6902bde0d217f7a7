using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Templates.Layouts;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Reporting.XmlSerialization;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// Provides helper method for derived classes
    /// </summary>
    public abstract class BaseReportBuilder : IReportBuilder
    {
        private ISettingsRetrieveService settingsRetriveService = null;
        private IGroupService _groupService = null;
        private System.Globalization.CultureInfo cultureInfo = null;
        protected string _reportPreparedOnDateTime;
        private DateTimePreference dateTimepref = null;
        private GeneralSettings generalSettings = null;

        /// <summary>Name of the reports title parameter</summary>
        protected const string TITLE_PARAMETER_NAME = "Title";
        /// <summary>Name of the reports sub title parameter</summary>
        protected const string SUBTITLE_PARAMETER_NAME = "Subtitle";
        /// <summary>Name of the report prepared on current local date time parameter</summary>
        protected const string CURRENT_DATE_PARAMETER_NAME = "CurrentDate";
        /// <summary>Name of the report prepared date time timezone offset parameter</summary>
        protected const string TIMEZONE_OFFSET_PARAMETER_NAME = "TimeZoneOffset";
        /// <summary>Name of the reports cost format parameter</summary>
        protected const string COST_FORMAT_PARAMETER_NAME = "CostFormat";
        /// <summary>Name of the reports date preparation parameter</summary>
        protected const string PREPAREDON_PARAMETER_NAME = "PreparedOn";
        /// <summary>Name of the logo image parameter</summary>
        protected const string LOGO_PARAMETER_NAME = "LogoData";

        private FileStream htmlFile;
        private ZipArchive htmlZip;
        private NamedStream htmlStream;
        protected string _destFolder;

        /// <summary>The base namespace for report layouts</summary>
        protected const string BASE_LAYOUT_NAMESPACE = "BrareTra.RALNOTEC.Reporting.Templates.Layouts";

        /// <summary>Gets the general settings.</summary>
        /// <value>The general settings.</value>
        protected GeneralSettings GeneralSettings
        {
            // The getter keeps trying to load while the result is null, so a missing settings
            // service or null settings means another lookup on every access.
            get
            {
                if (generalSettings == null)
                {
                    LoadGeneralSettings();
                }
                return generalSettings;
            }
        }

        /// <summary>
        /// Gets the culture info.
        /// </summary>
        /// <value>The culture.</value>
        protected System.Globalization.CultureInfo Culture
        {
            get
            {
                if (cultureInfo == null)
                {
                    LoadCulture();
                }
                return cultureInfo;
            }
        }

        /// <summary>
        /// Gets the date time preferences.
        /// </summary>
        /// <value>The date time preferences.</value>
        protected DateTimePreference DateTimePreferences
        {
            // This has the same lazy, retry-on-null loading as GeneralSettings.
            get
            {
                if (dateTimepref == null)
                {
                    LoadDateTimePreferences();
                }
                return dateTimepref;
            }
        }

        /// <summary>
        /// Without services, the settings and group lookups are skipped and their report parameters
        /// stay null.
        /// </summary>
        protected BaseReportBuilder()
        {
        }

        protected BaseReportBuilder(ISettingsRetrieveService settingsService, IGroupService groupService)
        {
            settingsRetriveService = settingsService;
            _groupService = groupService;
        }

        /// <summary>
        /// Builds the report into the destination folder.
        /// </summary>
        /// <param name="destFolder">The destination folder.</param>
        /// <param name="generateHtml">Whether the html output is generated.</param>
        /// <param name="generatePdf">Whether the pdf output is generated.</param>
        /// <returns>The rendered report result</returns>
        public abstract PARenderedReportResult Build(string destFolder, bool generateHtml = true, bool generatePdf = true);

        #region Protected methods

        /// <summary>
        /// Generates the pdf payload.
        /// </summary>
        /// <param name="instanceReportSource">The instance report source.</param>
        /// <returns>base64 encoded string of the rendered pdf</returns>
        protected string GeneratePdfPayload(InstanceReportSource instanceReportSource)
        {
            var report = instanceReportSource.ReportDocument as Telerik.Reporting.Report;
            if (report != null)
            {
                // The handler is added on every call, so rendering the same report object more
                // than once logs each error once per call made so far.
                report.Error += OnReportError;
            }

            var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            // The empty Hashtable passes no device information, so the PDF renderer uses its
            // default settings.
            var result = reportProcessor.RenderReport("PDF", instanceReportSource, new Hashtable());
            // The whole PDF is held in memory and then grows by a third as base64, for example 3
            // MB of PDF becomes 4 MB of text.
            return Convert.ToBase64String(result.DocumentBytes);
        }

        /// <summary>
        /// Generates the HTML payload.
        /// </summary>
        /// <param name="instanceReportSource">The instance report source.</param>
        /// <returns>base64 encoded string of the rendered html5</returns>
        protected string GenerateHtmlPayload(InstanceReportSource instanceReportSource)
        {
            var report = instanceReportSource.ReportDocument as Telerik.Reporting.Report;
            if (report != null)
            {
                report.Error += OnReportError;
            }

            string zipPath = null;
            string documentName;
            var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            try
            {
                // The renderer calls CreateHtmlStream for the main document and for each resource
                // it needs. These streams are held in instance fields, so one builder must not
                // render two HTML reports at the same time.
                reportProcessor.RenderReport("HTML5", instanceReportSource, new Hashtable(), CreateHtmlStream, out documentName);
            }
            finally
            {
                // Disposal order matters: the entry stream must close before the archive, and the
                // archive before the file, so the zip central directory is written into a
                // still-open file.
                if (htmlStream != null)
                {
                    htmlStream.Dispose();
                    htmlStream = null;
                }
                if (htmlZip != null)
                {
                    htmlZip.Dispose();
                    htmlZip = null;
                }
                if (htmlFile != null)
                {
                    // The path is captured before disposal so the finished archive can be read
                    // back after every handle is released.
                    zipPath = htmlFile.Name;
                    htmlFile.Dispose();
                    htmlFile = null;
                }
            }

            // No zip exists when the renderer never asked for a stream, for example when rendering
            // failed; callers then get null instead of a payload.
            if (zipPath == null || !File.Exists(zipPath))
            {
                return null;
            }

            return Convert.ToBase64String(File.ReadAllBytes(zipPath));
        }

        /// <summary>
        /// Returns the report from the currently configured report template.
        /// </summary>
        /// <param name="resourceName">Name of the report layout resource.</param>
        /// <returns>
        /// The deserialized report template
        /// </returns>
        /// <exception cref="System.ArgumentException">Cannot find report template in repository.</exception>
        protected ReportTemplate GetReportTemplate(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Resource names are fully qualified, for example "Usage.trdx" resolves to
            // BASE_LAYOUT_NAMESPACE + ".Usage.trdx" in this assembly.
            using (var stream = assembly.GetManifestResourceStream(BASE_LAYOUT_NAMESPACE + "." + resourceName))
            {
                if (stream == null)
                {
                    // A null stream means no embedded resource has that name, which is usually a
                    // wrong name or a layout not marked as an embedded resource.
                    throw new ArgumentException("Cannot find report template in repository.");
                }

                var serializer = new ReportXmlSerializer();
                var report = (Telerik.Reporting.Report)serializer.Deserialize(stream);
                return new ReportTemplate(resourceName) { Name = report.Name };
            }
        }

        /// <summary>
        /// Adds the common parameter values.
        /// </summary>
        /// <param name="source">The source dictionary.</param>
        /// <param name="title">The title.</param>
        /// <param name="subtitle">The subtitle.</param>
        protected void AddCommonParameterValues(Dictionary<string, object> source, string title, string subtitle)
        {
            if (source == null)
            {
                return;
            }

            // One DateTime.Now value feeds CurrentDate, PreparedOn and the offset, so all three
            // describe the same instant even across a daylight-saving change.
            var now = DateTime.Now;
            _reportPreparedOnDateTime = now.ToString("g", Culture);

            source[TITLE_PARAMETER_NAME] = title;
            source[SUBTITLE_PARAMETER_NAME] = subtitle;
            source[CURRENT_DATE_PARAMETER_NAME] = now;
            // The offset is in hours rounded to two places, for example +05:45 becomes 5.75 and
            // -03:30 becomes -3.5.
            source[TIMEZONE_OFFSET_PARAMETER_NAME] = Math.Round(TimeZoneInfo.Local.GetUtcOffset(now).TotalHours, 2);
            // CostFormat and LogoData are null when there is no settings service or it returns no
            // settings; the layout must allow nulls for these values.
            source[COST_FORMAT_PARAMETER_NAME] = GeneralSettings != null ? GeneralSettings.CostFormat : null;
            source[PREPAREDON_PARAMETER_NAME] = _reportPreparedOnDateTime;
            source[LOGO_PARAMETER_NAME] = GetReportLogo();
        }

        /// <summary>
        /// Sets the telerik report parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="reportInstance">The report instance.</param>
        protected void SetTelerikReportParameters(Dictionary<string,object> parameters, Telerik.Reporting.Report reportInstance)
        {
            if (parameters == null || reportInstance == null)
            {
                return;
            }

            foreach (var parameter in parameters)
            {
                // Keys with no matching report parameter are skipped silently, so one dictionary
                // can serve layouts that declare only some of the common parameters.
                var reportParameter = reportInstance.ReportParameters[parameter.Key];
                if (reportParameter != null)
                {
                    reportParameter.Value = parameter.Value;
                }
            }
        }

        /// <summary>Builds the subtitle from the supplied period range.</summary>
        /// <param name="printerGroupId">The printer group identifier.</param>
        /// <param name="userGroupId">The user group identifier.</param>
        /// <param name="rangeType">Type of the range.</param>
        /// <param name="customStartRange">The custom start range (required if rangeType = custom).</param>
        /// <param name="customEndRange">The custom end range (required if rangeType = custom).</param>
        /// <param name="sortBy">(optional)The name of the sorted column</param>
        /// <param name="sortDirection">(optional)The optional sort direction( ascending || descending)</param>
        /// <returns>
        /// the subtitle based on the supplied date range
        /// </returns>
        /// <exception cref="System.ArgumentException">Invalid date range type for building subtitle</exception>
        protected string BuildSubTitle(int? printerGroupId, int? userGroupId, PADateRangeType rangeType, DateTime? customStartRange = null, DateTime? customEndRange = null, string sortBy = null, string sortDirection = null)
        {
            DateTime startDate;
            DateTime endDate;

            if (rangeType == PADateRangeType.Custom)
            {
                // A custom range needs both ends; one missing end throws instead of giving an
                // open-ended range.
                if (!customStartRange.HasValue || !customEndRange.HasValue)
                {
                    throw new ArgumentException("Invalid date range type for building subtitle");
                }
                startDate = customStartRange.Value;
                endDate = customEndRange.Value;
            }
            else
            {
                // Every range other than Custom ignores the custom dates and is computed by
                // DateRangeCalculator.
                var range = new DateRangeCalculator().CalculateDateRange(rangeType);
                startDate = range.StartDate;
                endDate = range.EndDate;
            }

            return BuildGroupSubTitle(FormatDateRange(rangeType, startDate, endDate), printerGroupId, userGroupId, sortBy, sortDirection);
        }

        /// <summary>Builds the subtitle from the supplied date.</summary>
        /// <param name="printerGroupId">The printer group identifier.</param>
        /// <param name="userGroupId">The user group identifier.</param>
        /// <param name="date">the date to automatically format and prepend to the end of the subtitle</param>
        /// <param name="sortBy">The optional name of the sort column.</param>
        /// <param name="sortDirection">The optional sort direction.</param>
        /// <returns>the subtitle based on the supplied date range</returns>
        protected string BuildSubTitle(int? printerGroupId, int? userGroupId, DateTime date, string sortBy = null, string sortDirection = null)
        {
            // ToShortDateString uses the thread's current culture, not the cached Culture, so it
            // can differ if the thread culture changes after the first access.
            return this.BuildGroupSubTitle(date.ToShortDateString(), printerGroupId, userGroupId, sortBy, sortDirection);
        }

        #endregion

        private string FormatDateRange(PADateRangeType rangeType, DateTime startDate, DateTime endDate)
        {
            // rangeType is ignored; every range prints in the short date pattern, for example
            // "1/1/2024 - 1/31/2024" under en-US.
            return string.Format(Culture, "{0:d} - {1:d}", startDate, endDate);
        }

        /// <summary>Builds the subtitle from the supplied date range and optional printer or user group</summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="printerGroupId">The printer group identifier.</param>
        /// <param name="userGroupId">The user group identifier.</param>
        /// <param name="sortBy">(optional)The optional sort by value.</param>
        /// <param name="sortDirection">The optional sort direction.</param>
        /// <returns>
        /// the subtitle for this range
        /// </returns>
        private string BuildGroupSubTitle(string startDate, int? printerGroupId, int? userGroupId, string sortBy = null, string sortDirection = null)
        {
            var subtitle = startDate;

            // Without a group service the group ids are ignored and no names are added. The same
            // holds when a name lookup returns null or empty.
            if (_groupService != null && printerGroupId.HasValue)
            {
                var printerGroupName = _groupService.Get(printerGroupId.Value)?.Name;
                if (!string.IsNullOrEmpty(printerGroupName))
                {
                    subtitle = subtitle + " - " + printerGroupName;
                }
            }

            if (_groupService != null && userGroupId.HasValue)
            {
                var userGroupName = _groupService.Get(userGroupId.Value)?.Name;
                if (!string.IsNullOrEmpty(userGroupName))
                {
                    subtitle = subtitle + " - " + userGroupName;
                }
            }

            // The sort direction only shows when a sort column is given, for example "1/1/2024 -
            // 1/31/2024 - Floor 2 - Pages (descending)".
            if (!string.IsNullOrEmpty(sortBy))
            {
                subtitle = subtitle + " - " + sortBy;
                if (!string.IsNullOrEmpty(sortDirection))
                {
                    subtitle = subtitle + " (" + sortDirection + ")";
                }
            }

            return subtitle;
        }

        /// <summary>
        /// Gets the report logo.
        /// </summary>
        /// <returns></returns>
        protected byte[] GetReportLogo()
        {
            return settingsRetriveService != null ? settingsRetriveService.GetReportLogo()?.LogoData : null;
        }

        /// <summary>The settings and group services a builder made without them is given.</summary>
        protected ISettingsRetrieveService Settings
        {
            get { return settingsRetriveService; }
            set { settingsRetriveService = value; }
        }

        protected IGroupService Groups
        {
            get { return _groupService; }
            set { _groupService = value; }
        }

        /// <summary>Whether the user the report is built for may run it.</summary>
        protected bool CurrentUserIsManager { get; set; }

        /// <summary>False, with a security error on the result, when the current user is no manager.</summary>
        protected bool HasRights(ref PARenderedReportResult result)
        {
            if (!CurrentUserIsManager)
            {
                result.AddError("Only a manager may run this report.", string.Empty, ValidationErrorType.Security);
            }
            return CurrentUserIsManager;
        }

        /// <summary>Loads what the rendering reads before a report is laid out: the culture and the general settings.</summary>
        protected void TelerikInitialize()
        {
            LoadCulture();
            LoadGeneralSettings();
        }

        /// <summary>The layout builder of a custom job report, its rows read through the data service.</summary>
        protected BaseReportLayoutBuilder GetBuilder(JobCustomReport report, IReportDataService dataService)
        {
            return new AdhocReportLayoutPDFBuilder(null, Groups).For(report, GeneralSettings, dataService);
        }

        /// <summary>
        /// Renders the report into the destination folder: the PDF as "name.pdf", the HTML as the zip
        /// "name.zip" (name: the report's document name, else its name); their paths go on the result.
        /// </summary>
        protected ValidateResult RenderReport(PARenderedReportResult result, InstanceReportSource reportSource, string destFolder, bool generateHtml, bool generatePdf)
        {
            var validation = new ValidateResult();
            _destFolder = destFolder;
            var document = reportSource.ReportDocument;
            document.DocumentName = document.DocumentName ?? document.Name ?? "Report";
            if (generatePdf)
            {
                var pdfPath = Path.Combine(destFolder, document.DocumentName + ".pdf");
                File.WriteAllBytes(pdfPath, Convert.FromBase64String(GeneratePdfPayload(reportSource)));
                result.PdfPayloadPath = pdfPath;
            }
            if (generateHtml)
            {
                if (GenerateHtmlPayload(reportSource) == null)
                {
                    validation.AddError("The report's HTML could not be rendered.");
                    return validation;
                }
                result.HtmlPayloadPath = Path.Combine(destFolder, document.DocumentName + ".zip");
            }
            return validation;
        }

        #region Private methods

        private void LoadGeneralSettings()
        {
            if (settingsRetriveService != null)
            {
                generalSettings = settingsRetriveService.GetGeneralSettings();
            }
        }

        private void LoadDateTimePreferences()
        {
            if (settingsRetriveService != null)
            {
                dateTimepref = settingsRetriveService.GetDateTimePreference();
            }
        }

        private void LoadCulture()
        {
            // The culture is captured once on first use, so later culture changes on the thread do
            // not affect this builder.
            cultureInfo = Thread.CurrentThread.CurrentCulture;
        }

        private void OnReportError(object sender, Telerik.Reporting.ErrorEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Error(e.Exception, "Error while rendering report");
        }

        private System.IO.Stream CreateHtmlStream(string name, string extension, System.Text.Encoding encoding, string mimeType)
        {
            // The archive is opened lazily on the first stream request, so one zip collects every
            // file the HTML5 renderer emits. It is named after that first request, which means
            // _destFolder must be set before rendering.
            if (htmlZip == null)
            {
                htmlFile = new FileStream(Path.Combine(_destFolder, string.Concat(name, ".zip")), FileMode.Create);
                // leaveOpen is true, so disposing the archive leaves htmlFile open;
                // GenerateHtmlPayload disposes htmlFile separately afterwards.
                htmlZip = new System.IO.Compression.ZipArchive(htmlFile, System.IO.Compression.ZipArchiveMode.Create, true);
            }

            // A zip archive in create mode allows only one open entry at a time, so the previous
            // entry is closed before the next one is created.
            if (htmlStream != null)
            {
                htmlStream.Dispose();
            }

            // Two requests with the same name and extension add two entries with the same path;
            // the archive does not replace the earlier one.
            var zip = htmlZip.CreateEntry(name + extension);
            Stream zipResult = zip.Open();
            htmlStream = new NamedStream(name + extension, zipResult);
            return htmlStream;
        }

        #endregion
    }
}
