using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BrareTra.RALNOTEC.Web.Helpers
{
    /// <summary>The ids of the site's modal containers that a grid's row links name as their target.</summary>
    public static class ScrollableModalIds
    {
        public const string PrimaryScrollableModal = "primaryScrollableModal";
    }

    /// <summary>How a grid's table is written: with or without its empty-data row.</summary>
    public class GridTableStyles
    {
        public bool suppressEmptyDataFromTable { get; set; }
    }

    /// <summary>
    /// A grid and its paging state, as the grid partial (~/Views/CustomField/_PAGrid) writes its page-size
    /// choice and the hidden paging and sorting fields.
    /// </summary>
    public class PAGridModel
    {
        public PAGridModel(string name, WebGrid grid, int pageSize, object filters, string pageIndexParameterName, string sortColumnParameterName, string sortDirectionParameterName)
        {
            Name = name;
            Grid = grid;
            PageSize = pageSize;
            PageIndexParameterName = pageIndexParameterName;
            SortColumnParameterName = sortColumnParameterName;
            SortDirectionParameterName = sortDirectionParameterName;
        }

        public string Name { get; private set; }
        public WebGrid Grid { get; private set; }
        public int PageSize { get; private set; }
        public string PageIndexParameterName { get; private set; }
        public string SortColumnParameterName { get; private set; }
        public string SortDirectionParameterName { get; private set; }
    }

    public static class ValuesGridExtensions
    {
        /// <summary>
        /// The grid's table of the columns, then the footer (its pager); with no rows, the table is left out when
        /// the styles suppress empty data.
        /// </summary>
        public static IHtmlString GetWebGridHtml(this WebGrid grid, GridTableStyles styles, object htmlAttributes, IHtmlString footer = null, IEnumerable<WebGridColumn> columns = null)
        {
            if (grid.TotalRowCount == 0 && styles.suppressEmptyDataFromTable)
                return footer ?? new HtmlString(string.Empty);
            return new HtmlString(grid.Table(tableStyle: "table table-striped", columns: columns, htmlAttributes: htmlAttributes).ToHtmlString() + (footer == null ? string.Empty : footer.ToHtmlString()));
        }

        /// <summary>The date and time in the current culture's general form.</summary>
        public static string ToFriendlyDateTimeString(this DateTime value)
        {
            return value.ToString("g");
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Helpers.Extensions
{
    public static class ActionResultLinkExtensions
    {
        /// <summary>A link to the action a MVC.Controller.Action(...) result names (its route values).</summary>
        public static MvcHtmlString ActionLink(this HtmlHelper html, string linkText, ActionResult result, object htmlAttributes)
        {
            return html.RouteLink(linkText, ((RedirectToRouteResult)result).RouteValues, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }
    }
}
