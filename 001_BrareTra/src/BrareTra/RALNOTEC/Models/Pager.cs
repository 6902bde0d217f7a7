using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Paging by page number (1 the first) and page size; the search it is handed sets TotalItems.
    /// </summary>
    public class Pager : PagingInfo
    {
        public Pager()
        {
        }

        public Pager(int pageNumber, int pageSize)
        {
            BindParameters(pageNumber, pageSize, null);
        }

        /// <summary>
        /// The page and the sort a request names: its sortField (the column or order, e.g.
        /// NewestToOldest) and sortOrder (asc or desc).
        /// </summary>
        public void BindParameters(int pageNumber, int pageSize, Dictionary<string, string> parameters)
        {
            string value;
            PageIndex = pageNumber - 1;
            PageSize = pageSize;
            if (parameters != null && parameters.TryGetValue("sortField", out value))
                SortColumn = value;
            if (parameters != null && parameters.TryGetValue("sortOrder", out value))
                base.SortDirection = value;
        }

        /// <summary>
        /// The sort's direction: Descending when the request named desc.
        /// </summary>
        public new SortDirection SortDirection
        {
            get { return (base.SortDirection ?? "").StartsWith("desc", StringComparison.OrdinalIgnoreCase) ? SortDirection.Descending : SortDirection.Ascending; }
        }
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
