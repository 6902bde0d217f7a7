namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// Represents the result object returned for a rendered report
    /// </summary>
    public class PARenderedReportResult : ValidateResult
    {
        /// <summary>
        /// The paths are stored as given. Either path may be null when that output was not
        /// rendered.
        /// </summary>
        private string _htmlPayloadPath;
        private string _pdfPayloadPath;

        public PARenderedReportResult()
        {
        }

        /// <summary>
        /// Path of the rendered PDF file, as set by whoever performed the rendering.
        /// </summary>
        public string PdfPayloadPath
        {
            get { return _pdfPayloadPath; }
            set { _pdfPayloadPath = value; }
        }

        /// <summary>
        /// Path of the rendered HTML file. The validation outcome comes from ValidateResult.
        /// </summary>
        public string HtmlPayloadPath
        {
            get { return _htmlPayloadPath; }
            set { _htmlPayloadPath = value; }
        }
    }
}
