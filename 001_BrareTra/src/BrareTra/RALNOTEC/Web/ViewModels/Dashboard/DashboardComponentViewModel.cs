namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    /// <summary>
    /// One dashboard component as shown on the dashboard page.
    /// </summary>
    public class DashboardComponentViewModel
    {
        public int DashboardComponentId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// A ReportDisplay component limits the dashboard to one slot.
        /// </summary>
        public DashboardComponentType DashboardComponentType { get; set; }
    }
}
