// Stand-in for Telerik Reporting's tables, crosstabs and graphs (not served here): the members the
// layouts set. The plain renderer writes a table's or graph's data source as rows.
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>
    /// Cells, groups, series and axes are only stored and never read when rendering. Their
    /// expressions shape nothing, unlike Telerik, which lays out the rows through them.
    /// </summary>
    public class TableBodyColumn
    {
        public TableBodyColumn() { }
        public TableBodyColumn(Unit width) { Width = width; }
        public Unit Width { get; set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow() { }
        public TableBodyRow(Unit height) { Height = height; }
        public Unit Height { get; set; }
    }

    public class TableBody
    {
        public List<TableBodyColumn> Columns { get; } = new List<TableBodyColumn>();
        public List<TableBodyRow> Rows { get; } = new List<TableBodyRow>();
        public Dictionary<(int Row, int Column), ReportItem> Cells { get; } = new Dictionary<(int, int), ReportItem>();
        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item) => Cells[(rowIndex, columnIndex)] = item;
        /// <summary>
        /// rowSpan and columnSpan are dropped and no span is recorded, whereas Telerik's
        /// SetCellContent merges the cell across them.
        /// </summary>
        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item, int rowSpan, int columnSpan) => Cells[(rowIndex, columnIndex)] = item;
    }

    public class TableGroup
    {
        public string Name { get; set; }
        public ReportItem ReportItem { get; set; }
        public ItemList<Grouping> Groupings { get; } = new ItemList<Grouping>();
        public ItemList<Sorting> Sortings { get; } = new ItemList<Sorting>();
        public ItemList<Filter> Filters { get; } = new ItemList<Filter>();
        public ItemList<TableGroup> ChildGroups { get; } = new ItemList<TableGroup>();
    }

    public class Table : DataItem
    {
        public TableBody Body { get; } = new TableBody();
        public ItemList<TableGroup> ColumnGroups { get; } = new ItemList<TableGroup>();
        public ItemList<TableGroup> RowGroups { get; } = new ItemList<TableGroup>();
        public bool ColumnHeadersPrintOnEveryPage { get; set; }
    }

    public class Crosstab : Table { }

    /// <summary>The header cells of a table, as a style selector names them.</summary>
    public class TableHeader { }

    public enum GraphSeriesArrangeMode { Overlapped, Clustered, Stacked, Stacked100 }
    public enum GraphItemPosition { TopCenter, BottomCenter, LeftCenter, RightCenter }
    public enum BarDataPointLabelAlignment { InsideBase, Center, InsideEnd, OutsideColumn }
    public enum GraphAxisTickMarkType { None, Inside, Outside, Cross }
    public enum GraphAxisLabelPlacement { None, NextToAxis, OutsideAxis }

    public class GraphGroup
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public ItemList<Grouping> Groupings { get; } = new ItemList<Grouping>();
        public ItemList<Sorting> Sortings { get; } = new ItemList<Sorting>();
        public ItemList<GraphGroup> ChildGroups { get; } = new ItemList<GraphGroup>();
    }

    public class GraphScale { }
    public class NumericalScale : GraphScale { }
    public class CategoryScale : GraphScale { }

    public class GridLineStyle
    {
        public Unit LineWidth { get; set; }
        public System.Drawing.Color LineColor { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GraphAxis
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public GraphScale Scale { get; set; }
        public Style Style { get; } = new Style();
        public Style LabelStyle { get; } = new Style();
        public Style TitleStyle { get; } = new Style();
        public GridLineStyle MajorGridLineStyle { get; } = new GridLineStyle();
        public GridLineStyle MinorGridLineStyle { get; } = new GridLineStyle();
        public GraphAxisTickMarkType MajorTickMark { get; set; }
        public GraphAxisLabelPlacement LabelPlacement { get; set; }
        public string LabelFormat { get; set; }
    }

    public class GraphCoordinateSystem
    {
        public string Name { get; set; }
    }

    public class CartesianCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis XAxis { get; set; }
        public GraphAxis YAxis { get; set; }
    }

    public class PolarCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis AngularAxis { get; set; }
        public GraphAxis RadialAxis { get; set; }
    }

    public class GraphSeries
    {
        public string Name { get; set; }
        public GraphCoordinateSystem CoordinateSystem { get; set; }
        public GraphGroup SeriesGroup { get; set; }
        public GraphGroup CategoryGroup { get; set; }
        public string DataPointLabel { get; set; }
        public Style DataPointLabelStyle { get; } = new Style();
        public Style DataPointStyle { get; } = new Style();
        public string LegendItem { get; set; }
        public Style Style { get; } = new Style();
    }

    /// <summary>A bar of a bar series, as a style selector names it.</summary>
    public class BarSeriesElement { }

    public class BarSeries : GraphSeries
    {
        public string X { get; set; }
        public string Y { get; set; }
        public GraphSeriesArrangeMode ArrangeMode { get; set; }
        public BarDataPointLabelAlignment DataPointLabelAlignment { get; set; }
    }

    public class GraphLegend
    {
        public Style Style { get; } = new Style();
        public GraphItemPosition Position { get; set; }
    }

    public class Graph : DataItem
    {
        public ItemList<GraphCoordinateSystem> CoordinateSystems { get; } = new ItemList<GraphCoordinateSystem>();
        public ItemList<GraphSeries> Series { get; } = new ItemList<GraphSeries>();
        public ItemList<GraphGroup> SeriesGroups { get; } = new ItemList<GraphGroup>();
        public ItemList<GraphGroup> CategoryGroups { get; } = new ItemList<GraphGroup>();
        public GraphLegend Legend { get; } = new GraphLegend();
        public Style PlotAreaStyle { get; } = new Style();
    }

    public class Chart : DataItem { }
}
