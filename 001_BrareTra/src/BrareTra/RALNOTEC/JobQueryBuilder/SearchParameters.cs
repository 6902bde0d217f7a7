using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// The job grid's last search (IJobSearchService.SearchJobs): its data view and criteria, the
    /// columns it selected by name with their kind, and the page of jobs it found of how many.
    /// </summary>
    public class SearchParameters
    {
        public int JobDataViewId { get; set; }
        public JobSearchCriteria Criteria { get; set; }
        public Dictionary<string, SearchColumn> SelectColumns { get; set; } = new Dictionary<string, SearchColumn>();
        public List<JobSearchResult> Results { get; set; } = new List<JobSearchResult>();
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// A selected column's kind of values: "text", "date", "bool" or "number".
    /// </summary>
    public class SearchColumn
    {
        public string Type { get; set; }
    }
}
