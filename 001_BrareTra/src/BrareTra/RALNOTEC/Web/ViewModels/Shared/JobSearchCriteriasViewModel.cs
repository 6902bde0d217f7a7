using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// The saved job searches' list (Job/GetSavedSearchCriteria): the searches, whether they are
    /// sorted Z-A, and the sort orders offered.
    /// </summary>
    public class JobSearchCriteriasViewModel
    {
        public IEnumerable<Models.JobSearchCriteria> SavedFilters { get; set; }
        public bool? SortDescending { get; set; }
        public SelectSortOptionViewModel SortOptions { get; set; }
    }

    /// <summary>
    /// The sort orders a list offers (value, text).
    /// </summary>
    public class SelectSortOptionViewModel
    {
        public List<KeyValuePair<int, string>> AvailibleSortOrders { get; set; }
    }
}
