// Stand-in for Telerik.Reporting (not served here): the report objects, sections, items, data
// sources and parameters the layouts build, with only the members they call. Items hold what the
// layouts set; Processing.ReportProcessor renders the rows of the data sources plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>
    /// Only ItemCollection.Add and AddRange set an item's Parent, so Report and FindByName see just
    /// the tree those calls build. Report.OnError tells the renderer whether any Error handler is
    /// attached, and only then is a failure collected rather than thrown.
    /// </summary>
    public enum DockingStyle { None, Top, Bottom, Left, Right, Fill }
    [Flags] public enum AnchoringStyles { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8 }
    public enum ReportParameterType { String, Integer, Float, DateTime, Boolean }
    public enum SqlDataSourceCommandType { Text, StoredProcedure, TableDirect }
    public enum SortDirection { Asc, Desc }
    public enum FilterOperator { Equal, NotEqual, GreaterThan, LessThan, Like, In }

    public interface IReportDocument
    {
        string Name { get; set; }
        string DocumentName { get; set; }
        string ReportName { get; }
    }

    /// <summary>A list that adds one or several items at once.</summary>
    public class ItemList<T> : List<T>
    {
        public void AddRange(params T[] items) => base.AddRange(items);
    }

    public class ReportItemBase : Component
    {
        public ReportItemBase() { Items = new ItemCollection(this); }
        public string Name { get; set; }
        public Style Style { get; } = new Style();
        public ItemCollection Items { get; }
        public ReportItemBase Parent { get; internal set; }
        public bool Visible { get; set; } = true;
        public string StyleName { get; set; }
        public bool KeepTogether { get; set; }
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
        public Unit Left { get => Location.X; set => Location = new PointU(value, Location.Y); }
        public Unit Top { get => Location.Y; set => Location = new PointU(Location.X, value); }
        public Unit Width { get => Size.Width; set => Size = new SizeU(value, Size.Height); }
        public Unit Height { get => Size.Height; set => Size = new SizeU(Size.Width, value); }
        public AnchoringStyles Anchoring { get; set; }
        public DockingStyle Docking { get; set; }
        public DockingStyle Dock { get => Docking; set => Docking = value; }

        /// <summary>The report this item belongs to, found through its parents.</summary>
        public Report Report
        {
            get
            {
                var item = this;
                while (item != null && !(item is Report)) item = item.Parent;
                return item as Report;
            }
        }
    }

    public class ItemCollection : ItemList<ReportItemBase>
    {
        private readonly ReportItemBase _owner;
        public ItemCollection(ReportItemBase owner) { _owner = owner; }

        public new void Add(ReportItemBase item) { item.Parent = _owner; base.Add(item); }
        public new void AddRange(params ReportItemBase[] items) { foreach (var item in items) Add(item); }

        public ReportItemBase this[string name] => Find(name, false).FirstOrDefault();

        /// <summary>The items of that name, among the children or, if recursive, their descendants too.</summary>
        public ReportItemBase[] Find(string name, bool recursive) => Find(item => item.Name == name, recursive);

        /// <summary>The items of that type, among the children or, if recursive, their descendants too.</summary>
        public ReportItemBase[] Find(Type type, bool recursive) => Find(type.IsInstanceOfType, recursive);

        private ReportItemBase[] Find(Func<ReportItemBase, bool> match, bool recursive) =>
            this.SelectMany(item => (match(item) ? new[] { item } : new ReportItemBase[0]).Concat(recursive ? item.Items.Find(match, true) : new ReportItemBase[0])).ToArray();
    }

    public class ReportItem : ReportItemBase { }

    public class SectionItem : ReportItemBase
    {
        public bool PrintOnFirstPage { get; set; } = true;
        public bool PrintOnLastPage { get; set; } = true;
    }

    public class DetailSection : SectionItem { }
    public class PageHeaderSection : SectionItem { }
    public class PageFooterSection : SectionItem { }
    public class ReportHeaderSection : SectionItem { }
    public class ReportFooterSection : SectionItem { }
    public class GroupHeaderSection : SectionItem { }
    public class GroupFooterSection : SectionItem { }
    public class TocSection : SectionItem { }

    public class TextItemBase : ReportItem
    {
        public string Value { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public string Format { get; set; }
        public bool Multiline { get; set; }
    }

    public class TextBox : TextItemBase { }
    public class HtmlTextBox : TextItemBase { }

    public class PictureBox : ReportItem
    {
        public object Value { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public string MimeType { get; set; }
    }

    public class Panel : ReportItem { }
    public class Shape : ReportItem { public object ShapeType { get; set; } }

    /// <summary>An item that takes its rows from a data source of its own.</summary>
    public class DataItem : ReportItem, ISupportInitialize
    {
        public object DataSource { get; set; }
        public string NoDataMessage { get; set; }
        public ItemList<Filter> Filters { get; } = new ItemList<Filter>();
        public ItemList<Sorting> Sortings { get; } = new ItemList<Sorting>();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Grouping
    {
        public Grouping() { }
        public Grouping(string expression) { Expression = expression; }
        public string Expression { get; set; }
    }

    public class Sorting
    {
        public Sorting() { }
        public Sorting(string expression, SortDirection direction) { Expression = expression; Direction = direction; }
        public string Expression { get; set; }
        public SortDirection Direction { get; set; }
    }

    public class Filter
    {
        public Filter() { }
        public Filter(string expression, FilterOperator @operator, string value) { Expression = expression; Operator = @operator; Value = value; }
        public string Expression { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter() { }
        public ReportParameter(string name, ReportParameterType type, object value) { Name = name; Type = type; Value = value; }
        public ReportParameter(string name, ReportParameterType type) : this(name, type, null) { }
        public ReportParameter(string name, ReportParameterType type, object value, string text, bool visible, bool multiValue, bool allowNull, bool allowBlank, bool autoRefresh, bool mergeable)
            : this(name, type, value)
        {
            // The mergeable argument is dropped and no Mergeable property exists, whereas
            // Telerik's ReportParameter keeps it.
            Text = text; Visible = visible; MultiValue = multiValue; AllowNull = allowNull; AllowBlank = allowBlank; AutoRefresh = autoRefresh;
        }
        public string Name { get; set; }
        public string Text { get; set; }
        public ReportParameterType Type { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; }
        public bool AllowNull { get; set; }
        public bool AllowBlank { get; set; } = true;
        public bool MultiValue { get; set; }
        public bool AutoRefresh { get; set; }
    }

    public class ReportParameterCollection : ItemList<ReportParameter>
    {
        public ReportParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public class PageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public SizeU PaperSize { get; set; } = new SizeU(Unit.Inch(8.5), Unit.Inch(11));
        public MarginsU Margins { get; set; } = new MarginsU(Unit.Inch(1), Unit.Inch(1), Unit.Inch(1), Unit.Inch(1));
        public bool Landscape { get; set; }
        public bool ContinuousPaper { get; set; }
    }

    public class GroupBase : ReportItemBase { }

    public class Group : GroupBase
    {
        public GroupHeaderSection GroupHeader { get; set; }
        public GroupFooterSection GroupFooter { get; set; }
        public ItemList<Grouping> Groupings { get; } = new ItemList<Grouping>();
        public ItemList<Sorting> Sortings { get; } = new ItemList<Sorting>();
        public ItemList<Filter> Filters { get; } = new ItemList<Filter>();
    }

    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        public string DocumentName { get; set; }
        public string ReportName => DocumentName ?? Name;
        public object DataSource { get; set; }
        public PageSettings PageSettings { get; } = new PageSettings();
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public ItemList<StyleRule> StyleSheet { get; } = new ItemList<StyleRule>();
        public ItemList<Group> Groups { get; } = new ItemList<Group>();
        public ItemList<Filter> Filters { get; } = new ItemList<Filter>();
        public ItemList<Sorting> Sortings { get; } = new ItemList<Sorting>();
        public bool ReportParametersValuesShowInToolTip { get; set; }

        /// <summary>Raised when rendering the report fails; the renderer then throws no further.</summary>
        public event EventHandler<ErrorEventArgs> Error;

        internal bool OnError(Exception exception)
        {
            Error?.Invoke(this, new ErrorEventArgs(exception));
            return Error != null;
        }

        /// <summary>The report's detail section.</summary>
        public DetailSection DetailSection => Items.OfType<DetailSection>().FirstOrDefault();

        /// <summary>The first item of that name anywhere in the report, or null.</summary>
        public ReportItemBase FindByName(string name) => Items.Find(name, true).FirstOrDefault();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    public class ReportBook : IReportDocument
    {
        public string Name { get; set; }
        public string DocumentName { get; set; }
        public string ReportName => DocumentName ?? Name;
        public List<IReportDocument> Reports { get; } = new List<IReportDocument>();
    }

    public class SqlDataSourceParameter
    {
        public SqlDataSourceParameter() { }
        public SqlDataSourceParameter(string name, DbType dbType, object value) { Name = name; DbType = dbType; Value = value; }
        public string Name { get; set; }
        public DbType DbType { get; set; }
        public object Value { get; set; }
    }

    public class SqlDataSource : Component
    {
        public SqlDataSource() { }
        public SqlDataSource(string connectionString, string selectCommand) { ConnectionString = connectionString; SelectCommand = selectCommand; }
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public string ProviderName { get; set; }
        public string SelectCommand { get; set; }
        public SqlDataSourceCommandType SelectCommandType { get; set; }
        public ItemList<SqlDataSourceParameter> Parameters { get; } = new ItemList<SqlDataSourceParameter>();
    }

    public class ObjectDataSource : Component
    {
        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class Parameter
    {
        public Parameter() { }
        public Parameter(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public abstract class ReportSource
    {
        public ItemList<Parameter> Parameters { get; } = new ItemList<Parameter>();
    }

    /// <summary>A report definition given as its XML (.trdx).</summary>
    public class XmlReportSource : ReportSource
    {
        /// <summary>
        /// The renderer reads only InstanceReportSource, so a report given here as XML renders as
        /// an empty document, unlike Telerik, which loads the XML definition.
        /// </summary>
        public string Xml { get; set; }
    }

    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }
}
