using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// The data views' users (JobDataViewController.Index): those who have a job data view and those who have none.
    /// </summary>
    public class ListViewModel
    {
        public List<BrareTra.RALNOTEC.Models.User> AssignedUsers { get; set; }
        public List<BrareTra.RALNOTEC.Models.User> UnassignedUsers { get; set; }
        /// <summary>The signed-in user's views (My data views).</summary>
        public List<BrareTra.RALNOTEC.Models.JobDataView> DataViews { get; set; }
    }
}
