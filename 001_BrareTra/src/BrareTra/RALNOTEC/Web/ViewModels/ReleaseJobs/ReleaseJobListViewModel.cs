namespace BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs
{
    using System.Collections.Generic;
    using System.Web.Mvc;

    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// Inherits the search criteria, so the same model both binds the filter posted back and
    /// carries the results.
    /// </summary>
    public class ReleaseJobListViewModel : ReleaseJobSearchCriteria
    {
        public List<ReleaseJobListItem> JobList { get; set; }

        /// <summary>
        /// Dropdown options for filtering by queue and by user.
        /// </summary>
        public List<SelectListItem> QueueList { get; set; }

        public List<SelectListItem> UserList { get; set; }
    }
}
