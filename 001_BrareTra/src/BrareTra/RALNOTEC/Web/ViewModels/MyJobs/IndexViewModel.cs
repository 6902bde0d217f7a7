/*
 * Holds the job list page's state: the last used job data view and the active search criteria.
 */
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

#pragma warning disable 1591

namespace BrareTra.RALNOTEC.Web.ViewModels.MyJobs
{
    public class IndexViewModel
    {
        public int LastUsedJobDataViewId { get; set; }

        public JobSearchCriteriaViewModel ActiveSearchCriteria { get; set; }
    }
}
