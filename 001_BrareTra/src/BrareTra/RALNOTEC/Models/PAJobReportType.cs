/*
 * Job report detail: summary (0) or full (1).
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobReportType
    {
        Summary = 0,
        Full = 1
    }
}
