using System.Collections.Generic;
using System.Web;
using System.Web.Helpers;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Represents a single page of WebGrid data.
    /// </summary>
    public class PA7WebGridPage
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets information about the grid data, such as the total number of items, the total number
        /// of pages, and the current page index.
        /// </summary>
        public PagingInfo Info { get; set; }

        /// <summary>
        /// Gets or sets an enumerable collection of objects that represents the page of data to display.
        /// These rows are displayed when the page is rendered. Specifically, the values in each row are
        /// displayed within the cells that are defined by the <see cref="WebGridColumn"/> objects.
        /// </summary>
        public IEnumerable<object> Items { get; set; }

        /// <summary>
        /// Gets or sets the total number of items to display when all pages are retrieved.
        /// </summary>
        public int TotalItemCount { get; set; }

        /// <summary>The page's rows, as the rule editors' lists bind them (Items).</summary>
        public IEnumerable<object> List { get { return Items; } set { Items = value; } }

        /// <summary>The number of all rows (TotalItemCount).</summary>
        public int RowCount { get { return TotalItemCount; } set { TotalItemCount = value; } }

        /// <summary>The model the page's row editors belong to (the rule whose conditions or actions are listed).</summary>
        public object DynamicModel { get; set; }

        /// <summary>
        /// The page size of Info (the grids' per-page choice).
        /// </summary>
        public int ItemsPerPage { get { return Info != null ? Info.PageSize : 0; } set { if (Info != null) Info.PageSize = value; } }

        /// <summary>The page size of Info, as the profile lists read it and the queue screen's grids set it.</summary>
        public int PageSize { get { return ItemsPerPage; } set { Paging.PageSize = value; } }

        /// <summary>The number of all rows, as the queue screen's grids set it (TotalItemCount).</summary>
        public int OriginalCount { get { return TotalItemCount; } set { TotalItemCount = value; } }

        /// <summary>The page shown, counted from 1 (Info's PageIndex + 1).</summary>
        public int Page { get { return Paging.NoPage; } set { Paging.PageIndex = System.Math.Max(value - 1, 0); } }

        /// <summary>The sort of Info as "column-direction".</summary>
        public string SortedOn
        {
            get { return Paging.Sort; }
            set { var sort = new PagingInfo(value, null, null); Paging.SortColumn = sort.SortColumn; Paging.SortDirection = sort.SortDirection; }
        }

        /// <summary>The column the rows are grouped by (Info's GroupByColumn).</summary>
        public string GroupedOn { get { return Paging.GroupByColumn; } set { Paging.GroupByColumn = value; } }

        private PagingInfo Paging { get { return Info ?? (Info = new PagingInfo()); } }

        /// <summary>The number of all rows, as the profile lists read it (TotalItemCount).</summary>
        public int TotalItems { get { return TotalItemCount; } }

        /// <summary>The number of all rows, as the embedded device list shows it (TotalItemCount).</summary>
        public int TotalRows { get { return TotalItemCount; } }

        /// <summary>The number of pages of all rows at Info's page size.</summary>
        public int TotalPageCount { get { return Info != null ? Info.PageCount(TotalItemCount) : 1; } }

        /// <summary>The id of the grid's saved filter, which the page keeps for its script.</summary>
        public int GridFilterId { get; set; }

        /// <summary>The columns the job lists' grid writes (each a PA7WebGridColumn, named).</summary>
        public IEnumerable<dynamic> Columns { get; set; }

        /// <summary>The job lists' grid of this page's rows.</summary>
        public PA7WebGrid WebGrid { get; set; }

        /// <summary>How the job lists' grid is shown.</summary>
        public GridSetting Setting { get; set; }

        /// <summary>The user's favourite job list template (none: blank).</summary>
        public JobFavoriteReportTemplate JobFavoriteReportTemplates { get; set; }

        /// <summary>The name the page's Ice grid is written under (its element is jGrid_ and the name).</summary>
        public string IceGridName { get; set; }

        /// <summary>The id of the failed release the page posts back to retry (its postback trigger).</summary>
        public int? FailedJobRelease { get; set; }

        /// <summary>The pricing of time-priced jobs the held job list's script reads: this program prices by page, so no unit and no costs.</summary>
        public TimePricing Configuration { get; } = new TimePricing();

        private WebGrid grid;

        /// <summary>The grid of this page's rows (Items) that the list views write.</summary>
        public WebGrid Grid
        {
            get { return grid ?? (grid = new WebGrid(Items ?? new object[0], canPage: false, canSort: false)); }
        }

        #endregion Public Properties
    }

    /// <summary>A time-priced job's unit and costs (per unit, per increment).</summary>
    public class TimePricing
    {
        public string TimeUnit { get; set; } = string.Empty;
        public decimal IncrementCost { get; set; }
        public decimal Cost { get; set; }
    }
}
