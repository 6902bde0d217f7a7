/*
 * Narrows a queue query by optional search criteria, then orders it and cuts one page. Both
 * methods only compose the IQueryable, so no query runs until the caller enumerates it.
 */
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The search and paging that ListForSearch calls and no part declares.
    /// </summary>
    internal partial class QueueRepository
    {
        private static IQueryable<Queue> SearchQueues(IQueryable<Queue> queues, QueueSearchCriteria criteria)
        {
            // With no criteria, the query comes back unfiltered.
            if (criteria == null)
                return queues;
            // Each filter applies only when its criterion is set, and the filters combine as AND.
            // A QueueServerId of 0 or less means any server.
            if (criteria.QueueServerId > 0)
                queues = queues.Where(q => q.QueueServerId == criteria.QueueServerId);
            if (criteria.QueueType.HasValue)
                queues = queues.Where(q => q.QueueType == criteria.QueueType.Value);
            if (!string.IsNullOrEmpty(criteria.SearchFor))
                queues = queues.Where(q => q.PrintSpoolName.Contains(criteria.SearchFor) || q.QueueServer.Host.Contains(criteria.SearchFor));
            if (criteria.OffLineOnly)
                queues = queues.Where(q => q.Offline);
            // Any other GoogleRegistered value adds no filter.
            if (criteria.GoogleRegistered == QueueSearchGoogleOption.RegisteredOnly)
                queues = queues.Where(q => q.GoogleId != null);
            else if (criteria.GoogleRegistered == QueueSearchGoogleOption.UnRegisteredOnly)
                queues = queues.Where(q => q.GoogleId == null);
            // An unset (default) date leaves that side of the range open; set bounds are
            // inclusive.
            if (criteria.DateModifiedStart != default(System.DateTime))
                queues = queues.Where(q => q.DateModified >= criteria.DateModifiedStart);
            if (criteria.DateModifiedEnd != default(System.DateTime))
                queues = queues.Where(q => q.DateModified <= criteria.DateModifiedEnd);
            return queues;
        }

        private static IQueryable<Queue> ListWithPaging(IQueryable<Queue> queues, PagingInfo pageInfo)
        {
            // Always ordered by QueueId so that Skip and Take give stable pages.
            var ordered = queues.OrderBy(q => q.QueueId);
            // With no pager, or a page size of 0 or less, every matching queue is returned.
            if (pageInfo == null || pageInfo.PageSize <= 0)
                return ordered;
            // PageIndex is 0-based: PageSize 25 and PageIndex 2 skip 50.
            return ordered.Skip(pageInfo.PageSize * pageInfo.PageIndex).Take(pageInfo.PageSize);
        }
    }
}
