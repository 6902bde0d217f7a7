/*
 * Adds column factories and a render call to WebGrid. Every Column overload wraps its header in a
 * span, using the column or property name when includeSpans is set and no header is given, and
 * puts defaultThClass before any style passed in. Value columns HTML-encode each cell through
 * HtmlEncodeValue, while template columns write the template's markup unencoded. RenderGrid passes
 * the built columns to GetHtml.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.WebPages;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Wrapper class on the <see cref="WebGrid" /> class that adds some of our convience methods
    /// such as merging our CSS classes with the defaults without overriding setting specified on a per call basis.
    /// </summary>
#pragma warning disable
    public partial class PA7WebGrid : WebGrid
    {
        /// <summary>
        /// Whether a column without a header takes its name as the header.
        /// </summary>
        private bool includeSpans = true;

        /// <summary>
        /// The class every styled column's cells get before their own.
        /// </summary>
        private string defaultThClass = "webgrid-cell";

        /// <summary>
        /// When autoSortAndPage is true the full pager is shown (numeric, next/previous,
        /// first/last); when false only next/previous links are shown.
        /// </summary>
        public IHtmlString RenderGrid(List<WebGridColumn> columns, bool autoSortAndPage = true, string tableStyle = null)
        {
            IHtmlString table;

            // displayHeader false leaves out the header row, so this call does not show the span
            // headers that Column sets.
            table = this.GetHtml(
                fillEmptyRows: false,
                columns: columns,
                mode: (autoSortAndPage ? WebGridPagerModes.All : WebGridPagerModes.NextPrevious),
                caption: null,
                displayHeader: false,
                tableStyle: tableStyle
            );

            return table;
        }

        /// <summary>
        /// Cells show the value from format when one is given, otherwise the compiled property's
        /// value, HTML-encoded.
        /// </summary>
        public WebGridColumn Column<TItem>(Expression<Func<TItem, object>> property, string header = null, Func<TItem, object> format = null, string style = null, bool canSort = true)
        {
            WebGridColumn column = new WebGridColumn()
            {
                ColumnName = BrareTra.RALNOTEC.Common.Utilities.GetPropertyName(property),
                CanSort = canSort
            };

            // For example, x => x.Name with no header gives <span>Name</span>; with includeSpans
            // false, a null header gives <span></span>.
            column.Header = string.Format("<span>{0}</span>", (
                includeSpans
                ? (string.IsNullOrEmpty(header) ? BrareTra.RALNOTEC.Common.Utilities.GetPropertyName(property) : header)
                : header));

            // Compiled once per column; the Format lambda reuses it for every row.
            Func<TItem, object> func = property.Compile();
            // Wrapping the encoded text in MvcHtmlString stops the grid from encoding it a second
            // time.
            column.Format = item => new MvcHtmlString((string)this.HtmlEncodeValue((format ?? func)((TItem)item)));
            if (style != null)
            {
                // For example, style "wide" gives "webgrid-cell wide"; a null style leaves Style
                // unset, without the default class.
                column.Style = string.Format("{0} {1}", defaultThClass, style);
            }

            return column;
        }

        public WebGridColumn Column<TItem>(Expression<Func<TItem, object>> property, Func<TItem, HelperResult> template, string header = null, string style = null, bool canSort = true)
        {
            WebGridColumn column = new WebGridColumn()
            {
                ColumnName = BrareTra.RALNOTEC.Common.Utilities.GetPropertyName(property),
                CanSort = canSort
            };

            column.Header = string.Format("<span>{0}</span>", (
                includeSpans
                ? (string.IsNullOrEmpty(header) ? BrareTra.RALNOTEC.Common.Utilities.GetPropertyName(property) : header)
                : header));

            // The template's output is turned into a string by concatenation and written without
            // encoding.
            column.Format = item => new MvcHtmlString(template((TItem)item) + "");
            if (style != null)
            {
                column.Style = string.Format("{0} {1}", defaultThClass, style);
            }

            return column;
        }

        /// <summary>
        /// A null columnName with no header gives an empty &lt;span&gt;&lt;/span&gt; header.
        /// </summary>
        public WebGridColumn Column<TItem>(
            string columnName = null, string header = null, Func<TItem, object> format = null, string style = null, bool canSort = true)
        {
            WebGridColumn column =
                new WebGridColumn()
                {
                    ColumnName = columnName,
                    CanSort = canSort,
                };

            column.Header = string.Format("<span>{0}</span>", (
                includeSpans
                ? (string.IsNullOrEmpty(header) ? columnName : header)
                : header));

            // Without format, Format stays null and WebGrid renders the item's value named by
            // ColumnName.
            if (format != null)
            {
                column.Format = item => new MvcHtmlString((string)this.HtmlEncodeValue(format((TItem)item)));
            }
            if (style != null)
            {
                column.Style = string.Format("{0} {1}", defaultThClass, style);
            }

            return column;
        }

        /// <summary>
        /// Cells come only from the template; columnName is used for sorting and for the default
        /// header.
        /// </summary>
        public WebGridColumn Column<TItem>(Func<TItem, HelperResult> template,
            string columnName = null, string header = null, string style = null, bool canSort = true)
        {
            WebGridColumn column =
                new WebGridColumn()
                {
                    ColumnName = columnName,
                    CanSort = canSort,
                };

            column.Header = string.Format("<span>{0}</span>", (
                includeSpans
                ? (string.IsNullOrEmpty(header) ? columnName : header)
                : header));

            column.Format = item => new MvcHtmlString(template((TItem)item)+"");
            if (style != null)
            {
                column.Style = string.Format("{0} {1}", defaultThClass, style);
            }

            return column;
        }

        /// <summary>
        /// Returns object, so the Format lambdas cast the encoded result to string.
        /// </summary>
        private object HtmlEncodeValue(object item)
        {
            return HttpUtility.HtmlEncode(item);
        }
    }
#pragma warning restore
}
