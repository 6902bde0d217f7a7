// Stand-in for the Ice grid and dialog helpers (Html.Ice(), not served here) with only the members the
// failed-jobs views call. The grid writes a plain table of the rows it is bound to, its settings
// (page size, sort, state key, client events, filter breadcrumbs) as data- attributes for the page's
// script (a cell whose value is HTML, IHtmlString, as it is); the dialog writes an empty, hidden
// container whose content the page loads from its URL.
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace System.Web.Mvc.Html
{
    /// <summary>Html.Ice(), here as the views that call it don't all import Ice.</summary>
    public static class IceHtmlHelperExtensions
    {
        public static Ice.IceFactory Ice(this HtmlHelper html)
        {
            return new Ice.IceFactory(html);
        }
    }
}

namespace Ice
{
    public class IceFactory
    {
        private readonly HtmlHelper _html;

        public IceFactory(HtmlHelper html) { _html = html; }

        public IHtmlString IceGrid(Action<IceGrid> configure)
        {
            var grid = new IceGrid();
            configure(grid);
            return new HtmlString(grid.ToHtml());
        }

        /// <summary>Writes the dialog's container to the page where it is called.</summary>
        public void IceDialog(Action<IceDialog> configure)
        {
            var dialog = new IceDialog();
            configure(dialog);
            _html.ViewContext.Writer.Write(dialog.ToHtml());
        }
    }

    public class IceClientSideEvents
    {
        public string LoadComplete { get; set; }
        public string RowClick { get; set; }
        public string BeforeSubmit { get; set; }
    }

    public class IceGridFilter
    {
        internal string Breadcrumbs = string.Empty;

        public IceGridFilter HasBreadcrumbs(Func<object, string> text, string onClick)
        {
            Breadcrumbs += "<a href=\"#\" class=\"ice-breadcrumb\" onclick=\"" + HttpUtility.HtmlAttributeEncode(onClick) + "(); return false;\">"
                + HttpUtility.HtmlEncode(text(this)) + "</a>";
            return this;
        }
    }

    public class IceGrid
    {
        private object _rows;
        private string _sort, _stateKey, _stateTransform, _name = "grid";
        private readonly IceGridFilter _filter = new IceGridFilter();

        public int PageSize { get; set; }
        public IceClientSideEvents ClientSideEvents { get; } = new IceClientSideEvents();

        /// <summary>Settings made inside a using block of it are sent to the server with each request.</summary>
        public IDisposable ServerEvents { get { return new Scope(); } }

        public void Sort(string sort) { _sort = sort; }

        /// <summary>The rows: a list, or a grid page's Items.</summary>
        public void BindTo(object rows) { _rows = (rows as BrareTra.Web.Infrastructure.PA7WebGridPage)?.Items ?? rows; }

        public void SetStateTransform(string key, string transform) { _stateKey = key; _stateTransform = transform; }

        public void HasFilter(Action<IceGridFilter> filter) { filter(_filter); }

        /// <summary>Names the grid after the page's partial whose state it keeps.</summary>
        public void CreatePartialStateful(HtmlHelper html, string partialName) { _name = partialName; }

        internal string ToHtml()
        {
            var rows = (_rows as IEnumerable)?.Cast<object>().ToList();
            var columns = rows != null && rows.Count > 0
                ? rows[0].GetType().GetProperties().Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string) || typeof(IHtmlString).IsAssignableFrom(p.PropertyType)).ToList()
                : null;
            var html = "<div class=\"ice-grid\" id=\"jGrid_" + HttpUtility.HtmlAttributeEncode(_name) + "\""
                + Attribute("page-size", PageSize.ToString()) + Attribute("sort", _sort)
                + Attribute("state-key", _stateKey) + Attribute("state-transform", _stateTransform)
                + Attribute("load-complete", ClientSideEvents.LoadComplete) + Attribute("row-click", ClientSideEvents.RowClick)
                + Attribute("before-submit", ClientSideEvents.BeforeSubmit) + ">"
                + "<div class=\"ice-filter\">" + _filter.Breadcrumbs + "</div><table class=\"table\">";
            if (columns != null)
            {
                html += "<thead><tr>" + string.Concat(columns.Select(c => "<th>" + HttpUtility.HtmlEncode(c.Name) + "</th>")) + "</tr></thead><tbody>"
                    + string.Concat(rows.Select(r => "<tr>" + string.Concat(columns.Select(c => "<td>" + (c.GetValue(r) as IHtmlString ?? new HtmlString(HttpUtility.HtmlEncode(c.GetValue(r)))) + "</td>")) + "</tr>"))
                    + "</tbody>";
            }
            return html + "</table></div>";
        }

        private static string Attribute(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : " data-" + name + "=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"";
        }

        private class Scope : IDisposable { public void Dispose() { } }
    }

    public class IceRemoteContentHandler
    {
        public string Url { get; set; }
    }

    public class IceDialog
    {
        private IceRemoteContentHandler _remote;

        public string Id { get; set; }
        public bool HasTitleBar { get; set; } = true;
        public bool IsResizable { get; set; }
        public bool IsDraggable { get; set; }
        public bool IsModal { get; set; }
        public bool Visible { get; set; } = true;
        public bool ClearDialogContents { get; set; }
        public bool HasAfterBody { get; set; }

        public void SetRemoteContent(IceRemoteContentHandler remote) { _remote = remote; }

        internal string ToHtml()
        {
            return "<div class=\"ice-dialog" + (IsModal ? " modal" : string.Empty) + "\" id=\"" + HttpUtility.HtmlAttributeEncode(Id) + "\""
                + (_remote != null ? " data-remote-url=\"" + HttpUtility.HtmlAttributeEncode(_remote.Url) + "\"" : string.Empty)
                + " data-title-bar=\"" + HasTitleBar.ToString().ToLowerInvariant() + "\" data-resizable=\"" + IsResizable.ToString().ToLowerInvariant()
                + "\" data-draggable=\"" + IsDraggable.ToString().ToLowerInvariant() + "\" data-clear-contents=\"" + ClearDialogContents.ToString().ToLowerInvariant() + "\""
                + (Visible ? string.Empty : " style=\"display:none\"") + ">"
                + (HasAfterBody ? "<div class=\"ice-dialog-body\"></div><div class=\"ice-dialog-after-body\"></div>" : "<div class=\"ice-dialog-body\"></div>")
                + "</div>";
        }
    }
}
