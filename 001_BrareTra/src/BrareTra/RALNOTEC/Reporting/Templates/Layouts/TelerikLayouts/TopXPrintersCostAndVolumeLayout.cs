/*
 * Builds a Telerik report layout with a page header title, a detail section holding two panels
 * (print totals and copy totals), and a page footer with page number, title, status text and logo.
 * Each panel has a bold title and a table bound to its own stored-procedure SQL data source. The
 * constructor calls InitializeComponent, which first creates every item. It then sets each item's
 * position, size, style and value inside BeginInit/EndInit for the tables, graphs and report.
 * Last, it calls ApplyLayoutSettings and adds the three sections to the report. The print and copy
 * halves are built the same way and differ only in item names, data sources and title text.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using System.Drawing;
    using System.Drawing.Printing;

    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    using BrareTra.RALNOTEC.Reporting.Infrastructure;

    /// <summary>
    /// Layout of the top printers cost and volume analysis report.
    /// </summary>
    public class TopXPrintersCostAndVolumeLayout : AnalysisReportLayoutBase
    {
        /// <summary>
        /// All four data sources share one connection string and use the StoredProcedure command
        /// type; the tables read the two non-graph sources and the graphs read the two graph
        /// sources.
        /// </summary>
        private Telerik.Reporting.SqlDataSource printTotalsDataSource;
        private Telerik.Reporting.SqlDataSource printTotalsGraphDataSource;
        private Telerik.Reporting.SqlDataSource copyTotalsDataSource;
        private Telerik.Reporting.SqlDataSource copyTotalsGraphDataSource;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.DetailSection detailSection;
        private Telerik.Reporting.Panel printTotalsPanel;
        private Telerik.Reporting.TextBox printTotalsTitleTextBox;
        /// <summary>
        /// Every body cell is in column 0: rows 0–5 hold the caption boxes and rows 6–7 hold the
        /// "Section" caption and its =Fields.Section value.
        /// </summary>
        private Telerik.Reporting.Table printTotalsTable;
        /// <summary>
        /// Caption boxes sit side by side: Prints at x=15mm, then every 25mm to Total at 140mm,
        /// whose 15mm width ends at 155mm, the table's width.
        /// </summary>
        private Telerik.Reporting.TextBox printTotalsPrintsTextBox;
        private Telerik.Reporting.TextBox printTotalsA3TextBox;
        private Telerik.Reporting.TextBox printTotalsA4TextBox;
        private Telerik.Reporting.TextBox printTotalsA5TextBox;
        private Telerik.Reporting.TextBox printTotalsOtherTextBox;
        private Telerik.Reporting.TextBox printTotalsTotalTextBox;
        private Telerik.Reporting.TextBox printTotalsSectionCaptionTextBox;
        private Telerik.Reporting.TextBox printTotalsSectionTextBox;
        /// <summary>
        /// Bar heights come from =Fields.Total on a numerical Y axis that is hidden, with sections
        /// as X-axis categories.
        /// </summary>
        private Telerik.Reporting.Graph printTotalsGraph;
        private Telerik.Reporting.CartesianCoordinateSystem printTotalsCoordinateSystem;
        private Telerik.Reporting.GraphAxis printTotalsXAxis;
        private Telerik.Reporting.GraphAxis printTotalsYAxis;
        private Telerik.Reporting.BarSeries printTotalsBarSeries;
        private Telerik.Reporting.Panel copyTotalsPanel;
        private Telerik.Reporting.TextBox copyTotalsTitleTextBox;
        private Telerik.Reporting.Table copyTotalsTable;
        private Telerik.Reporting.TextBox copyTotalsPrintsTextBox;
        private Telerik.Reporting.TextBox copyTotalsA3TextBox;
        private Telerik.Reporting.TextBox copyTotalsA4TextBox;
        private Telerik.Reporting.TextBox copyTotalsA5TextBox;
        private Telerik.Reporting.TextBox copyTotalsOtherTextBox;
        private Telerik.Reporting.TextBox copyTotalsTotalTextBox;
        private Telerik.Reporting.TextBox copyTotalsSectionCaptionTextBox;
        private Telerik.Reporting.TextBox copyTotalsSectionTextBox;
        private Telerik.Reporting.Graph copyTotalsGraph;
        private Telerik.Reporting.CartesianCoordinateSystem copyTotalsCoordinateSystem;
        private Telerik.Reporting.GraphAxis copyTotalsXAxis;
        private Telerik.Reporting.GraphAxis copyTotalsYAxis;
        private Telerik.Reporting.BarSeries copyTotalsBarSeries;
        private Telerik.Reporting.PageFooterSection pageFooterSection;
        private Telerik.Reporting.TextBox footerTitleTextBox;
        /// <summary>
        /// The image path is the =Report.LogoPath expression, evaluated when the report renders,
        /// scaled proportionally into a 40×10mm box.
        /// </summary>
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.TextBox pageNumberTextBox;
        private Telerik.Reporting.TextBox statusTextBox;

        /// <summary>
        /// InitializeComponent must run here so every field is created and wired before the report
        /// is used.
        /// </summary>
        public TopXPrintersCostAndVolumeLayout()
        {
            // Required for telerik Reporting designer support
            this.InitializeComponent(); 
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support.
        /// Do not use the code editor to modify the contents of this method.
        /// The content of the method can be altered with the Telerik Report Designer.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            this.printTotalsDataSource = new Telerik.Reporting.SqlDataSource();
            this.printTotalsGraphDataSource = new Telerik.Reporting.SqlDataSource();
            this.copyTotalsDataSource = new Telerik.Reporting.SqlDataSource();
            this.copyTotalsGraphDataSource = new Telerik.Reporting.SqlDataSource();
            this.pageHeaderSection = new Telerik.Reporting.PageHeaderSection();
            this.titleTextBox = new Telerik.Reporting.TextBox();
            this.detailSection = new Telerik.Reporting.DetailSection();
            this.printTotalsPanel = new Telerik.Reporting.Panel();
            this.printTotalsTitleTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsTable = new Telerik.Reporting.Table();
            this.printTotalsPrintsTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsA3TextBox = new Telerik.Reporting.TextBox();
            this.printTotalsA4TextBox = new Telerik.Reporting.TextBox();
            this.printTotalsA5TextBox = new Telerik.Reporting.TextBox();
            this.printTotalsOtherTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsTotalTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsSectionCaptionTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsSectionTextBox = new Telerik.Reporting.TextBox();
            this.printTotalsGraph = new Telerik.Reporting.Graph();
            this.printTotalsCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.printTotalsXAxis = new Telerik.Reporting.GraphAxis();
            this.printTotalsYAxis = new Telerik.Reporting.GraphAxis();
            this.printTotalsBarSeries = new Telerik.Reporting.BarSeries();
            this.copyTotalsPanel = new Telerik.Reporting.Panel();
            this.copyTotalsTitleTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsTable = new Telerik.Reporting.Table();
            this.copyTotalsPrintsTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsA3TextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsA4TextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsA5TextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsOtherTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsTotalTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsSectionCaptionTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsSectionTextBox = new Telerik.Reporting.TextBox();
            this.copyTotalsGraph = new Telerik.Reporting.Graph();
            this.copyTotalsCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.copyTotalsXAxis = new Telerik.Reporting.GraphAxis();
            this.copyTotalsYAxis = new Telerik.Reporting.GraphAxis();
            this.copyTotalsBarSeries = new Telerik.Reporting.BarSeries();
            this.pageFooterSection = new Telerik.Reporting.PageFooterSection();
            this.footerTitleTextBox = new Telerik.Reporting.TextBox();
            this.logoPictureBox = new Telerik.Reporting.PictureBox();
            this.pageNumberTextBox = new Telerik.Reporting.TextBox();
            this.statusTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.printTotalsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTotalsGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyTotalsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyTotalsGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // printTotalsDataSource
            // 
            this.printTotalsDataSource.ConnectionString = "dbpaii";
            this.printTotalsDataSource.Name = "printTotalsDataSource";
            this.printTotalsDataSource.SelectCommand = "";
            this.printTotalsDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            // 
            // printTotalsGraphDataSource
            // 
            this.printTotalsGraphDataSource.ConnectionString = "dbpaii";
            this.printTotalsGraphDataSource.Name = "printTotalsGraphDataSource";
            this.printTotalsGraphDataSource.SelectCommand = "";
            this.printTotalsGraphDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            // 
            // copyTotalsDataSource
            // 
            this.copyTotalsDataSource.ConnectionString = "dbpaii";
            this.copyTotalsDataSource.Name = "copyTotalsDataSource";
            this.copyTotalsDataSource.SelectCommand = "";
            this.copyTotalsDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            // 
            // copyTotalsGraphDataSource
            // 
            this.copyTotalsGraphDataSource.ConnectionString = "dbpaii";
            this.copyTotalsGraphDataSource.Name = "copyTotalsGraphDataSource";
            this.copyTotalsGraphDataSource.SelectCommand = "";
            this.copyTotalsGraphDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            // 
            // pageHeaderSection
            // 
            this.pageHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Mm(25D);
            this.pageHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.titleTextBox});
            this.pageHeaderSection.Name = "pageHeaderSection";
            this.pageHeaderSection.Style.Visible = true;
            // 
            // titleTextBox
            // 
            this.titleTextBox.CanGrow = true;
            this.titleTextBox.CanShrink = true;
            this.titleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0.0001717885339027271D));
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(177D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.titleTextBox.Style.Font.Bold = true;
            this.titleTextBox.Value = "PrintVolumes per Section";
            // 
            // detailSection
            // 
            this.detailSection.Height = Telerik.Reporting.Drawing.Unit.Mm(80D);
            this.detailSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printTotalsPanel,
            this.copyTotalsPanel});
            this.detailSection.Name = "detailSection";
            // 
            // printTotalsPanel
            // 
            this.printTotalsPanel.Height = Telerik.Reporting.Drawing.Unit.Mm(40D);
            this.printTotalsPanel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printTotalsTitleTextBox,
            this.printTotalsTable});
            this.printTotalsPanel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(3D));
            this.printTotalsPanel.Name = "printTotalsPanel";
            this.printTotalsPanel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(180D), Telerik.Reporting.Drawing.Unit.Mm(40D));
            // 
            // printTotalsTitleTextBox
            // 
            this.printTotalsTitleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(13D));
            this.printTotalsTitleTextBox.Name = "printTotalsTitleTextBox";
            this.printTotalsTitleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.printTotalsTitleTextBox.Style.Font.Bold = true;
            this.printTotalsTitleTextBox.Value = "Print Totals for Section";
            // 
            // printTotalsTable
            // 
            this.printTotalsTable.Body.SetCellContent(0, 0, this.printTotalsPrintsTextBox);
            this.printTotalsTable.Body.SetCellContent(1, 0, this.printTotalsA3TextBox);
            this.printTotalsTable.Body.SetCellContent(2, 0, this.printTotalsA4TextBox);
            this.printTotalsTable.Body.SetCellContent(3, 0, this.printTotalsA5TextBox);
            this.printTotalsTable.Body.SetCellContent(4, 0, this.printTotalsOtherTextBox);
            this.printTotalsTable.Body.SetCellContent(5, 0, this.printTotalsTotalTextBox);
            this.printTotalsTable.Body.SetCellContent(6, 0, this.printTotalsSectionCaptionTextBox);
            this.printTotalsTable.Body.SetCellContent(7, 0, this.printTotalsSectionTextBox);
            tableGroup1.Name = "tableGroup";
            this.printTotalsTable.ColumnGroups.Add(tableGroup1);
            this.printTotalsTable.ColumnHeadersPrintOnEveryPage = true;
            this.printTotalsTable.DataSource = this.printTotalsDataSource;
            this.printTotalsTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printTotalsPrintsTextBox,
            this.printTotalsA3TextBox,
            this.printTotalsA4TextBox,
            this.printTotalsA5TextBox,
            this.printTotalsOtherTextBox,
            this.printTotalsTotalTextBox,
            this.printTotalsSectionCaptionTextBox,
            this.printTotalsSectionTextBox});
            this.printTotalsTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(23D));
            this.printTotalsTable.Name = "printTotalsTable";
            this.printTotalsTable.NoDataMessage = "No data";
            tableGroup2.Name = "tableGroup1";
            this.printTotalsTable.RowGroups.Add(tableGroup2);
            this.printTotalsTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(155D), Telerik.Reporting.Drawing.Unit.Mm(17D));
            // 
            // printTotalsPrintsTextBox
            // 
            this.printTotalsPrintsTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsPrintsTextBox.Name = "printTotalsPrintsTextBox";
            this.printTotalsPrintsTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsPrintsTextBox.StyleName = "Caption";
            this.printTotalsPrintsTextBox.Value = "Prints";
            // 
            // printTotalsA3TextBox
            // 
            this.printTotalsA3TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(40D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsA3TextBox.Name = "printTotalsA3TextBox";
            this.printTotalsA3TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsA3TextBox.StyleName = "Caption";
            this.printTotalsA3TextBox.Value = "A3";
            // 
            // printTotalsA4TextBox
            // 
            this.printTotalsA4TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(65D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsA4TextBox.Name = "printTotalsA4TextBox";
            this.printTotalsA4TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsA4TextBox.StyleName = "Caption";
            this.printTotalsA4TextBox.Value = "A4";
            // 
            // printTotalsA5TextBox
            // 
            this.printTotalsA5TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(90D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsA5TextBox.Name = "printTotalsA5TextBox";
            this.printTotalsA5TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsA5TextBox.StyleName = "Caption";
            this.printTotalsA5TextBox.Value = "A5";
            // 
            // printTotalsOtherTextBox
            // 
            this.printTotalsOtherTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(115D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsOtherTextBox.Name = "printTotalsOtherTextBox";
            this.printTotalsOtherTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsOtherTextBox.StyleName = "Caption";
            this.printTotalsOtherTextBox.Value = "Other";
            // 
            // printTotalsTotalTextBox
            // 
            this.printTotalsTotalTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(140D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsTotalTextBox.Name = "printTotalsTotalTextBox";
            this.printTotalsTotalTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsTotalTextBox.StyleName = "Caption";
            this.printTotalsTotalTextBox.Value = "Total";
            // 
            // printTotalsSectionCaptionTextBox
            // 
            this.printTotalsSectionCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printTotalsSectionCaptionTextBox.Name = "printTotalsSectionCaptionTextBox";
            this.printTotalsSectionCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsSectionCaptionTextBox.StyleName = "Caption";
            this.printTotalsSectionCaptionTextBox.Value = "Section";
            // 
            // printTotalsSectionTextBox
            // 
            this.printTotalsSectionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsSectionTextBox.Name = "printTotalsSectionTextBox";
            this.printTotalsSectionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.printTotalsSectionTextBox.Style.Font.Bold = true;
            this.printTotalsSectionTextBox.StyleName = "Data";
            this.printTotalsSectionTextBox.Value = "=Fields.Section";
            // 
            // printTotalsGraph
            // 
            this.printTotalsGraph.CoordinateSystems.Add(this.printTotalsCoordinateSystem);
            this.printTotalsGraph.DataSource = this.printTotalsGraphDataSource;
            this.printTotalsGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0.0001717885339027271D));
            this.printTotalsGraph.Name = "printTotalsGraph";
            this.printTotalsGraph.Series.Add(this.printTotalsBarSeries);
            this.printTotalsGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(38.999801635742188D), Telerik.Reporting.Drawing.Unit.Mm(37D));
            // 
            // printTotalsCoordinateSystem
            // 
            this.printTotalsCoordinateSystem.Name = "printTotalsCoordinateSystem";
            this.printTotalsCoordinateSystem.XAxis = this.printTotalsXAxis;
            this.printTotalsCoordinateSystem.YAxis = this.printTotalsYAxis;
            // 
            // printTotalsXAxis
            // 
            this.printTotalsXAxis.Name = "printTotalsXAxis";
            this.printTotalsXAxis.Scale = new Telerik.Reporting.CategoryScale();
            this.printTotalsXAxis.Title = "Section";
            // 
            // printTotalsYAxis
            // 
            this.printTotalsYAxis.Name = "printTotalsYAxis";
            this.printTotalsYAxis.Scale = new Telerik.Reporting.NumericalScale();
            this.printTotalsYAxis.Style.Visible = false;
            this.printTotalsYAxis.Title = "PrintVolume";
            // 
            // printTotalsBarSeries
            // 
            this.printTotalsBarSeries.CoordinateSystem = this.printTotalsCoordinateSystem;
            this.printTotalsBarSeries.Y = "=Fields.Total";
            // 
            // copyTotalsPanel
            // 
            this.copyTotalsPanel.Height = Telerik.Reporting.Drawing.Unit.Mm(40D);
            this.copyTotalsPanel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.copyTotalsTitleTextBox,
            this.copyTotalsTable});
            this.copyTotalsPanel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(42D));
            this.copyTotalsPanel.Name = "copyTotalsPanel";
            this.copyTotalsPanel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(180D), Telerik.Reporting.Drawing.Unit.Mm(40D));
            // 
            // copyTotalsTitleTextBox
            // 
            this.copyTotalsTitleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(13D));
            this.copyTotalsTitleTextBox.Name = "copyTotalsTitleTextBox";
            this.copyTotalsTitleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.copyTotalsTitleTextBox.Style.Font.Bold = true;
            this.copyTotalsTitleTextBox.Value = "Copy Totals for Section";
            // 
            // copyTotalsTable
            // 
            this.copyTotalsTable.Body.SetCellContent(0, 0, this.copyTotalsPrintsTextBox);
            this.copyTotalsTable.Body.SetCellContent(1, 0, this.copyTotalsA3TextBox);
            this.copyTotalsTable.Body.SetCellContent(2, 0, this.copyTotalsA4TextBox);
            this.copyTotalsTable.Body.SetCellContent(3, 0, this.copyTotalsA5TextBox);
            this.copyTotalsTable.Body.SetCellContent(4, 0, this.copyTotalsOtherTextBox);
            this.copyTotalsTable.Body.SetCellContent(5, 0, this.copyTotalsTotalTextBox);
            this.copyTotalsTable.Body.SetCellContent(6, 0, this.copyTotalsSectionCaptionTextBox);
            this.copyTotalsTable.Body.SetCellContent(7, 0, this.copyTotalsSectionTextBox);
            tableGroup3.Name = "group";
            this.copyTotalsTable.ColumnGroups.Add(tableGroup3);
            this.copyTotalsTable.ColumnHeadersPrintOnEveryPage = true;
            this.copyTotalsTable.DataSource = this.copyTotalsDataSource;
            this.copyTotalsTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.copyTotalsPrintsTextBox,
            this.copyTotalsA3TextBox,
            this.copyTotalsA4TextBox,
            this.copyTotalsA5TextBox,
            this.copyTotalsOtherTextBox,
            this.copyTotalsTotalTextBox,
            this.copyTotalsSectionCaptionTextBox,
            this.copyTotalsSectionTextBox});
            this.copyTotalsTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(23D));
            this.copyTotalsTable.Name = "copyTotalsTable";
            this.copyTotalsTable.NoDataMessage = "No data";
            tableGroup4.Name = "group1";
            this.copyTotalsTable.RowGroups.Add(tableGroup4);
            this.copyTotalsTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(155D), Telerik.Reporting.Drawing.Unit.Mm(17D));
            // 
            // copyTotalsPrintsTextBox
            // 
            this.copyTotalsPrintsTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsPrintsTextBox.Name = "copyTotalsPrintsTextBox";
            this.copyTotalsPrintsTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsPrintsTextBox.StyleName = "Caption";
            this.copyTotalsPrintsTextBox.Value = "Prints";
            // 
            // copyTotalsA3TextBox
            // 
            this.copyTotalsA3TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(40D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsA3TextBox.Name = "copyTotalsA3TextBox";
            this.copyTotalsA3TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsA3TextBox.StyleName = "Caption";
            this.copyTotalsA3TextBox.Value = "A3";
            // 
            // copyTotalsA4TextBox
            // 
            this.copyTotalsA4TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(65D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsA4TextBox.Name = "copyTotalsA4TextBox";
            this.copyTotalsA4TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsA4TextBox.StyleName = "Caption";
            this.copyTotalsA4TextBox.Value = "A4";
            // 
            // copyTotalsA5TextBox
            // 
            this.copyTotalsA5TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(90D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsA5TextBox.Name = "copyTotalsA5TextBox";
            this.copyTotalsA5TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsA5TextBox.StyleName = "Caption";
            this.copyTotalsA5TextBox.Value = "A5";
            // 
            // copyTotalsOtherTextBox
            // 
            this.copyTotalsOtherTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(115D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsOtherTextBox.Name = "copyTotalsOtherTextBox";
            this.copyTotalsOtherTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsOtherTextBox.StyleName = "Caption";
            this.copyTotalsOtherTextBox.Value = "Other";
            // 
            // copyTotalsTotalTextBox
            // 
            this.copyTotalsTotalTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(140D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsTotalTextBox.Name = "copyTotalsTotalTextBox";
            this.copyTotalsTotalTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsTotalTextBox.StyleName = "Caption";
            this.copyTotalsTotalTextBox.Value = "Total";
            // 
            // copyTotalsSectionCaptionTextBox
            // 
            this.copyTotalsSectionCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.copyTotalsSectionCaptionTextBox.Name = "copyTotalsSectionCaptionTextBox";
            this.copyTotalsSectionCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsSectionCaptionTextBox.StyleName = "Caption";
            this.copyTotalsSectionCaptionTextBox.Value = "Section";
            // 
            // copyTotalsSectionTextBox
            // 
            this.copyTotalsSectionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsSectionTextBox.Name = "copyTotalsSectionTextBox";
            this.copyTotalsSectionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(8D));
            this.copyTotalsSectionTextBox.Style.Font.Bold = true;
            this.copyTotalsSectionTextBox.StyleName = "Data";
            this.copyTotalsSectionTextBox.Value = "=Fields.Section";
            // 
            // copyTotalsGraph
            // 
            this.copyTotalsGraph.CoordinateSystems.Add(this.copyTotalsCoordinateSystem);
            this.copyTotalsGraph.DataSource = this.copyTotalsGraphDataSource;
            this.copyTotalsGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0.0001717885339027271D));
            this.copyTotalsGraph.Name = "copyTotalsGraph";
            this.copyTotalsGraph.Series.Add(this.copyTotalsBarSeries);
            this.copyTotalsGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(38.999801635742188D), Telerik.Reporting.Drawing.Unit.Mm(37D));
            // 
            // copyTotalsCoordinateSystem
            // 
            this.copyTotalsCoordinateSystem.Name = "copyTotalsCoordinateSystem";
            this.copyTotalsCoordinateSystem.XAxis = this.copyTotalsXAxis;
            this.copyTotalsCoordinateSystem.YAxis = this.copyTotalsYAxis;
            // 
            // copyTotalsXAxis
            // 
            this.copyTotalsXAxis.Name = "copyTotalsXAxis";
            this.copyTotalsXAxis.Scale = new Telerik.Reporting.CategoryScale();
            this.copyTotalsXAxis.Title = "Section";
            // 
            // copyTotalsYAxis
            // 
            this.copyTotalsYAxis.Name = "copyTotalsYAxis";
            this.copyTotalsYAxis.Scale = new Telerik.Reporting.NumericalScale();
            this.copyTotalsYAxis.Style.Visible = false;
            this.copyTotalsYAxis.Title = "PrintVolume";
            // 
            // copyTotalsBarSeries
            // 
            this.copyTotalsBarSeries.CoordinateSystem = this.copyTotalsCoordinateSystem;
            this.copyTotalsBarSeries.Y = "=Fields.Total";
            // 
            // pageFooterSection
            // 
            this.pageFooterSection.Height = Telerik.Reporting.Drawing.Unit.Mm(10.00000785544588D);
            this.pageFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.footerTitleTextBox,
            this.logoPictureBox,
            this.pageNumberTextBox,
            this.statusTextBox});
            this.pageFooterSection.Name = "pageFooterSection";
            // 
            // footerTitleTextBox
            // 
            this.footerTitleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(13.000002531576151D), Telerik.Reporting.Drawing.Unit.Mm(3.000001581547297E-05D));
            this.footerTitleTextBox.Name = "footerTitleTextBox";
            this.footerTitleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(92.000003555011749D), Telerik.Reporting.Drawing.Unit.Mm(8.9999990966080129D));
            this.footerTitleTextBox.Style.Font.Bold = true;
            this.footerTitleTextBox.StyleName = "Caption";
            this.footerTitleTextBox.Value = "Top 5 Printers";
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(154.00001955032349D), Telerik.Reporting.Drawing.Unit.Mm(0.0001776475605344218D));
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(40.000045776367188D), Telerik.Reporting.Drawing.Unit.Mm(10.000066757202148D));
            this.logoPictureBox.Sizing = Telerik.Reporting.Drawing.ImageSizingMode.ScaleProportional;
            this.logoPictureBox.Value = "=Report.LogoPath";
            // 
            // pageNumberTextBox
            // 
            this.pageNumberTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(1.0000532865524292D), Telerik.Reporting.Drawing.Unit.Mm(0.0001724874202929805D));
            this.pageNumberTextBox.Name = "pageNumberTextBox";
            this.pageNumberTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(11.999947547912598D), Telerik.Reporting.Drawing.Unit.Mm(8.9999990966080129D));
            this.pageNumberTextBox.StyleName = "PageInfo";
            this.pageNumberTextBox.Value = "=PageNumber";
            // 
            // statusTextBox
            // 
            this.statusTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(105.00000190734863D), Telerik.Reporting.Drawing.Unit.Mm(0.000161539360541163D));
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(49.999996185302734D), Telerik.Reporting.Drawing.Unit.Mm(9.9999924129984958D));
            this.statusTextBox.Style.Font.Bold = true;
            this.statusTextBox.Value = "Status: Print Consultancy";
            // 
            // TopXPrintersCostAndVolumeLayout
            // 
            this.ApplyLayoutSettings();
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection,
            this.detailSection,
            this.pageFooterSection});
            this.Style.BackgroundColor = System.Drawing.Color.White;
            ((System.ComponentModel.ISupportInitialize)(this.printTotalsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTotalsGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyTotalsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyTotalsGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion

        /// <summary>
        /// Called from InitializeComponent after all items are configured and before the sections
        /// are added; its body is empty, and NoInlining keeps it a separate call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLayoutSettings()
        {
        }
    }
}
