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
            return items.AsPagedResultsViewModel(pagingInfo, new PA7WebGridPage());
        }

        /// <summary>
        /// The grid page given, holding the page of the items the paging names (no paging or no page
        /// size: all of them) and the number of all items.
        /// </summary>
        public static TPage AsPagedResultsViewModel<T, TPage>(this IEnumerable<T> items, PagingInfo pagingInfo, TPage page) where TPage : PA7WebGridPage
        {
            var all = items.ToList();
            page.Info = pagingInfo;
            page.Items = (pagingInfo == null || pagingInfo.PageSize <= 0 ? all : all.Skip(pagingInfo.PageSize * pagingInfo.PageIndex).Take(pagingInfo.PageSize)).Cast<object>().ToList();
            page.TotalItemCount = all.Count;
            return page;
        }
    }
}
