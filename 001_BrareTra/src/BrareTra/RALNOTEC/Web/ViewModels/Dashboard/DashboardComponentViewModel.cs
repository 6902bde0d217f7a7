namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    /// <summary>
    /// One dashboard component as shown on the dashboard page.
    /// </summary>
    public class DashboardComponentViewModel
    {
        public DashboardComponentViewModel() { }

        /// <summary>
        /// A stored component as a table of its template's data.
        /// </summary>
        public DashboardComponentViewModel(BrareTra.RALNOTEC.Models.DashboardComponent component)
        {
            DashboardComponentId = component.Id;
            Title = component.Title;
            DashboardComponentType = DashboardComponentType.DataTable;
        }

        /// <summary>
        /// The rows of the component's template data.
        /// </summary>
        public System.Data.DataTable DataTable { get; set; }

        public int DashboardComponentId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// A ReportDisplay component limits the dashboard to one slot.
        /// </summary>
        public DashboardComponentType DashboardComponentType { get; set; }
    }
}
