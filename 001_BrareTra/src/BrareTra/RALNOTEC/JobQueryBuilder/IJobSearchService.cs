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
    }
}
