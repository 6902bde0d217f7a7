/*
 * Canned (0) or AdHoc (1). ReportService uses this value to pick where it looks up a report's
 * name.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum ReportType
    {
        Canned = 0,
        AdHoc
    }
}
