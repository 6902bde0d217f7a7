// Stand-in for the Grid.Mvc grid helper (Html.Grid, not served here) with only the members the job data
// view column list calls: a plain table, one column per Add, its cell the column's value (HTML-encoded
// unless Encoded(false)) or what RenderValueAs writes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;

namespace System.Web.Mvc.Html
{
    public static class GridMvcHtmlHelperExtensions
    {
        public static IHtmlString Grid<T>(this HtmlHelper html, IEnumerable<T> items, Action<GridColumns<T>> columns)
        {
            var grid = new GridColumns<T>();
            columns(grid);
            var table = new StringBuilder("<table class=\"table grid-table\"><thead><tr>");
            foreach (var column in grid.Columns)
            {
                table.Append("<th>").Append(HttpUtility.HtmlEncode(column.Title)).Append("</th>");
            }
            table.Append("</tr></thead><tbody>");
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                table.Append("<tr>");
                foreach (var column in grid.Columns)
                {
                    table.Append("<td>").Append(column.Cell(item)).Append("</td>");
                }
                table.Append("</tr>");
            }
            return new HtmlString(table.Append("</tbody></table>").ToString());
        }
    }

    public class GridColumns<T>
    {
        internal readonly List<GridColumn<T>> Columns = new List<GridColumn<T>>();

        public GridColumn<T> Add<TValue>(Expression<Func<T, TValue>> value)
        {
            var compiled = value.Compile();
            var column = new GridColumn<T>(item => compiled(item));
            Columns.Add(column);
            return column;
        }
    }

    public class GridColumn<T>
    {
        private Func<T, object> _value;
        private bool _encoded = true;

        internal string Title = string.Empty;

        internal GridColumn(Func<T, object> value) { _value = value; }

        public GridColumn<T> Titled(string title) { Title = title; return this; }

        public GridColumn<T> Encoded(bool encoded) { _encoded = encoded; return this; }

        /// <summary>
        /// The argument is ignored, so with Encoded(false) a value is written as is; Grid.Mvc
        /// sanitizes such HTML unless Sanitized(false) is set.
        /// </summary>
        public GridColumn<T> Sanitized(bool sanitized) { return this; }

        public GridColumn<T> RenderValueAs(Func<T, object> render) { _value = render; return this; }

        internal string Cell(T item)
        {
            var value = _value(item);
            return value is IHtmlString html ? html.ToHtmlString()
                : _encoded ? HttpUtility.HtmlEncode(value) : Convert.ToString(value);
        }
    }
}
