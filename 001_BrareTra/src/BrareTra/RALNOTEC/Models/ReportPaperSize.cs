/*
 * Paper sizes for a report, numbered from 0; Letter (0) is the default.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum ReportPaperSize
    {
        Letter = 0,
        Legal,
        A3,
        A4
    }
}
