/*
 * Moves a report within its ordering: to either end, one step, or none.
 */
namespace BrareTra.RALNOTEC.Reporting.Enums
{
    public enum ReportOrderChangeType
    {
        First,
        Up,
        Down,
        Last,
        NoChange
    }
}
