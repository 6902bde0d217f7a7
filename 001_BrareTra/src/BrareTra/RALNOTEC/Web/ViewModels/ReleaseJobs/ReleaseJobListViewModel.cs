namespace BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs
{
    using System.Collections.Generic;
    using System.Web.Mvc;

    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.Web.Infrastructure;

    /// <summary>
    /// A page of release jobs (the failed list's grid binds its Items) with the search criteria
    /// (ReleaseJobSearchCriteria's members) it was found by.
    /// </summary>
    public class ReleaseJobListViewModel : PA7WebGridPage
    {
        public int ReleasedByUserId { get; set; }

        public int ReleasedToQueueId { get; set; }

        public FenvoVoJobStatus? JobStatus { get; set; }

        public List<ReleaseJobListItem> JobList { get; set; }

        /// <summary>
        /// Dropdown options for filtering by queue and by user.
        /// </summary>
        public List<SelectListItem> QueueList { get; set; }

        public List<SelectListItem> UserList { get; set; }

        /// <summary>What the list spans, for its heading: the number of jobs.</summary>
        public string GetSpanHeader()
        {
            return TotalItemCount + " job(s)";
        }
    }
}
