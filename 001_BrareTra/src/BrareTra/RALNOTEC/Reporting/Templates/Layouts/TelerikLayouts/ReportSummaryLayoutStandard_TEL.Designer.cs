namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    partial class ReportSummaryLayoutStandard_TEL
	{
		#region Component Designer generated code

		/// <summary>
		/// Required method for telerik Reporting designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule14 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule15 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule16 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule9 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule10 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule11 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule7 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule8 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule17 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule18 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule19 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule6 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule12 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule13 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule20 = new Telerik.Reporting.Drawing.StyleRule();
            this.ppReportSummaryDataSource = new Telerik.Reporting.SqlDataSource();
            this.sqlDataSource2 = new Telerik.Reporting.SqlDataSource();
            this.ppReportSummaryMonthDataSource = new Telerik.Reporting.SqlDataSource();
            this.ppReportSummaryMonthDataSourceAll = new Telerik.Reporting.SqlDataSource();
            this.TopSectionStandard = new Telerik.Reporting.PageHeaderSection();
            this.picBox1 = new Telerik.Reporting.PictureBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.DetailSection1 = new Telerik.Reporting.DetailSection();
            this.table1 = new Telerik.Reporting.Table();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.sourceTextBox = new Telerik.Reporting.TextBox();
            this.requestedPagesTextBox = new Telerik.Reporting.TextBox();
            this.targetTextBox = new Telerik.Reporting.TextBox();
            this.targetDescriptionTextBox = new Telerik.Reporting.TextBox();
            this.graph1 = new Telerik.Reporting.Graph();
            this.cartesianCoordinateSystem1 = new Telerik.Reporting.CartesianCoordinateSystem();
            this.categoricalAxis1 = new Telerik.Reporting.GraphAxis();
            this.valueAxis1 = new Telerik.Reporting.GraphAxis();
            this.barSeries1 = new Telerik.Reporting.BarSeries();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // ppReportSummaryDataSource
            // 
            this.ppReportSummaryDataSource.ConnectionString = "Test1Data";
            this.ppReportSummaryDataSource.Name = "ppReportSummaryDataSource";
            this.ppReportSummaryDataSource.SelectCommand = "ppReportLastMonthsTopSummary";
            this.ppReportSummaryDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            this.sqlDataSource2.ConnectionString = "Test1Data";
            this.sqlDataSource2.Name = "sqlDataSource2";
            this.sqlDataSource2.SelectCommand = "SELECT    ppReportSummary.* FROM         ppReportSummary";
            this.ppReportSummaryMonthDataSource.ConnectionString = "Test1Data";
            this.ppReportSummaryMonthDataSource.Name = "ppReportSummaryMonthDataSource";
            this.ppReportSummaryMonthDataSource.SelectCommand = "ppReportLastMonthsSummary";
            this.ppReportSummaryMonthDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            this.ppReportSummaryMonthDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@NumberOfMonths", System.Data.DbType.Int32, "=Parameters.NumberOfMonths.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@MainGroupIds", System.Data.DbType.String, "=Parameters.MainGroupIds.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@SecondaryGroupIds", System.Data.DbType.String, "=Parameters.SecondaryGroupIds.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Delimiter", System.Data.DbType.String, "=Parameters.Delimiter.Value")});
            this.ppReportSummaryMonthDataSourceAll.ConnectionString = "Test1Data";
            this.ppReportSummaryMonthDataSourceAll.Name = "ppReportSummaryMonthDataSourceAll";
            this.ppReportSummaryMonthDataSourceAll.SelectCommand = "ppReportLastMonthsSummary";
            this.ppReportSummaryMonthDataSourceAll.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
            // 
            // TopSectionStandard
            // 
            this.TopSectionStandard.Height = Telerik.Reporting.Drawing.Unit.Inch(1.4882888793945313);
            this.TopSectionStandard.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.picBox1,
            this.textBox1});
            this.TopSectionStandard.Name = "TopSectionStandard";
            // 
            // picBox1
            // 
            this.picBox1.MimeType = "image/jpeg";
            this.picBox1.Name = "picBox1";
            this.picBox1.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.AutoSize;
            this.picBox1.Value = "=Parameters.ReportLogo.Value";
            // 
            // textBox1
            // 
            this.textBox1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.39583322405815127);
            this.textBox1.Left = Telerik.Reporting.Drawing.Unit.Inch(1.9583333730697632);
            this.textBox1.Name = "textBox1";
            this.textBox1.Style.Font.Bold = true;
            this.textBox1.Style.Font.Name = "Times New Roman";
            this.textBox1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox1.Value = "Monthly Top Summary Report";
            this.textBox1.Width = Telerik.Reporting.Drawing.Unit.Inch(6.1459164619445801);
            // 
            // DetailSection1
            // 
            this.DetailSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(7.0052499771118164);
            this.DetailSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.table1,
            this.graph1});
            this.DetailSection1.Name = "DetailSection1";
            this.DetailSection1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.DetailSection1.Style.Font.Name = "Times New Roman";
            this.DetailSection1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.DetailSection1.Style.Font.Strikeout = false;
            this.DetailSection1.Style.Font.Underline = false;
            // 
            // table1
            // 
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(4.0052084922790527D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(4.0052084922790527D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Inch(0.3333333432674408D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Inch(0.3333333432674408D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Inch(0.3333333432674408D)));
            this.table1.Body.SetCellContent(0, 0, this.textBox3);
            this.table1.Body.SetCellContent(0, 1, this.textBox2);
            this.table1.Body.SetCellContent(1, 0, this.sourceTextBox);
            this.table1.Body.SetCellContent(1, 1, this.requestedPagesTextBox);
            this.table1.Body.SetCellContent(2, 0, this.targetTextBox);
            this.table1.Body.SetCellContent(2, 1, this.targetDescriptionTextBox);
            tableGroup1.Name = "Group1";
            tableGroup2.Name = "Group2";
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.ColumnGroups.Add(tableGroup2);
            tableGroup3.Name = "HeaderGroup";
            tableGroup5.Name = "DetailRow1";
            tableGroup6.Name = "DetailRow2";
            tableGroup4.ChildGroups.Add(tableGroup5);
            tableGroup4.ChildGroups.Add(tableGroup6);
            tableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup4.Name = "DetailGroup";
            this.table1.RowGroups.Add(tableGroup3);
            this.table1.RowGroups.Add(tableGroup4);
            this.table1.DataSource = this.ppReportSummaryMonthDataSource;
            this.table1.Height = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.table1.KeepTogether = false;
            this.table1.Left = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.table1.Name = "table1";
            this.table1.Style.BorderColor.Default = System.Drawing.Color.Gray;
            this.table1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.table1.Style.Font.Bold = true;
            this.table1.Style.Font.Name = "Times New Roman";
            this.table1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.table1.Style.Visible = true;
            this.table1.StyleName = "";
            this.table1.Width = Telerik.Reporting.Drawing.Unit.Inch(8.0104169845581055);
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Style.BorderColor.Default = System.Drawing.Color.Gray;
            this.textBox3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox3.Style.Font.Bold = true;
            this.textBox3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.textBox3.StyleName = "";
            // 
            // textBox2
            // 
            this.textBox2.Name = "textBox2";
            this.textBox2.Style.BorderColor.Default = System.Drawing.Color.Gray;
            this.textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox2.Value = "=Parameters.FirstColumnHeader.Value";
            // 
            // sourceTextBox
            // 
            this.sourceTextBox.Name = "sourceTextBox";
            this.sourceTextBox.StyleName = "";
            this.sourceTextBox.Value = "=Fields.HeaderDescription0";
            // 
            // requestedPagesTextBox
            // 
            this.requestedPagesTextBox.Name = "requestedPagesTextBox";
            this.requestedPagesTextBox.Value = "=Fields.HeaderDescription1";
            // 
            // targetTextBox
            // 
            this.targetTextBox.Name = "targetTextBox";
            this.targetTextBox.Value = "=Fields.HeaderDescription2";
            // 
            // targetDescriptionTextBox
            // 
            this.targetDescriptionTextBox.Name = "targetDescriptionTextBox";
            this.targetDescriptionTextBox.Value = "=Fields.HeaderDescription3";
            // 
            // graph1
            // 
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.Category"));
            graphGroup1.Name = "categoryGroup";
            this.graph1.CategoryGroups.Add(graphGroup1);
            this.graph1.CoordinateSystems.Add(this.cartesianCoordinateSystem1);
            this.graph1.DataSource = this.ppReportSummaryDataSource;
            this.graph1.Filters.Add(new Telerik.Reporting.Filter("=Fields.Id", Telerik.Reporting.FilterOperator.Equal, "=Parameters.id.Value"));
            this.graph1.Height = Telerik.Reporting.Drawing.Unit.Inch(3.848402738571167D);
            this.graph1.Left = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.graph1.Legend.Style.BorderColor.Left = System.Drawing.Color.Silver;
            this.graph1.Legend.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Legend.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Legend.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Legend.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Legend.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Parse("0");
            this.graph1.Name = "graph1";
            this.graph1.PlotAreaStyle.BorderColor.Bottom = System.Drawing.Color.Silver;
            this.graph1.PlotAreaStyle.BorderColor.Left = System.Drawing.Color.Silver;
            this.graph1.PlotAreaStyle.BorderColor.Right = System.Drawing.Color.Silver;
            this.graph1.PlotAreaStyle.BorderColor.Top = System.Drawing.Color.Silver;
            this.graph1.PlotAreaStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Parse("0");
            this.graph1.PlotAreaStyle.BackgroundColor = System.Drawing.Color.White;
            this.graph1.Series.Add(this.barSeries1);
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.Header"));
            graphGroup2.Name = "seriesGroup";
            this.graph1.SeriesGroups.Add(graphGroup2);
            this.graph1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.graph1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(1.5D);
            this.graph1.Style.BackgroundColor = System.Drawing.Color.White;
            this.graph1.Width = Telerik.Reporting.Drawing.Unit.Inch(8D);
            // 
            // cartesianCoordinateSystem1
            // 
            this.cartesianCoordinateSystem1.Name = "cartesianCoordinateSystem1";
            this.cartesianCoordinateSystem1.XAxis = this.categoricalAxis1;
            this.cartesianCoordinateSystem1.YAxis = this.valueAxis1;
            // 
            // categoricalAxis1
            // 
            this.categoricalAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Parse("0.1pt");
            this.categoricalAxis1.LabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.categoricalAxis1.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.categoricalAxis1.Name = "categoricalAxis1";
            this.categoricalAxis1.Scale = categoryScale1;
            this.categoricalAxis1.TitleStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.categoricalAxis1.Title = "Month";
            // 
            // valueAxis1
            // 
            this.valueAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.Transparent;
            this.valueAxis1.Name = "valueAxis1";
            this.valueAxis1.Scale = numericalScale1;
            this.valueAxis1.TitleStyle.Color = System.Drawing.Color.Blue;
            this.valueAxis1.Style.Visible = false;
            // 
            // barSeries1
            // 
            this.barSeries1.CategoryGroup = graphGroup1;
            this.barSeries1.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.barSeries1.Name = "barSeries1";
            this.barSeries1.SeriesGroup = graphGroup2;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("FlexBenchmarkReport_Tel_Layout")});
            styleRule1.Style.Font.Name = "Tahoma";
            styleRule1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("FlexBenchmarkReport_Tel_Layout_ADD")});
            styleRule2.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("FlexBenchmarkReport_Tel_Layout_ADD2")});
            styleRule3.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule14.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("Tel_NoBorders")});
            styleRule14.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule15.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule15.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule15.Style.Color = System.Drawing.Color.Gray;
            styleRule15.Style.Font.Name = "Tahoma";
            styleRule15.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule16.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule16.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            styleRule16.Style.BorderColor.Default = System.Drawing.Color.Goldenrod;
            styleRule16.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule16.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Dotted;
            styleRule16.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule16.Style.Color = System.Drawing.Color.Black;
            styleRule16.Style.Font.Name = "Times New Roman";
            styleRule16.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule16.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule9.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule9.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule9.Style.BorderColor.Default = System.Drawing.Color.WhiteSmoke;
            styleRule9.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule9.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Dotted;
            styleRule9.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule9.Style.Color = System.Drawing.Color.Black;
            styleRule9.Style.Font.Name = "Times New Roman";
            styleRule9.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule9.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule10.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule10.Style.BackgroundColor = System.Drawing.Color.DimGray;
            styleRule10.Style.BorderColor.Default = System.Drawing.Color.GhostWhite;
            styleRule10.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule10.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Dotted;
            styleRule10.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule10.Style.Color = System.Drawing.Color.White;
            styleRule10.Style.Font.Name = "Times New Roman";
            styleRule10.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule10.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule11.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase))});
            styleRule11.Style.Color = System.Drawing.Color.Empty;
            styleRule11.Style.Font.Name = "Times New Roman";
            styleRule7.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Chart))});
            styleRule7.Style.Font.Name = "Times New Roman";
            styleRule7.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule8.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextBox))});
            styleRule8.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule8.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule8.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule17.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("FlexBenchmarkReport_Tel_Layout_sub")});
            styleRule17.Style.Font.Name = "Times New Roman";
            styleRule18.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule18.Style.Color = System.Drawing.Color.Empty;
            styleRule18.Style.Font.Name = "Times New Roman";
            styleRule18.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule19.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule19.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            styleRule19.Style.BorderColor.Default = System.Drawing.Color.WhiteSmoke;
            styleRule19.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule19.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Dotted;
            styleRule19.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule19.Style.Color = System.Drawing.Color.Black;
            styleRule19.Style.Font.Name = "Times New Roman";
            styleRule19.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule19.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule4.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            styleRule4.Style.BorderColor.Default = System.Drawing.Color.Gray;
            styleRule4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule4.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule4.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule4.Style.Color = System.Drawing.Color.Black;
            styleRule4.Style.Font.Name = "Times New Roman";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule4.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule5.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule5.Style.BorderColor.Default = System.Drawing.Color.Gray;
            styleRule5.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule5.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule5.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule5.Style.Color = System.Drawing.Color.Black;
            styleRule5.Style.Font.Name = "Times New Roman";
            styleRule5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule5.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule6.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule6.Style.BackgroundColor = System.Drawing.Color.DimGray;
            styleRule6.Style.BorderColor.Default = System.Drawing.Color.Gray;
            styleRule6.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule6.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule6.Style.Color = System.Drawing.Color.White;
            styleRule6.Style.Font.Name = "Times New Roman";
            styleRule6.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule6.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule12.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule12.Style.Font.Name = "Times New Roman";
            styleRule12.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            styleRule13.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf)),
            new Telerik.Reporting.Drawing.StyleSelector("FlexBenchmarkReport_Tel_Layout")});
            styleRule13.Style.Font.Name = "Tahoma";
            styleRule20.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(BrareTra.RALNOTEC.Reporting.Infrastructure.ckf))});
            styleRule20.Style.Font.Name = "Tahoma";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.31253945827484131D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox4,
            this.textBox5,
            this.textBox6});
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // textBox4
            // 
            this.textBox4.Left = Telerik.Reporting.Drawing.Unit.Inch(4.8229165077209473D);
            this.textBox4.Name = "textBox4";
            this.textBox4.Style.Font.Name = "Times New Roman";
            this.textBox4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.textBox4.Style.Font.Underline = false;
            this.textBox4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBox4.Value = "Page {PageNumber} of {PageCount}";
            this.textBox4.Width = Telerik.Reporting.Drawing.Unit.Inch(3.1770832538604736D);
            // 
            // textBox5
            // 
            this.textBox5.Height = Telerik.Reporting.Drawing.Unit.Inch(0.1875D);
            this.textBox5.Left = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.textBox5.Name = "textBox5";
            this.textBox5.Style.Font.Name = "Times New Roman";
            this.textBox5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBox5.Style.Font.Underline = false;
            this.textBox5.Value = "=DateTime.Now.ToString()";
            this.textBox5.Width = Telerik.Reporting.Drawing.Unit.Inch(2D);
            // 
            // textBox6
            // 
            this.textBox6.Left = Telerik.Reporting.Drawing.Unit.Inch(3.0416667461395264D);
            this.textBox6.Name = "textBox6";
            this.textBox6.Style.Font.Name = "Times New Roman";
            this.textBox6.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBox6.Style.Font.Underline = true;
            this.textBox6.Value = "";
            this.textBox6.Width = Telerik.Reporting.Drawing.Unit.Inch(1.9166666269302368D);
            // 
            // ReportSummary_Std_TEL
            // 
            this.DataSource = this.ppReportSummaryDataSource;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.TopSectionStandard,
            this.DetailSection1,
            this.pageFooterSection1});
            this.Name = "ReportSummary_Std_TEL";
            this.PageSettings.ContinuousPaper = false;
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(0.59055125713348389D), Telerik.Reporting.Drawing.Unit.Inch(0.39370077848434448D), Telerik.Reporting.Drawing.Unit.Inch(0.39370077848434448D), Telerik.Reporting.Drawing.Unit.Inch(0.39370077848434448D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule14,
            styleRule15,
            styleRule16,
            styleRule9,
            styleRule10,
            styleRule11,
            styleRule7,
            styleRule8,
            styleRule17,
            styleRule18,
            styleRule19,
            styleRule4,
            styleRule5,
            styleRule6,
            styleRule12,
            styleRule13,
            styleRule20});
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(8.1006250381469727D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion

        private Telerik.Reporting.SqlDataSource ppReportSummaryDataSource;
        private Telerik.Reporting.SqlDataSource sqlDataSource2;
        private Telerik.Reporting.SqlDataSource ppReportSummaryMonthDataSource;
        private Telerik.Reporting.SqlDataSource ppReportSummaryMonthDataSourceAll;
        private Telerik.Reporting.PageHeaderSection TopSectionStandard;
        private Telerik.Reporting.PictureBox picBox1;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.DetailSection DetailSection1;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox sourceTextBox;
        private Telerik.Reporting.TextBox requestedPagesTextBox;
        private Telerik.Reporting.TextBox targetTextBox;
        private Telerik.Reporting.TextBox targetDescriptionTextBox;
        private Telerik.Reporting.Graph graph1;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis categoricalAxis1;
        private Telerik.Reporting.GraphAxis valueAxis1;
        private Telerik.Reporting.BarSeries barSeries1;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox6;
	}
}
