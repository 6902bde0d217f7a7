/*
 * Build writes into destFolder; HTML and PDF output both default to on.
 */
namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public interface IReportBuilder
    {
        PARenderedReportResult Build(string destFolder, bool generateHtml = true, bool generatePdf = true);
    }
}
