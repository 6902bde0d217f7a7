using System.Collections.Generic;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobEvent
{
  /// <summary>
  /// Screen model for the job event list: one page of the events the criteria find.
  /// </summary>
  public class JobEventListViewModel
  {
    public JobEventListViewModel(IJobService jobService, JobEventSearchCriteria searchCriteria, PagingInfo pagingInfo)
    {
      int totalCount;
      SearchCriteria = searchCriteria;
      PagingInfo = pagingInfo;
      Events = jobService.SearchJobEvents(searchCriteria, pagingInfo, out totalCount);
      TotalCount = totalCount;
    }

    public JobEventSearchCriteria SearchCriteria { get; private set; }
    public PagingInfo PagingInfo { get; private set; }
    public List<Models.JobEvent> Events { get; private set; }
    public int TotalCount { get; private set; }
  }
}
