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
        /// displayed within the cells that are defined by the <see cref="System.Web.Helpers.WebGridColumn"/> objects.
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

        #endregion Public Properties
    }
}
