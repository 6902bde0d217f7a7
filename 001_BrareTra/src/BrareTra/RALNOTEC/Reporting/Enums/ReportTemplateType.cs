/*
 * Kinds of report template: a document, a report or a dashboard.
 */
namespace BrareTra.RALNOTEC.Reporting.Enums
{
    public enum ReportTemplateType
    {
        Document,
        Report,
        Dashboard
    }
}
