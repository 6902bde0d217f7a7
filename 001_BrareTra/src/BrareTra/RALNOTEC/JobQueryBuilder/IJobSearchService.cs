using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// totalJobs gives the unpaged match count so paging controls can be sized.
    /// </summary>
    public interface IJobSearchService
    {
        List<JobSearchResult> SearchSummary(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs);
        List<JobSearchResult> SearchDetail(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs);

        /// <summary>
        /// The job grid's search: the jobs of the criteria with the data view's columns, one page of
        /// them (PagingInfo's Skip and Take when set); SearchParameters holds what it ran and found.
        /// </summary>
        List<JobSearchResult> SearchJobs(int jobDataViewId, JobSearchCriteria criteria, PagingInfo pagingInfo, List<JobColumn> columns);
        SearchParameters SearchParameters { get; }
    }
}
