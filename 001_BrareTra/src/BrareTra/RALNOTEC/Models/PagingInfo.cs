using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Class to provide paging data
    /// </summary>
    public class PagingInfo
    {
        private int _PageIndex;
        private int _PageSize;
        private string _SortColumn;
        private string _SortDirection;
        
        public PagingInfo()
        {

        }

        /// <summary>
        /// The paging a grid asks for in its query string: sort is "column-direction" (e.g.
        /// "Name-asc"), group the column it groups by; its filter takes no part in the paging.
        /// </summary>
        public PagingInfo(string sort, string group, string filter)
        {
            GroupByColumn = group;
            if (!string.IsNullOrEmpty(sort))
            {
                var parts = sort.Split('-');
                SortColumn = parts[0];
                SortDirection = parts.Length > 1 ? parts[1] : null;
            }
        }

        /// <summary>
        /// The number of items of all pages.
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// The rows to skip and to take, when the page is given by them rather than by PageIndex and
        /// PageSize (the job grid's); null when not given.
        /// </summary>
        public int? Skip { get; set; }
        public int? Take { get; set; }

        /// <summary>
        /// The text a search looks for.
        /// </summary>
        public string Term { get; set; }

        public int CurrentPage { get { return PageIndex; } set { PageIndex = value; } }

        /// <summary>The sort column and direction (SortColumn, SortDirection) and the count of all items (TotalItems), as the report schedule lists name them.</summary>
        public string OrderField { get { return SortColumn; } }
        public string AscendingDir { get { return SortDirection; } }
        public int TotalItem { get { return TotalItems; } set { TotalItems = value; } }

        public int NumberOfRowsPerPage { get { return PageSize; } set { PageSize = value; } }

        public int ItemsPerPage { get { return PageSize; } set { PageSize = value; } }

        /// <summary>
        /// The sort a list's sort choice asks for, as the number of the list's sort option (odd
        /// ascending, even descending); null when none is given.
        /// </summary>
        public string SortedBy { get; set; }

        /// <summary>
        /// The column the grid groups by.
        /// </summary>
        public string GroupByColumn { get; set; }

        /// <summary>
        /// The page number, counted from 1.
        /// </summary>
        public int NoPage
        {
            get { return PageIndex + 1; }
        }

        /// <summary>The page number, counted from 1 (NoPage), as the groups screen reads it.</summary>
        public int PageNumber
        {
            get { return NoPage; }
        }

        /// <summary>The page number, counted from 1 (PageIndex + 1).</summary>
        public int RequestedPage { get { return PageIndex + 1; } }

        /// <summary>The rows before the page (PageIndex pages of PageSize) and the page's size.</summary>
        public int Offset { get { return PageIndex * PageSize; } }
        public int Size { get { return PageSize; } }

        /// <summary>The rows before the page (Offset), as the task status lists read it.</summary>
        public int CurrentOffset { get { return Offset; } }

        /// <summary>The page number, counted from 0 (PageIndex).</summary>
        public int PageNo { get { return PageIndex; } set { PageIndex = value; } }

        /// <summary>
        /// The sort as the grid names it, "column-direction"; null without a sort column.
        /// </summary>
        public string Sort
        {
            get { return string.IsNullOrEmpty(SortColumn) ? null : SortDirection == null ? SortColumn : SortColumn + "-" + SortDirection; }
        }

        /// <summary>
        /// Takes the number of items of all pages (TotalItems) from a search's count.
        /// </summary>
        public void Calculate(int totalItemCount)
        {
            TotalItems = totalItemCount;
        }

        /// <summary>
        /// Return page count
        /// </summary>
        /// <returns></returns>
        public int PageCount(int totalItemCount)
        {
            // PageSize must not be zero: the division then gives infinity or NaN, and casting that
            // to int gives no usable count. With 45 items and a page size of 20, 45/20 = 2.25
            // rounds up to 3 pages.
            return (int)Math.Ceiling((double)totalItemCount / PageSize);
        }

        /// <summary>
        /// Copy info from another paging info object
        /// </summary>
        public void CopyPagingFrom(PagingInfo info)
        {
            // All four values are copied, which overwrites this object's own sort as well as its
            // page.
            this.PageIndex = info.PageIndex;
            this.PageSize = info.PageSize;
            this.SortColumn = info.SortColumn;
            this.SortDirection = info.SortDirection;
        }

        /// <summary>
        /// Zero-based, so with a page size of 20, index 2 skips 40 items.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return _PageIndex;
            }
            set
            {
                _PageIndex = value;
            }
        }

        /// <summary>
        /// The number of pages 
        /// </summary>
        public int PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                _PageSize = value;
            }
        }

        /// <summary>
        /// The column in which to sort by
        /// </summary>
        public string SortColumn
        {
            get
            {
                return _SortColumn;
            }
            set
            {
                _SortColumn = value;
            }
        }

        /// <summary>
        /// Whether to sort by ASC or DESC (definitions of which are up to the implemention)
        /// </summary>
        public string SortDirection
        {
            get
            {
                return _SortDirection;
            }
            set
            {
                _SortDirection = value;
            }
        }

        /// <summary>
        /// Returns a chopped-up enumerable that matches the paging info details given a bunch of possibilities, 
        /// and sets the pageCount to what this enumarable will provide
        /// </summary>
        /// <param name="fullList">The list of objects we want to adjust</param>
        /// <param name="pageCount">Will be set to be able to set paging object params later</param>
        /// <returns></returns>
        public IEnumerable<T> PageFromList<T>(IEnumerable<T> fullList, out int pageCount)
        {
            // Count() walks the whole sequence, and Skip walks it again, so a lazy source is
            // enumerated twice.
            pageCount = PageCount(fullList.Count());

            // An index past the last page returns an empty sequence rather than throwing.
            return fullList.Skip(this.PageSize * (this.PageIndex))
                .Take(this.PageSize);
            
        }
    }
}
