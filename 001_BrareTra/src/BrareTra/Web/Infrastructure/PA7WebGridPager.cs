using System;
using System.Linq;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.UI;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Config;
using System.Web.WebPages;

namespace BrareTra.Web.Infrastructure
{
    public static partial class PA7WebGridPager
    {
        #region Public Methods

        /// <summary>Represents the pagination and alignment for the uniGrid.</summary>
        /// <returns>Returns a value of type HelperResult.</returns>
        /// <param name="webGrid">The webGrid.</param>
        /// <param name="pageSize">The size of the page.</param>
        /// <param name="mode">Current mode of the webGridPager.</param>
        /// <param name="paginationStyle">The class name of pagination element.</param>
        /// <param name="alignmentStyle">The class name of alignment element.</param>
        /// <param name="handlesOwnPaging">Paing will be done from another webpage or not.</param>
        /// <param name="explicitlyCalled">If Pager is called explicitly</param>
        public static System.Web.WebPages.HelperResult Pager(this WebGrid webGrid, int pageSize, WebGridPagerModes mode, string paginationStyle = null, string alignmentStyle = null, bool handlesOwnPaging = true, bool explicitlyCalled = true)
        {
            var bindingSource = GetWebGridHelperBindingSource(webGrid);
            var pageIndex = GetWebGridPageIndex(webGrid);
            // Items on the pages before this one plus this page's rows; any total beyond that
            // means more rows follow. With page index 2, size 10 and 10 rows, a total of 31 gives
            // true.
            var hasNextPage = bindingSource.TotalItemCount > (pageIndex * pageSize) + bindingSource.Items.Count();
            var currentPage = pageIndex + 1;
            // Rounds up so a partial last page counts: 31 items at size 10 gives 4 pages. A page
            // size of zero throws here.
            var totalPages = (int)Math.Ceiling((decimal)bindingSource.TotalItemCount / pageSize);

            // Gets dynamic data from binding source.
            var info = bindingSource.Info;

            // Values supplied by the binding source override the ones computed above, so a source
            // that pages its own data controls the navigation.
            if (info != null)
            {
                // A zero or negative page size is ignored, keeping the caller's size.
                if (info.PageSize > 0)
                    pageSize = info.PageSize;

                hasNextPage = info.HasNextPage;
                currentPage = info.CurrentPage;
                totalPages = info.TotalPages;
            }

            // Clamps a zero or negative current page, which can come from the info values, to the
            // first page.
            if (currentPage < 2)
                currentPage = 1;

            // Rendering is deferred until the helper result is written, so the values are captured
            // now.
            return new System.Web.WebPages.HelperResult(writer =>
            {
                new PageRenderer<object>
                {
                    PageSize = pageSize,
                    Mode = mode,
                    PaginationStyle = paginationStyle,
                    AlignmentStyle = alignmentStyle,
                    HandlesOwnPaging = handlesOwnPaging,
                    WebGrid = webGrid,

                    TotalCount = bindingSource.TotalItemCount,
                    IsPostBack = webGrid.Request.IsPost(),
                    ExplicitlyCalled = explicitlyCalled,

                    PageIndex = pageIndex,

                    HasNextPage = hasNextPage,
                    CurrentPage = currentPage,
                    TotalPages = totalPages
                }.Render(writer);
            });
        }

        #endregion Public Methods
    }
}
