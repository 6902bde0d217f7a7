// Stand-in for Kendo UI for ASP.NET MVC (Telerik, not served here): Html.Kendo() with the members
// the precompiled views call. A drop-down list renders a plain <select>, a grid a plain <table> of
// the model's rows; the client-side parts (events, ajax read) become data attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Kendo.Mvc { }

namespace Kendo.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static WidgetFactory<TModel> Kendo<TModel>(this HtmlHelper<TModel> html)
        {
            return new WidgetFactory<TModel>(html);
        }
    }

    public class WidgetFactory<TModel>
    {
        private readonly HtmlHelper<TModel> _html;

        public WidgetFactory(HtmlHelper<TModel> html) { _html = html; }

        public DropDownListBuilder DropDownListFor<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            var value = ModelMetadata.FromLambdaExpression(expression, _html.ViewData).Model;
            return new DropDownListBuilder(name, value == null ? null : Convert.ToString(value));
        }

        public GridBuilder<T> Grid<T>(IEnumerable<T> data) where T : class
        {
            return new GridBuilder<T>(data);
        }
    }

    /// <summary>What every widget has: a name (its id) and attributes.</summary>
    public abstract class WidgetBuilder<TBuilder> : IHtmlString where TBuilder : WidgetBuilder<TBuilder>
    {
        protected string WidgetName;
        protected readonly IDictionary<string, object> Attributes = new Dictionary<string, object>();

        public TBuilder Name(string name) { WidgetName = name; return (TBuilder)this; }

        public TBuilder HtmlAttributes(object attributes)
        {
            foreach (var pair in HtmlHelper.AnonymousObjectToHtmlAttributes(attributes))
                Attributes[pair.Key] = pair.Value;
            return (TBuilder)this;
        }

        protected TagBuilder Tag(string tagName)
        {
            var tag = new TagBuilder(tagName);
            tag.MergeAttributes(Attributes);
            if (!string.IsNullOrEmpty(WidgetName))
                tag.MergeAttribute("id", WidgetName);
            return tag;
        }

        public abstract string ToHtmlString();

        public override string ToString() { return ToHtmlString(); }
    }

    public class DropDownListBuilder : WidgetBuilder<DropDownListBuilder>
    {
        private readonly string _selected;
        private IEnumerable<SelectListItem> _items = Enumerable.Empty<SelectListItem>();

        public DropDownListBuilder(string name, string selected) { WidgetName = name; _selected = selected; }

        // The items are SelectListItems: their Text and Value are shown and posted.
        public DropDownListBuilder DataTextField(string field) { return this; }

        /// <summary>
        /// The field name is ignored: each option takes its value from the item's Value, or from
        /// Text when Value is null, where Kendo reads the named member of each bound item.
        /// </summary>
        public DropDownListBuilder DataValueField(string field) { return this; }

        public DropDownListBuilder BindTo(IEnumerable<SelectListItem> items) { _items = items ?? _items; return this; }

        public DropDownListBuilder Events(Action<DropDownListEventBuilder> configure)
        {
            var events = new DropDownListEventBuilder();
            configure(events);
            if (events.ChangeHandler != null)
                Attributes["onchange"] = events.ChangeHandler + "(event)";
            return this;
        }

        public override string ToHtmlString()
        {
            var select = Tag("select");
            select.MergeAttribute("name", WidgetName);
            var options = new StringBuilder();
            foreach (var item in _items)
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", item.Value ?? item.Text);
                if (item.Selected || (_selected != null && _selected == (item.Value ?? item.Text)))
                    option.MergeAttribute("selected", "selected");
                option.SetInnerText(item.Text);
                options.Append(option);
            }
            select.InnerHtml = options.ToString();
            return select.ToString();
        }
    }

    public class DropDownListEventBuilder
    {
        public string ChangeHandler { get; private set; }

        public DropDownListEventBuilder Change(string handler) { ChangeHandler = handler; return this; }
    }

    public class GridBuilder<T> : WidgetBuilder<GridBuilder<T>> where T : class
    {
        private readonly IEnumerable<T> _data;
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        private readonly GridToolBarFactory _toolBar = new GridToolBarFactory();
        private readonly DataSourceBuilder _dataSource = new DataSourceBuilder();

        public GridBuilder(IEnumerable<T> data) { _data = data ?? Enumerable.Empty<T>(); }

        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configure) { configure(_columns); return this; }

        public GridBuilder<T> ToolBar(Action<GridToolBarFactory> configure) { configure(_toolBar); return this; }

        public GridBuilder<T> DataSource(Action<DataSourceBuilder> configure) { configure(_dataSource); return this; }

        public override string ToHtmlString()
        {
            var table = Tag("table");
            // Rows come only from the data given to the builder; the read URL and data handler are
            // just written out as attributes and nothing fetches from them, unlike a Kendo ajax
            // grid.
            if (_dataSource.ReadUrl != null)
                table.MergeAttribute("data-read-url", _dataSource.ReadUrl);
            if (_dataSource.ReadData != null)
                table.MergeAttribute("data-read-data", _dataSource.ReadData);
            var html = new StringBuilder("<thead><tr>");
            foreach (var column in _columns.Columns)
                html.Append("<th>").Append(column.HeaderHtml()).Append("</th>");
            html.Append("</tr></thead><tbody>");
            foreach (var row in _data)
            {
                html.Append("<tr>");
                foreach (var column in _columns.Columns)
                    html.Append("<td>").Append(HttpUtility.HtmlEncode(column.Value(row))).Append("</td>");
                html.Append("</tr>");
            }
            table.InnerHtml = html.Append("</tbody>").ToString();
            return _toolBar.ToHtmlString() + table;
        }
    }

    public class GridColumnFactory<T>
    {
        internal readonly List<GridBoundColumnBuilder<T>> Columns = new List<GridBoundColumnBuilder<T>>();

        public GridBoundColumnBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var compiled = expression.Compile();
            var column = new GridBoundColumnBuilder<T>(ExpressionHelper.GetExpressionText(expression), row => compiled(row));
            Columns.Add(column);
            return column;
        }
    }

    public class GridBoundColumnBuilder<T>
    {
        private readonly string _member;
        private readonly Func<T, object> _value;
        private string _title, _headerTemplate;

        public GridBoundColumnBuilder(string member, Func<T, object> value) { _member = member; _value = value; }

        public GridBoundColumnBuilder<T> Title(string title) { _title = title; return this; }

        public GridBoundColumnBuilder<T> HeaderTemplate(string html) { _headerTemplate = html; return this; }

        internal string HeaderHtml() { return _headerTemplate ?? HttpUtility.HtmlEncode(_title ?? _member); }

        internal string Value(T row) { return Convert.ToString(_value(row)); }
    }

    public class GridToolBarFactory : IHtmlString
    {
        private readonly List<GridToolBarCustomCommandBuilder> _commands = new List<GridToolBarCustomCommandBuilder>();

        public GridToolBarCustomCommandBuilder Custom()
        {
            var command = new GridToolBarCustomCommandBuilder();
            _commands.Add(command);
            return command;
        }

        public string ToHtmlString()
        {
            return _commands.Count == 0 ? "" : "<div class=\"k-toolbar\">" + string.Concat(_commands.Select(c => c.ToHtmlString())) + "</div>";
        }
    }

    public class GridToolBarCustomCommandBuilder : IHtmlString
    {
        private readonly TagBuilder _link = new TagBuilder("a");
        private string _text, _spriteClasses;

        public GridToolBarCustomCommandBuilder Name(string name) { _link.MergeAttribute("id", name, true); return this; }

        public GridToolBarCustomCommandBuilder Text(string text) { _text = text; return this; }

        public GridToolBarCustomCommandBuilder SpriteCssClasses(string classes) { _spriteClasses = classes; return this; }

        public GridToolBarCustomCommandBuilder HtmlAttributes(object attributes)
        {
            _link.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(attributes), true);
            return this;
        }

        public GridToolBarCustomCommandBuilder Url(string url) { _link.MergeAttribute("href", url, true); return this; }

        public GridToolBarCustomCommandBuilder ToolTip(string text) { _link.MergeAttribute("title", text, true); return this; }

        public string ToHtmlString()
        {
            _link.InnerHtml = (_spriteClasses == null ? "" : "<span class=\"" + HttpUtility.HtmlAttributeEncode(_spriteClasses) + "\"></span>")
                + HttpUtility.HtmlEncode(_text);
            return _link.ToString();
        }
    }

    public class DataSourceBuilder
    {
        internal string ReadUrl, ReadData;

        public DataSourceBuilder Ajax() { return this; }

        public DataSourceBuilder Read(Action<CrudOperationBuilder> configure)
        {
            var read = new CrudOperationBuilder();
            configure(read);
            ReadUrl = read.Url;
            ReadData = read.DataHandler;
            return this;
        }

        /// <summary>
        /// The flag is ignored; this grid never pages, sorts or filters, on the server or on the
        /// client.
        /// </summary>
        public DataSourceBuilder ServerOperation(bool enabled) { return this; }
    }

    public class CrudOperationBuilder
    {
        internal string Url, DataHandler;

        public CrudOperationBuilder Action(string actionName, string controllerName)
        {
            var context = HttpContext.Current;
            // Without an HTTP context the URL is built as /controller/action without the route
            // table, where Kendo generates it through routing.
            Url = context == null ? "/" + controllerName + "/" + actionName
                : new UrlHelper(context.Request.RequestContext).Action(actionName, controllerName);
            return this;
        }

        public CrudOperationBuilder Data(string handler) { DataHandler = handler; return this; }
    }
}
