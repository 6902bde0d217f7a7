// Stand-in for the Telerik Extensions grid (Html.PrepareTelerikGrid, not served here) with only the members
// the custom field list views call. It writes the grid's table head: each bound column's field (the member
// path its lambda reads), title, width, template and format as data- attributes, and the Ajax read and
// preselect URLs on the table; the page's script loads the rows.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Telerik.Web.Mvc.UI
{
    /// <summary>
    /// The configure call runs the view's builder calls once and returns the builder itself. Its
    /// ToHtmlString writes only a table head with an empty body. Columns turned off with
    /// Visible(false) are left out, while Hidden() ones are written with display:none and no width.
    /// </summary>
    public static class GridHtmlHelperExtensions
    {
        public static IHtmlString PrepareTelerikGrid(this HtmlHelper html, Func<GridBuilder, GridBuilder> configure)
        {
            return configure(new GridBuilder(new UrlHelper(html.ViewContext.RequestContext)));
        }
    }

    public class GridBuilder : IHtmlString
    {
        private readonly GridAjaxBinding _read;
        private readonly GridAjaxBinding _preselect;
        private readonly GridColumnFactory _columns = new GridColumnFactory();
        private string _name;

        public GridBuilder(UrlHelper url)
        {
            _read = new GridAjaxBinding(url);
            _preselect = new GridAjaxBinding(url);
        }

        public GridBuilder Name(string name) { _name = name; return this; }

        public GridBuilder DataBinding(Action<GridBindingFactory> binding) { binding(new GridBindingFactory(_read)); return this; }

        public GridBuilder PreselectIds(Action<GridBindingFactory> binding) { binding(new GridBindingFactory(_preselect)); return this; }

        public GridBuilder Columns(Action<GridColumnFactory> columns) { columns(_columns); return this; }

        public string ToHtmlString()
        {
            var html = new StringBuilder("<table class=\"t-grid\" id=\"" + HttpUtility.HtmlAttributeEncode(_name) + "\"")
                .Append(Attribute("read-url", _read.Address)).Append(Attribute("preselect-url", _preselect.Address)).Append("><thead><tr>");
            foreach (var column in _columns.Columns.Where(c => c.IsVisible))
            {
                html.Append("<th").Append(Attribute("field", column.Field)).Append(Attribute("template", column.Template))
                    .Append(Attribute("format", column.DisplayFormat))
                    .Append(column.IsHidden ? " style=\"display:none\"" : column.ColumnWidth != null ? " style=\"width:" + HttpUtility.HtmlAttributeEncode(column.ColumnWidth) + "\"" : string.Empty)
                    .Append(">").Append(HttpUtility.HtmlEncode(column.ColumnTitle ?? column.Field)).Append("</th>");
            }
            return html.Append("</tr></thead><tbody></tbody></table>").ToString();
        }

        public override string ToString() { return ToHtmlString(); }

        private static string Attribute(string name, string value)
        {
            return value == null ? string.Empty : " data-" + name + "=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"";
        }
    }

    public class GridBindingFactory
    {
        private readonly GridAjaxBinding _binding;

        internal GridBindingFactory(GridAjaxBinding binding) { _binding = binding; }

        public GridAjaxBinding Ajax() { return _binding; }
    }

    public class GridAjaxBinding
    {
        private readonly UrlHelper _url;

        internal string Address;

        internal GridAjaxBinding(UrlHelper url) { _url = url; }

        /// <summary>The action that answers the rows, from route values (action, controller, …).</summary>
        public GridAjaxBinding Read(object routeValues) { Address = _url.RouteUrl(new RouteValueDictionary(routeValues)); return this; }

        public GridAjaxBinding Url(string url) { Address = url; return this; }
    }

    public class GridColumnFactory
    {
        internal readonly List<GridBoundColumn> Columns = new List<GridBoundColumn>();

        /// <summary>A column of the member path the lambda reads from a row (r => r.A.B binds "A.B").</summary>
        public GridBoundColumn Bound(Func<dynamic, object> member)
        {
            // Unlike Telerik, which takes an expression tree, the lambda is run here on a
            // recording DynamicObject, and each member read extends the path. A lambda that
            // returns anything else, such as a constant, a method call's result or arithmetic,
            // fails at the cast or in the dynamic binder.
            var column = new GridBoundColumn(((MemberPath)member(new MemberPath(null))).Path);
            Columns.Add(column);
            return column;
        }

        private class MemberPath : DynamicObject
        {
            public readonly string Path;

            public MemberPath(string path) { Path = path; }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = new MemberPath(Path == null ? binder.Name : Path + "." + binder.Name);
                return true;
            }
        }
    }

    public class GridBoundColumn
    {
        internal readonly string Field;
        internal string ColumnTitle, ColumnWidth, Template, DisplayFormat;
        internal bool IsHidden, IsVisible = true;

        internal GridBoundColumn(string field) { Field = field; }

        public GridBoundColumn Title(string title) { ColumnTitle = title; return this; }

        public GridBoundColumn Width(string width) { ColumnWidth = width; return this; }

        public GridBoundColumn Width(int width) { ColumnWidth = width + "px"; return this; }

        public GridBoundColumn Hidden() { IsHidden = true; return this; }

        public GridBoundColumn Visible(bool visible) { IsVisible = visible; return this; }

        public GridBoundColumn ClientTemplate(string template) { Template = template; return this; }

        public GridBoundColumn Format(string format) { DisplayFormat = format; return this; }
    }
}
