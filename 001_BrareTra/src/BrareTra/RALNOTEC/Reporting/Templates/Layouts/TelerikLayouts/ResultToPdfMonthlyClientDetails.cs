/*
 * Builds an A4 Telerik report with quarter-inch margins: a header showing the filter month and
 * interval period, a detail section holding a seven-column table, and a footer with a logo read
 * from a data field. The report binds to summaryDataSource, which feeds its three SQL parameters
 * from the report parameters of the same names. Parameter defaults come from today's date; for
 * example, @FilterDateMin defaults to the first day of the month six months back.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    /// <summary>
    /// Summary description for ResultToPdfMonthlyClientDetails.
    /// </summary>
    public class ResultToPdfMonthlyClientDetails : BrareTra.RALNOTEC.Reporting.Infrastructure.ReportBase
    {
        /// <summary>
        /// Every field below is assigned only inside InitializeComponent, so this call must run
        /// before the report is used.
        /// </summary>
        public ResultToPdfMonthlyClientDetails()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableBodyRow tableRowDefinition1 = new Telerik.Reporting.TableBodyRow();
            Telerik.Reporting.TableBodyRow tableRowDefinition2 = new Telerik.Reporting.TableBodyRow();
            Telerik.Reporting.TableBodyRow tableRowDefinition3 = new Telerik.Reporting.TableBodyRow();
            Telerik.Reporting.TableBodyRow tableRowDefinition4 = new Telerik.Reporting.TableBodyRow();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group2 = new Telerik.Reporting.Group();
            this.summaryDataSource = new Telerik.Reporting.SqlDataSource();
            this.clientDetailDataSource = new Telerik.Reporting.SqlDataSource();
            this.pageHeaderSection = new Telerik.Reporting.PageHeaderSection();
            this.periodTextBox = new Telerik.Reporting.TextBox();
            this.detailSection = new Telerik.Reporting.DetailSection();
            this.detailTable = new Telerik.Reporting.Table();
            this.headerCell1 = new Telerik.Reporting.TextBox();
            this.headerCell2 = new Telerik.Reporting.TextBox();
            this.headerCell3 = new Telerik.Reporting.TextBox();
            this.headerCell4 = new Telerik.Reporting.TextBox();
            this.headerCell5 = new Telerik.Reporting.TextBox();
            this.headerCell6 = new Telerik.Reporting.TextBox();
            this.headerCell7 = new Telerik.Reporting.TextBox();
            this.middleCell1 = new Telerik.Reporting.TextBox();
            this.middleCell2 = new Telerik.Reporting.TextBox();
            this.middleCell3 = new Telerik.Reporting.TextBox();
            this.bottomCell1 = new Telerik.Reporting.TextBox();
            this.bottomCell2 = new Telerik.Reporting.TextBox();
            this.quotaGraph = new Telerik.Reporting.Graph();
            this.cartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.graphAxisX = new Telerik.Reporting.GraphAxis();
            this.graphAxisY = new Telerik.Reporting.GraphAxis();
            this.quotaBarSeries = new Telerik.Reporting.BarSeries();
            this.pageFooterSection = new Telerik.Reporting.PageFooterSection();
            this.logoPictureBox = new Telerik.Reporting.PictureBox();
            this.productTextBox = new Telerik.Reporting.TextBox();
            this.buildTextBox = new Telerik.Reporting.TextBox();
            this.titleTextBox = new Telerik.Reporting.TextBox();
            //
            // summaryDataSource
            //
            this.summaryDataSource.ConnectionString = "PA.Parameters.Report.ConnectionString";
            this.summaryDataSource.Name = "summaryDataSource";
            this.summaryDataSource.SelectCommand = "SET DATEFIRST 1 \rSELECT  \t\'PA\' Summary1 \r\t\t, 0 Summary2 \r\t\t, \'Cost & PC" +
    "\' Summary3 \r\t\t, 0 Summary4\r\t\t, \'Client Details\' Heading \r\t\t, NULL YOY\r" +
    "\t\t, NULL injob\rwhere 1 = 0 -- isnull((select 1 from sys.objects where name" +
    " = \'uvw_RPClientDetail\'),1) \t= 0";
            this.summaryDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@SiteParametersId", System.Data.DbType.Int32, "=Parameters!@SiteParametersId"),
            new Telerik.Reporting.SqlDataSourceParameter("@FilterDateMin", System.Data.DbType.DateTime, "=Parameters!@FilterDateMin"),
            new Telerik.Reporting.SqlDataSourceParameter("@RPClientDetailId", System.Data.DbType.Int32, "=Parameters!@RPClientDetailId")});
            //
            // clientDetailDataSource
            //
            this.clientDetailDataSource.ConnectionString = "PA.Parameters.Report.ConnectionString";
            this.clientDetailDataSource.Name = "clientDetailDataSource";
            this.clientDetailDataSource.SelectCommand = @"
set arithabort off
set numeric_roundabort off
set ansi_warnings off

SELECT *
FROM dbo.uvw_RPClientDetail
WHERE SiteParametersId=@SiteParametersId
AND FilterDateMin=@FilterDateMin
AND RPClientDetailId=@RPClientDetailId
";
            this.clientDetailDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@SiteParametersId", System.Data.DbType.Int32, "=Parameters!@SiteParametersId"),
            new Telerik.Reporting.SqlDataSourceParameter("@FilterDateMin", System.Data.DbType.DateTime, "=Parameters!@FilterDateMin"),
            new Telerik.Reporting.SqlDataSourceParameter("@RPClientDetailId", System.Data.DbType.Int32, "=Parameters!@RPClientDetailId")});
            //
            // pageHeaderSection
            //
            this.pageHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.5D);
            this.pageHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.periodTextBox});
            this.pageHeaderSection.Name = "pageHeaderSection";
            //
            // periodTextBox
            //
            this.periodTextBox.CanGrow = true;
            this.periodTextBox.Docking = Telerik.Reporting.DockingStyle.Right;
            this.periodTextBox.KeepTogether = false;
            this.periodTextBox.Name = "periodTextBox";
            this.periodTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3160414695739746D), Telerik.Reporting.Drawing.Unit.Inch(0.5D));
            this.periodTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.periodTextBox.Value = "{Parameters.FilterMonthYearEx.Value}{crlf}{Parameters.IntervalPeriod.Value}";
            //
            // detailSection
            //
            this.detailSection.Height = Telerik.Reporting.Drawing.Unit.Inch(3.4445762634277344D);
            this.detailSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detailTable});
            this.detailSection.KeepTogether = false;
            this.detailSection.Name = "detailSection";
            this.detailSection.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            //
            // detailTable
            //
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            this.detailTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Dpi(60D)));
            tableRowDefinition1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.31684726476669312D);
            tableRowDefinition2.Height = Telerik.Reporting.Drawing.Unit.Inch(0.99350970983505249D);
            tableRowDefinition3.Height = Telerik.Reporting.Drawing.Unit.Inch(1.1066352128982544D);
            tableRowDefinition4.Height = Telerik.Reporting.Drawing.Unit.Inch(0.99350970983505249D);
            this.detailTable.Body.Rows.Add(tableRowDefinition1);
            this.detailTable.Body.Rows.Add(tableRowDefinition2);
            this.detailTable.Body.Rows.Add(tableRowDefinition3);
            this.detailTable.Body.Rows.Add(tableRowDefinition4);
            this.detailTable.Body.SetCellContent(0, 0, this.headerCell1);
            this.detailTable.Body.SetCellContent(0, 1, this.headerCell2);
            this.detailTable.Body.SetCellContent(0, 2, this.headerCell3);
            this.detailTable.Body.SetCellContent(0, 3, this.headerCell4);
            this.detailTable.Body.SetCellContent(0, 4, this.headerCell5);
            this.detailTable.Body.SetCellContent(0, 5, this.headerCell6);
            this.detailTable.Body.SetCellContent(0, 6, this.headerCell7);
            this.detailTable.Body.SetCellContent(1, 0, this.middleCell1, 1, 3);
            this.detailTable.Body.SetCellContent(1, 3, this.middleCell2, 1, 2);
            this.detailTable.Body.SetCellContent(1, 5, this.middleCell3, 1, 2);
            this.detailTable.Body.SetCellContent(2, 0, this.bottomCell1, 1, 5);
            this.detailTable.Body.SetCellContent(2, 5, this.bottomCell2, 1, 2);
            this.quotaGraph.CoordinateSystems.AddRange(new Telerik.Reporting.GraphCoordinateSystem[] {
            this.cartesianCoordinateSystem});
            this.quotaGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.5D), Telerik.Reporting.Drawing.Unit.Inch(2.3441014289855957D));
            this.quotaGraph.Name = "quotaGraph";
            this.quotaGraph.Series.AddRange(new Telerik.Reporting.GraphSeries[] {
            this.quotaBarSeries});
            this.quotaGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.5D), Telerik.Reporting.Drawing.Unit.Inch(1D));
            this.quotaGraph.Visible = false;
            //
            // cartesianCoordinateSystem
            //
            this.cartesianCoordinateSystem.XAxis = this.graphAxisX;
            this.cartesianCoordinateSystem.YAxis = this.graphAxisY;
            //
            // graphAxisX
            //
            this.graphAxisX.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.None;
            this.graphAxisX.Name = "graphAxisX";
            this.graphAxisX.Style.Visible = false;
            //
            // graphAxisY
            //
            this.graphAxisY.Name = "graphAxisY";
            //
            // quotaBarSeries
            //
            this.quotaBarSeries.Y = "=Fields.Quota_Goal";
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.BarSeriesElement))});
            styleRule1.Style.BorderColor.Default = System.Drawing.Color.SlateGray;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.BarSeriesElement))});
            styleRule2.Style.BorderColor.Default = System.Drawing.Color.White;
            this.quotaBarSeries.Style.StyleRules.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.quotaBarSeries.Style.StyleRules.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule2});
            //
            // pageFooterSection
            //
            this.pageFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(1.0700000524520874D);
            this.pageFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.logoPictureBox});
            this.pageFooterSection.KeepTogether = false;
            this.pageFooterSection.Name = "pageFooterSection";
            this.pageFooterSection.Style.BackgroundColor = System.Drawing.Color.White;
            //
            // logoPictureBox
            //
            this.logoPictureBox.Anchoring = Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left;
            this.logoPictureBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.75D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.logoPictureBox.MimeType = "image/gif";
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.AutoSize;
            this.logoPictureBox.StyleName = "";
            this.logoPictureBox.Value = "=Data.LogoMonthly";
            //
            // productTextBox
            //
            this.productTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Bottom | Telerik.Reporting.AnchoringStyles.Right;
            this.productTextBox.Docking = Telerik.Reporting.DockingStyle.Bottom;
            this.productTextBox.KeepTogether = false;
            this.productTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3554599285125732D), Telerik.Reporting.Drawing.Unit.Inch(0.55311661958694458D));
            this.productTextBox.Name = "productTextBox";
            this.productTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3113535642623901D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.productTextBox.Style.Font.Bold = true;
            this.productTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.productTextBox.Value = "BrareTra 7";
            //
            // buildTextBox
            //
            this.buildTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Bottom | Telerik.Reporting.AnchoringStyles.Right;
            this.buildTextBox.KeepTogether = false;
            this.buildTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3632748126983643D), Telerik.Reporting.Drawing.Unit.Inch(0.76408439874649048D));
            this.buildTextBox.Name = "buildTextBox";
            this.buildTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.85D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.buildTextBox.Style.Font.Bold = false;
            this.buildTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.buildTextBox.Value = "Build: {Parameters.BuildVersion.Value}";
            //
            // titleTextBox
            //
            this.titleTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Bottom | Telerik.Reporting.AnchoringStyles.Right;
            this.titleTextBox.Docking = Telerik.Reporting.DockingStyle.Bottom;
            this.titleTextBox.KeepTogether = false;
            this.titleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.2D), Telerik.Reporting.Drawing.Unit.Inch(0.55311661958694458D));
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(5.2086615562438965D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.titleTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.titleTextBox.Value = "Cost and Production Monthly Detail";
            //
            // ResultToPdfMonthlyClientDetails
            //
            this.DataSource = this.summaryDataSource;
            group1.GroupFooter = null;
            group1.GroupHeader = null;
            group1.Name = "group1";
            group2.GroupFooter = null;
            group2.GroupHeader = null;
            group2.Name = "group2";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1,
            group2});
            this.Height = Telerik.Reporting.Drawing.Unit.Inch(10.5D);
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection,
            this.detailSection,
            this.pageFooterSection});
            this.Name = "ResultToPdfMonthlyClientDetails";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("@SiteParametersId", Telerik.Reporting.ReportParameterType.Integer, "0", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("@FilterDateMin", Telerik.Reporting.ReportParameterType.DateTime, "=DateSerial(Year(Today()),Month(Today())-6,1)", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("@RPClientDetailId", Telerik.Reporting.ReportParameterType.Integer, "0", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("BuildVersion", Telerik.Reporting.ReportParameterType.String, "=Now()", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("QuotaFlatRate", Telerik.Reporting.ReportParameterType.Float, "5.8333332300186157", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("ModularPrintingItemsPerPage", Telerik.Reporting.ReportParameterType.Integer, "3", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("NumFileds", Telerik.Reporting.ReportParameterType.Integer, "0", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("FilterDate", Telerik.Reporting.ReportParameterType.DateTime, "=DateSerial(Year(Today()),Month(Today()),1)", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("FilterDateMax", Telerik.Reporting.ReportParameterType.DateTime, "=GetNextMonthStartDate(Parameters.FilterDate.Value,NULL,true)", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("FilterDaysInMonth", Telerik.Reporting.ReportParameterType.Integer, "=DatePart(\'d\',Parameters.FilterDateMax.Value)", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("FilterDaysInMonthToDate", Telerik.Reporting.ReportParameterType.Integer, "=DatePart(\'d\',DateAdd(\'d\',-1,Today()))", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("CalculationParameterName", Telerik.Reporting.ReportParameterType.String, "CalculateQuotaFromDevice", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("BehaviourApplyCreditOrPageOvn", Telerik.Reporting.ReportParameterType.String, "CreditOnly", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("SoftPrintCost", Telerik.Reporting.ReportParameterType.Float, "6", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper1Cost", Telerik.Reporting.ReportParameterType.Float, "5.07", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper2Cost", Telerik.Reporting.ReportParameterType.Float, "7.9", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper3Cost", Telerik.Reporting.ReportParameterType.Float, "11.6", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper4Cost", Telerik.Reporting.ReportParameterType.Float, "13.9", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper5Cost", Telerik.Reporting.ReportParameterType.Float, "16.5", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper6Cost", Telerik.Reporting.ReportParameterType.Float, "22.5", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper7Cost", Telerik.Reporting.ReportParameterType.Float, "23.9", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper8Cost", Telerik.Reporting.ReportParameterType.Float, "30", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper9Cost", Telerik.Reporting.ReportParameterType.Float, "33.9", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper10Cost", Telerik.Reporting.ReportParameterType.Float, "34.5", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper11Cost", Telerik.Reporting.ReportParameterType.Float, "36", "", false, false, false, false, false, true));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Paper12Cost", Telerik.Reporting.ReportParameterType.Float, "37.2", "", false, false, false, false, false, true));
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(5.7086615562438965D);

        }
        #endregion

        private Telerik.Reporting.SqlDataSource summaryDataSource;

        /// <summary>
        /// Filters dbo.uvw_RPClientDetail by the same three parameters. With arithabort and
        /// ansi_warnings off, SQL Server yields NULL on divide-by-zero or overflow instead of
        /// failing.
        /// </summary>
        private Telerik.Reporting.SqlDataSource clientDetailDataSource;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.TextBox periodTextBox;
        private Telerik.Reporting.DetailSection detailSection;
        /// <summary>
        /// Row 0 holds seven single cells, row 1 spans 3, 2 and 2 columns, and row 2 spans 5 and 2,
        /// so each of these rows covers all seven columns.
        /// </summary>
        private Telerik.Reporting.Table detailTable;
        private Telerik.Reporting.TextBox headerCell1;
        private Telerik.Reporting.TextBox headerCell2;
        private Telerik.Reporting.TextBox headerCell3;
        private Telerik.Reporting.TextBox headerCell4;
        private Telerik.Reporting.TextBox headerCell5;
        private Telerik.Reporting.TextBox headerCell6;
        private Telerik.Reporting.TextBox headerCell7;
        private Telerik.Reporting.TextBox middleCell1;
        private Telerik.Reporting.TextBox middleCell2;
        private Telerik.Reporting.TextBox middleCell3;
        private Telerik.Reporting.TextBox bottomCell1;
        private Telerik.Reporting.TextBox bottomCell2;
        private Telerik.Reporting.Graph quotaGraph;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem;
        private Telerik.Reporting.GraphAxis graphAxisX;
        private Telerik.Reporting.GraphAxis graphAxisY;
        private Telerik.Reporting.BarSeries quotaBarSeries;
        private Telerik.Reporting.PageFooterSection pageFooterSection;
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.TextBox productTextBox;
        private Telerik.Reporting.TextBox buildTextBox;
        private Telerik.Reporting.TextBox titleTextBox;
    }
}
