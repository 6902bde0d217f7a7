using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The list and grid helpers the precompiled views call (header cells, repeated rows, pagers,
    /// row check boxes, partials written into a string).
    /// </summary>
    public static class GridHtmlHelpers
    {
        /// <summary>
        /// A sortable list's header cell: the column's name, a link sorting by sortProperty where the
        /// column sorts, a check box that selects every row for a check box column.
        /// </summary>
        public static IHtmlString DisplayHeaderCellFor(this HtmlHelper html, string sortProperty, string name, string cssClass, string width, string align, bool isSortable, int columnCount, bool isCheckbox)
        {
            var cell = new TagBuilder("th");
            if (!string.IsNullOrEmpty(cssClass)) cell.AddCssClass(cssClass);
            if (!string.IsNullOrEmpty(width)) cell.MergeAttribute("width", width);
            if (!string.IsNullOrEmpty(align)) cell.MergeAttribute("align", align);
            cell.MergeAttribute("data-columns", columnCount.ToString());
            if (isCheckbox)
                cell.InnerHtml = "<input type=\"checkbox\" class=\"select-all\" />";
            else if (isSortable && !string.IsNullOrEmpty(sortProperty))
                cell.InnerHtml = "<a href=\"?Sp=" + HttpUtility.UrlEncode(sortProperty) + "\">" + html.Encode(name) + "</a>";
            else
                cell.SetInnerText(name ?? string.Empty);
            return new HtmlString(cell.ToString());
        }

        /// <summary>The rows of data, each written by the template that rows names.</summary>
        public static IHtmlString Repeat(this HtmlHelper html, object data, Func<Repeater, IHtmlString> rows)
        {
            return rows(new Repeater(data as IEnumerable));
        }

        /// <summary>A page of a paged list with links to the other pages, made by pageUrl.</summary>
        public static IHtmlString PagedListPager(this HtmlHelper html, IEnumerable list, Func<int, string> pageUrl, PagedListRenderOptions options = null)
        {
            // the paged list's PageCount and PageNumber, whatever its type
            var paging = new RouteValueDictionary(list);
            var pageCount = paging["PageCount"] as int? ?? 1;
            var pageNumber = paging["PageNumber"] as int? ?? 1;
            var pager = new StringBuilder("<ul class=\"pagination\">");
            for (var page = 1; page <= pageCount; page++)
            {
                pager.Append(page == pageNumber ? "<li class=\"active\">" : "<li>");
                pager.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(pageUrl(page))).Append("\">").Append(page).Append("</a></li>");
            }
            return new HtmlString(pager.Append("</ul>").ToString());
        }

        /// <summary>The selection check box of a grid row, its value the row's Id.</summary>
        public static IHtmlString RowCheckBox(this HtmlHelper html, object row)
        {
            var id = row == null ? null : new RouteValueDictionary(row)["Id"];
            return new HtmlString("<input type=\"checkbox\" class=\"row-select\" name=\"SelectedIds\" value=\"" + html.Encode(id) + "\" />");
        }

        /// <summary>A web grid over the rows the model gives.</summary>
        public static WebGrid WebGrid(this HtmlHelper html, IEnumerable<object> rows)
        {
            return new WebGrid(rows, canPage: false);
        }

        /// <summary>The grid helper over a page's rows that a list view sets its columns on.</summary>
        public static PA7ListGrid WebGrid(this HtmlHelper html, PA7WebGridRows rows)
        {
            return new PA7ListGrid(rows);
        }

        /// <summary>A partial view rendered into a string.</summary>
        public static string RenderPartialToString(this HtmlHelper html, string partialViewName, object model)
        {
            return html.Partial(partialViewName, model).ToHtmlString();
        }

        /// <summary>A script block written where the call stands.</summary>
        public static IHtmlString Script(this HtmlHelper html, Func<object, HelperResult> script)
        {
            return script(null);
        }

        /// <summary>A grid holding the given contents one after the other, the tables inside it styled as its rows.</summary>
        public static IHtmlString KendoGrid(this HtmlHelper html, string id, params Func<object, HelperResult>[] contents)
        {
            return new HtmlString("<div id=\"" + html.AttributeEncode(id) + "\" class=\"grid\">" + string.Concat(contents.Select(c => c(null).ToHtmlString())) + "</div>");
        }

        /// <summary>
        /// Puts a navigation header (the area's home, its link and title) before the page's others,
        /// in ViewData["NavigationHeaders"] that the layout writes.
        /// </summary>
        public static void PrependNavigationHeader(this HtmlHelper html, string header, object links, string title)
        {
            html.PrependNavigationHeader(header, header, links, title);
        }

        public static void PrependNavigationHeader(this HtmlHelper html, BrareTra.Web.Infrastructure.NavigationHeaders header, object links, string title)
        {
            html.PrependNavigationHeader(header.ToString(), links, title);
        }

        public static void PrependNavigationHeader(this HtmlHelper html, BrareTra.Web.Infrastructure.NavigationHeaders header, string action, object links, string title)
        {
            html.PrependNavigationHeader(header.ToString(), action, links, title);
        }

        public static void PrependNavigationHeader(this HtmlHelper html, string header, string action, object links, string title)
        {
            var headers = html.ViewData["NavigationHeaders"] as List<KeyValuePair<string, string>> ?? new List<KeyValuePair<string, string>>();
            headers.Insert(0, new KeyValuePair<string, string>(title, new UrlHelper(html.ViewContext.RequestContext).Action("Index", action)));
            html.ViewData["NavigationHeaders"] = headers;
        }

        /// <summary>The page's title (ViewBag.Title) from its resource text; the key names the title's place.</summary>
        public static string SetPageTitle(this string titleKey, object title)
        {
            return Convert.ToString(title);
        }

        /// <summary>A labelled text field of the model, at most maxChars long.</summary>
        public static IHtmlString PA7Field<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, string label, string resourceKey, bool required, int maxChars = 0, object textHtml = null)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(textHtml);
            if (maxChars > 0) attributes["maxlength"] = maxChars;
            if (required) attributes["required"] = "required";
            return new HtmlString("<div class=\"field\">" + html.LabelFor(expression, label) + html.TextBoxFor(expression, attributes) + "</div>");
        }

        /// <summary>A page part (widget) of the given kind, loaded by the page's script from its data attributes.</summary>
        public static IHtmlString PA7Widget<TModel>(this HtmlHelper html, string name, string baseType, string editMode, WebViewPage<TModel> page, Func<dynamic, object> version)
        {
            var widget = new TagBuilder("div");
            widget.MergeAttribute("data-widget", name);
            widget.MergeAttribute("data-widget-base", baseType);
            widget.MergeAttribute("data-widget-edit", editMode);
            return new HtmlString(widget.ToString());
        }

        /// <summary>The address of an action (the job list's script actions).</summary>
        public static string PA7Action(this UrlHelper url, string action, string controller)
        {
            return url.Action(action, controller);
        }

        /// <summary>A link to the time zone settings, opened from the page the section names.</summary>
        public static string GetSyncControllerTimeZoneHyperlink(this UrlHelper url, string section)
        {
            return "<a href=\"" + url.Action("Edit", "SystemSettings", new { section }) + "\">" + section + "</a>";
        }
    }

    /// <summary>Writes a template for each row of a list (Html.Repeat).</summary>
    public class Repeater
    {
        private readonly IEnumerable _data;

        public Repeater(IEnumerable data)
        {
            _data = data;
        }

        public IHtmlString Repeat<T>(Func<T, object> template)
        {
            var output = new StringBuilder();
            foreach (var item in (_data ?? new object[0]).Cast<T>())
                output.Append(template(item));
            return new HtmlString(output.ToString());
        }
    }

    /// <summary>How a pager is drawn.</summary>
    public class PagedListRenderOptions
    {
        public static readonly PagedListRenderOptions PageNumbersOnly = new PagedListRenderOptions();
    }

    /// <summary>A page's rows with the columns a list view sets on them (PA7WebGrid.Columns).</summary>
    public class PA7WebGridRows
    {
        public PA7WebGridRows(IEnumerable<object> rows) { Rows = rows; }

        public IEnumerable<object> Rows { get; private set; }

        public IEnumerable<WebGridColumn> Columns { get; set; }
    }

    /// <summary>
    /// A list view's grid (Html.WebGrid over PA7WebGridRows): its columns format the row objects
    /// themselves, and WebGrid writes the table; no rows give one row with the empty text.
    /// </summary>
    public class PA7ListGrid
    {
        private readonly PA7WebGridRows rows;
        private string emptyRowCell, emptyRowStyle;

        public PA7ListGrid(PA7WebGridRows rows) { this.rows = rows; }

        public PA7WebGridColumn Column(string columnName = null, string header = null, Func<object, object> format = null, string style = null, bool canSort = true)
        {
            var column = new PA7WebGridColumn { ColumnName = columnName, Header = header, CanSort = canSort };
            if (format != null)
                column.Format = row => format(((WebGridRow)row).Value);
            return column.Style(style);
        }

        public WebGridColumn[] Columns(params WebGridColumn[] columns)
        {
            rows.Columns = columns;
            return columns;
        }

        public void EmptyRowCellFormat(Func<object, object> format) { emptyRowCell = Convert.ToString(format(null)); }

        public void EmptyRowStyle(string style) { emptyRowStyle = style; }

        public IHtmlString GetHtml(IEnumerable<WebGridColumn> columns, WebGridPagerModes mode, int numericLinksCount, string tableStyle, string headerStyle, string footerStyle, string rowStyle, string alternatingRowStyle, string selectedRowStyle)
        {
            if (!rows.Rows.Any())
                return new HtmlString(string.Format("<table class=\"{0}\"><tr class=\"{1}\"><td>{2}</td></tr></table>", tableStyle, emptyRowStyle, HttpUtility.HtmlEncode(emptyRowCell)));
            return new System.Web.Helpers.WebGrid(rows.Rows, canPage: false, canSort: false).GetHtml(tableStyle: tableStyle, headerStyle: headerStyle, footerStyle: footerStyle,
                rowStyle: rowStyle, alternatingRowStyle: alternatingRowStyle, selectedRowStyle: selectedRowStyle, columns: columns, mode: mode, numericLinksCount: numericLinksCount);
        }
    }

    /// <summary>A grid column whose CSS class is set by a call (Style("nameColumn")).</summary>
    public class PA7WebGridColumn : WebGridColumn
    {
        /// <summary>The name of the row member the column shows (ColumnName), as the job lists read it.</summary>
        public string Name { get { return ColumnName; } }

        public new PA7WebGridColumn Style(string style)
        {
            base.Style = style;
            return this;
        }
    }
}
