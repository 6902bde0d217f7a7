/*
 * Dashboard component kinds are numbered from 1, so the default 0 matches none of them.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public enum DashboardComponentType
    {
        StatPanel   = 1,
        Chart       = 2,
        DataTable   = 3,
        ReportDisplay = 4
    }
}
