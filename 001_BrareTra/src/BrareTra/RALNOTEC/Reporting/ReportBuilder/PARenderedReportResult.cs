/*
 * Carries validation state plus the file paths of a rendered report's PDF and HTML output.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public class PARenderedReportResult : ValidateResult
    {
        #region Properties

        public string PdfPayloadPath { get; set; }
        public string HtmlPayloadPath { get; set; }

        #endregion
    }
}
