using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public class PagingInfo
    {
        #region Public Properties

        //============================================================

        /// <summary>
        /// The index of the requested page, starting with zero.
        /// </summary>
        //============================================================
        public int PageIndex { get; set; }

        //============================================================
        /// <summary>
        /// The requested size of the page.
        /// </summary>
        //============================================================
        public int PageSize { get; set; }

        //============================================================
        /// <summary>
        /// The name of the column to be sorted by.
        /// </summary>
        //============================================================
        public string SortColumn { get; set; }

        //============================================================
        /// <summary>
        /// The direction (ascending or descending) of the sort.
        /// </summary>
        //============================================================
        public string SortDirection { get; set; }


        #endregion

        #region Public Methods

        //============================================================
        /// <summary>
        /// Determines the number of the pages given a total number
        /// of items to be paged.
        /// </summary>
        //============================================================
        public int PageCount(int totalItemCount)
        {
            // An empty or negative total yields zero pages, before PageSize is looked at.
            if (totalItemCount <= 0)
            {
                return 0;
            }

            // A zero or negative PageSize means no paging, so everything fits on one page.
            if (PageSize <= 0)
            {
                return 1;
            }

            // Integer ceiling division, so a partial last page counts as a page: 25 items at size
            // 10 give (25 + 9) / 10 = 3.
            return (totalItemCount + PageSize - 1) / PageSize;
        }

        //============================================================
        // METHOD: CopyPagingFrom
        /// <summary>
        /// Copies paging information from another paging object.
        /// </summary>
        //============================================================
        public void CopyPagingFrom(PagingInfo info)
        {
            // Copies the sort settings as well as the page position; info must not be null.
            PageIndex = info.PageIndex;
            PageSize = info.PageSize;
            SortColumn = info.SortColumn;
            SortDirection = info.SortDirection;
        }

        //============================================================
        // METHOD: PageFromList
        /// <summary>
        /// Given a full list of items, determines the number
        /// of pages required given the <see cref="PageSize"/>
        /// property in this object and returns just the
        /// items on the requested <see cref="PageIndex"/>.
        /// </summary>
        //============================================================
        public IEnumerable<T> PageFromList<T>(IEnumerable<T> fullList, out int pageCount)
        {
            // Count() walks the whole sequence once here, and Skip/Take walk it again when the
            // result is enumerated.
            var totalItemCount = fullList.Count();
            pageCount = 1;

            // With no usable page size or a negative index, the full list comes back unpaged and
            // pageCount stays 1.
            if ((PageSize <= 0) || (PageIndex < 0))
            {
                return fullList;
            }

            int itemCount = totalItemCount;
            int skipLimit = 0;

            // The page index is zero-based, so that many pages are skipped.
            var pageMultiplier = PageIndex;

            // Go forward so many pages
            if (PageIndex >= 0)
            {
                // Note: W/o the Math.Abs, this doesn't work
                skipLimit = Math.Abs(pageMultiplier * PageSize);
                // Clamping to the total means an index past the last page yields an empty page
                // rather than an error.
                if (skipLimit > totalItemCount)
                {
                    skipLimit = totalItemCount;
                }
            }

            // Take never returns more than remain, so capping at the total only matters for small
            // lists.
            itemCount = PageSize;
            if (totalItemCount < PageSize)
            {
                itemCount = totalItemCount;
            }

            pageCount = PageCount(totalItemCount);
            // An empty list still reports one (empty) page to callers.
            if (0 == pageCount)
            {
                pageCount = 1;
            }

            return fullList.Skip(skipLimit).Take(itemCount);
        }
        #endregion
    }
}
