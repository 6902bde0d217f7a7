using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Infrastructure.Utilities
{
    /// <summary>
    /// A list screen's rows as its grid pages them (the queue groups screen).
    /// </summary>
    public static class PagedResultsExtensions
    {
        /// <summary>
        /// The page of the items the paging names (no paging or no page size: all of them), with
        /// the number of all items.
        /// </summary>
        public static PA7WebGridPage AsPagedResultsViewModel<T>(this IEnumerable<T> items, PagingInfo pagingInfo)
        {
            var all = items.ToList();
            var page = pagingInfo == null || pagingInfo.PageSize <= 0 ? all : all.Skip(pagingInfo.PageSize * pagingInfo.PageIndex).Take(pagingInfo.PageSize).ToList();
            return new PA7WebGridPage { Info = pagingInfo, Items = page.Cast<object>().ToList(), TotalItemCount = all.Count };
        }
    }
}
