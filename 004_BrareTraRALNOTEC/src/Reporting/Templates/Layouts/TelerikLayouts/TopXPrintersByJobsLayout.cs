using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.Infrastructure;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
	public class TopXPrintersByJobsLayout : AnalysisReportLayoutBase
	{
		public TopXPrintersByJobsLayout()
		{
			// Builds every item, data source and report parameter between BeginInit and EndInit.
			this.InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopXPrintersByJobsLayout));
			Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup14 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup15 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup16 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
			Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
			Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
			Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
			this.pageHeaderSection = new Telerik.Reporting.PageHeaderSection();
			this.logoPictureBox = new Telerik.Reporting.PictureBox();
			this.titleTextBox = new Telerik.Reporting.TextBox();
			this.detailSection = new Telerik.Reporting.DetailSection();
			this.printersTable = new Telerik.Reporting.Table();
			this.volumeTextBox = new Telerik.Reporting.TextBox();
			this.variableValueTextBox = new Telerik.Reporting.TextBox();
			this.categoryTextBox = new Telerik.Reporting.TextBox();
			this.entityCaptionTextBox = new Telerik.Reporting.TextBox();
			this.entityNameTextBox = new Telerik.Reporting.TextBox();
			this.entityIdTextBox = new Telerik.Reporting.TextBox();
			this.jobsGraph = new Telerik.Reporting.Graph();
			this.cartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
			this.categoryAxis = new Telerik.Reporting.GraphAxis();
			this.valueAxis = new Telerik.Reporting.GraphAxis();
			this.jobsBarSeries = new Telerik.Reporting.BarSeries();
			this.pageFooterSection = new Telerik.Reporting.PageFooterSection();
			this.printedDateTextBox = new Telerik.Reporting.TextBox();
			this.copyrightTextBox = new Telerik.Reporting.TextBox();
			this.pageNumberTextBox = new Telerik.Reporting.TextBox();
			this.topPrintersDataSource = new Telerik.Reporting.SqlDataSource();
			this.caseStatusDataSource = new Telerik.Reporting.SqlDataSource();
			this.captionConfigurationDataSource = new Telerik.Reporting.SqlDataSource();
			this.summaryArithmeticDataSource = new Telerik.Reporting.SqlDataSource();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// pageHeaderSection
			// 
			this.pageHeaderSection.Height = Unit.Cm(2.6437497138977051D);
			this.pageHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.logoPictureBox,
            this.titleTextBox});
			this.pageHeaderSection.Name = "pageHeaderSection";
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.MimeType = "image/jpg";
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.7068748474121094D), Unit.Cm(2.6437499523162842D));
			this.logoPictureBox.Style.Visible = false;
			// 
			// titleTextBox
			// 
			this.titleTextBox.Name = "titleTextBox";
			this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.999998092651368D), Unit.Cm(1.0000003576278687D));
			this.titleTextBox.Style.Font.Bold = true;
			this.titleTextBox.Style.Font.Italic = false;
			this.titleTextBox.Style.Font.Name = "Arial";
			this.titleTextBox.Style.Font.Size = Unit.Point(14D);
			this.titleTextBox.Style.Font.Underline = false;
			this.titleTextBox.Style.Visible = false;
			// 
			// detailSection
			// 
			this.detailSection.Height = Unit.Cm(12.999998092651367D);
			this.detailSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printersTable,
            this.jobsGraph});
			this.detailSection.Name = "detailSection";
			// 
			// printersTable
			// 
			tableGroup7.Name = "Group5";
			tableGroup8.Name = "Group7";
			tableGroup9.Name = "Group4";
			tableGroup10.Name = "tableGroup";
			this.printersTable.ColumnGroups.Add(tableGroup7);
			this.printersTable.ColumnGroups.Add(tableGroup8);
			this.printersTable.ColumnGroups.Add(tableGroup9);
			this.printersTable.ColumnGroups.Add(tableGroup10);
			this.printersTable.DataSource = this.topPrintersDataSource;
			this.printersTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.volumeTextBox,
            this.variableValueTextBox,
            this.categoryTextBox,
            this.entityCaptionTextBox,
            this.entityNameTextBox,
            this.entityIdTextBox});
			this.printersTable.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(5.2999992370605469D));
			this.printersTable.Name = "printersTable";
			tableGroup11.Name = "RowGroup1";
			tableGroup12.Name = "RowGroup2";
			tableGroup13.Name = "RowGroup3";
			tableGroup14.Name = "RowGroup4";
			tableGroup15.Name = "RowGroup5";
			tableGroup16.Name = "RowGroup6";
			this.printersTable.RowGroups.Add(tableGroup11);
			this.printersTable.RowGroups.Add(tableGroup12);
			this.printersTable.RowGroups.Add(tableGroup13);
			this.printersTable.RowGroups.Add(tableGroup14);
			this.printersTable.RowGroups.Add(tableGroup15);
			this.printersTable.RowGroups.Add(tableGroup16);
			this.printersTable.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(19D), Unit.Cm(2.4000000953674316D));
			this.printersTable.Style.Font.Italic = false;
			this.printersTable.Style.Font.Name = "Arial";
			this.printersTable.Style.Font.Size = Unit.Point(6D);
			this.printersTable.Style.Font.Strikeout = false;
			this.printersTable.Style.Font.Underline = false;
			// 
			// volumeTextBox
			// 
			this.volumeTextBox.Name = "volumeTextBox";
			this.volumeTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.1499998569488525D), Unit.Cm(0.5D));
			this.volumeTextBox.Style.Font.Italic = false;
			this.volumeTextBox.Style.Font.Name = "Arial";
			this.volumeTextBox.Style.Font.Size = Unit.Point(8D);
			this.volumeTextBox.Style.Font.Strikeout = false;
			this.volumeTextBox.Style.Font.Underline = false;
			this.volumeTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.volumeTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.volumeTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.volumeTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			this.volumeTextBox.Value = "Volume";
			// 
			// variableValueTextBox
			// 
			this.variableValueTextBox.Format = "{0:n0}";
			this.variableValueTextBox.Name = "variableValueTextBox";
			this.variableValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(12.699996948242187D), Unit.Cm(0.50000065565109253D));
			this.variableValueTextBox.Style.Font.Italic = false;
			this.variableValueTextBox.Style.Font.Name = "Arial";
			this.variableValueTextBox.Style.Font.Size = Unit.Point(8D);
			this.variableValueTextBox.Style.Font.Strikeout = false;
			this.variableValueTextBox.Style.Font.Underline = false;
			this.variableValueTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.variableValueTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.variableValueTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.variableValueTextBox.Value = "= Fields.VariableValue";
			// 
			// categoryTextBox
			// 
			this.categoryTextBox.Name = "categoryTextBox";
			this.categoryTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.1499998569488525D), Unit.Cm(0.50000065565109253D));
			this.categoryTextBox.Style.Font.Italic = false;
			this.categoryTextBox.Style.Font.Name = "Arial";
			this.categoryTextBox.Style.Font.Size = Unit.Point(8D);
			this.categoryTextBox.Style.Font.Strikeout = false;
			this.categoryTextBox.Style.Font.Underline = false;
			this.categoryTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.categoryTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.categoryTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.categoryTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			// 
			// entityCaptionTextBox
			// 
			this.entityCaptionTextBox.Name = "entityCaptionTextBox";
			this.entityCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.1499998569488525D), Unit.Cm(0.50000065565109253D));
			this.entityCaptionTextBox.Style.Font.Italic = false;
			this.entityCaptionTextBox.Style.Font.Name = "Arial";
			this.entityCaptionTextBox.Style.Font.Size = Unit.Point(8D);
			this.entityCaptionTextBox.Style.Font.Strikeout = false;
			this.entityCaptionTextBox.Style.Font.Underline = false;
			this.entityCaptionTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.entityCaptionTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.entityCaptionTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.entityCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			// 
			// entityNameTextBox
			// 
			this.entityNameTextBox.Name = "entityNameTextBox";
			this.entityNameTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.1499998569488525D), Unit.Cm(0.50000065565109253D));
			this.entityNameTextBox.Style.Font.Italic = false;
			this.entityNameTextBox.Style.Font.Name = "Arial";
			this.entityNameTextBox.Style.Font.Size = Unit.Point(8D);
			this.entityNameTextBox.Style.Font.Strikeout = false;
			this.entityNameTextBox.Style.Font.Underline = false;
			this.entityNameTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.entityNameTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.entityNameTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.entityNameTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			// 
			// entityIdTextBox
			// 
			this.entityIdTextBox.Name = "entityIdTextBox";
			this.entityIdTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.1499998569488525D), Unit.Cm(0.50000065565109253D));
			this.entityIdTextBox.Style.Font.Italic = false;
			this.entityIdTextBox.Style.Font.Name = "Arial";
			this.entityIdTextBox.Style.Font.Size = Unit.Point(8D);
			this.entityIdTextBox.Style.Font.Strikeout = false;
			this.entityIdTextBox.Style.Font.Underline = false;
			this.entityIdTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.entityIdTextBox.Style.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
			this.entityIdTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.entityIdTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			// 
			// jobsGraph
			// 
			graphGroup1.Name = "categoryGroup";
			graphGroup2.Name = "seriesGroup";
			this.jobsGraph.CategoryGroups.Add(graphGroup1);
			this.jobsGraph.CoordinateSystems.Add(this.cartesianCoordinateSystem);
			this.jobsGraph.DataSource = this.topPrintersDataSource;
			this.jobsGraph.Legend.Style.Visible = false;
			this.jobsGraph.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(-7.9998391224022582E-05D), Unit.Cm(9.7999992370605469D));
			this.jobsGraph.Name = "jobsGraph";
			this.jobsGraph.Series.Add(this.jobsBarSeries);
			this.jobsGraph.SeriesGroups.Add(graphGroup2);
			this.jobsGraph.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.7999935150147D), Unit.Cm(2.6999995708465576D));
			this.jobsGraph.Style.BackgroundColor = System.Drawing.Color.White;
			// 
			// cartesianCoordinateSystem
			// 
			this.cartesianCoordinateSystem.Name = "cartesianCoordinateSystem";
			this.cartesianCoordinateSystem.XAxis = this.categoryAxis;
			this.cartesianCoordinateSystem.YAxis = this.valueAxis;
			// 
			// categoryAxis
			// 
			this.categoryAxis.MajorTickMark = Telerik.Reporting.GraphAxisTickMarkType.None;
			this.categoryAxis.Name = "categoryAxis";
			this.categoryAxis.Scale = categoryScale1;
			this.categoryAxis.Style.Visible = false;
			// 
			// valueAxis
			// 
			this.valueAxis.Name = "valueAxis";
			this.valueAxis.Scale = numericalScale1;
			this.valueAxis.Style.Visible = false;
			// 
			// jobsBarSeries
			// 
			this.jobsBarSeries.CategoryGroup = graphGroup1;
			this.jobsBarSeries.CoordinateSystem = this.cartesianCoordinateSystem;
			this.jobsBarSeries.DataPointLabel = "=Fields.NumberOfJobs";
			this.jobsBarSeries.Name = "jobsBarSeries";
			this.jobsBarSeries.SeriesGroup = graphGroup2;
			this.jobsBarSeries.Y = "=Fields.NumberOfJobs";
			// 
			// pageFooterSection
			// 
			this.pageFooterSection.Height = Unit.Cm(1.5D);
			this.pageFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printedDateTextBox,
            this.copyrightTextBox,
            this.pageNumberTextBox});
			this.pageFooterSection.Name = "pageFooterSection";
			// 
			// printedDateTextBox
			// 
			this.printedDateTextBox.CanGrow = true;
			this.printedDateTextBox.Format = "{0:dd MMMM yyyy HH:mm}";
			this.printedDateTextBox.Name = "printedDateTextBox";
			this.printedDateTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(9.9999995231628418D), Unit.Cm(1.0000003576278687D));
			this.printedDateTextBox.Style.Font.Italic = false;
			this.printedDateTextBox.Style.Font.Name = "Arial";
			this.printedDateTextBox.Style.Font.Size = Unit.Point(8D);
			this.printedDateTextBox.Style.Font.Strikeout = false;
			this.printedDateTextBox.Style.Font.Underline = false;
			this.printedDateTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.printedDateTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Groove;
			this.printedDateTextBox.Style.PaddingLeft = Unit.Cm(0.10000000149011612D);
			this.printedDateTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
			this.printedDateTextBox.Value = "= Now()";
			// 
			// copyrightTextBox
			// 
			this.copyrightTextBox.Format = "© Copyright BrareTra {0:yyyy}. All Rights Reserved.";
			this.copyrightTextBox.Name = "copyrightTextBox";
			this.copyrightTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.5D), Unit.Cm(1D));
			this.copyrightTextBox.Style.Font.Italic = false;
			this.copyrightTextBox.Style.Font.Name = "Arial";
			this.copyrightTextBox.Style.Font.Size = Unit.Point(8D);
			this.copyrightTextBox.Style.Font.Strikeout = false;
			this.copyrightTextBox.Style.Font.Underline = false;
			this.copyrightTextBox.Style.LineColor = System.Drawing.Color.Silver;
			this.copyrightTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Groove;
			this.copyrightTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.copyrightTextBox.Value = "= Now()";
			// 
			// pageNumberTextBox
			// 
			this.pageNumberTextBox.Format = "Page {0}";
			this.pageNumberTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(16.799999237060547D), Unit.Cm(0D));
			this.pageNumberTextBox.Name = "pageNumberTextBox";
			this.pageNumberTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.2000002861022949D), Unit.Cm(1D));
			this.pageNumberTextBox.Style.Font.Italic = false;
			this.pageNumberTextBox.Style.Font.Name = "Arial";
			this.pageNumberTextBox.Style.Font.Size = Unit.Point(8D);
			this.pageNumberTextBox.Style.Font.Strikeout = false;
			this.pageNumberTextBox.Style.Font.Underline = false;
			this.pageNumberTextBox.Value = "= CStr(PageNumber) + \' of \' + CStr(PageCount)";
			// 
			// topPrintersDataSource
			// 
			this.topPrintersDataSource.ProviderName = "System.Data.SqlClient";
			this.topPrintersDataSource.Name = "topPrintersDataSource";
			this.topPrintersDataSource.SelectCommand = "spTopXPrintersByJobs";
			this.topPrintersDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
			this.topPrintersDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@Sort", System.Data.DbType.String, "= Parameters.Sort.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Store", System.Data.DbType.Decimal, "= Parameters.Store.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Print", System.Data.DbType.Decimal, "= Parameters.Print.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Copy", System.Data.DbType.Decimal, "= Parameters.Copy.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Scan", System.Data.DbType.Decimal, "= Parameters.Scan.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@Fax", System.Data.DbType.Decimal, "= Parameters.Fax.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@SubEntity", System.Data.DbType.String, "= Parameters.SubEntity.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@StartDateTime", System.Data.DbType.DateTime, "= Parameters.StartDateTime.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@EndDateTime", System.Data.DbType.DateTime, "= Parameters.EndDateTime.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@EntityIDs", System.Data.DbType.Object, "= Parameters.EntityIDs.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@GroupIDs", System.Data.DbType.Object, "= Parameters.GroupIDs.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@CategoryIDs", System.Data.DbType.Object, "= Parameters.CategoryIDs.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@StatusIDs", System.Data.DbType.Object, "= Parameters.StatusIDs.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@ReportGroup", System.Data.DbType.Object, "= Parameters.ReportGroup.Value")});
			// 
			// caseStatusDataSource
			// 
			this.caseStatusDataSource.ProviderName = "System.Data.SqlClient";
			this.caseStatusDataSource.Name = "caseStatusDataSource";
			this.caseStatusDataSource.SelectCommand = "spCaseStatus";
			this.caseStatusDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
			this.caseStatusDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@StatusID", System.Data.DbType.String, "= Parameters.StatusID.Value")});
			// 
			// captionConfigurationDataSource
			// 
			this.captionConfigurationDataSource.ProviderName = "System.Data.SqlClient";
			this.captionConfigurationDataSource.Name = "captionConfigurationDataSource";
			this.captionConfigurationDataSource.SelectCommand = "spCaptionConfiguration";
			this.captionConfigurationDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
			this.captionConfigurationDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@Sort", System.Data.DbType.String, "= Parameters.Sort.Value")});
			// 
			// summaryArithmeticDataSource
			// 
			this.summaryArithmeticDataSource.ProviderName = "System.Data.SqlClient";
			this.summaryArithmeticDataSource.Name = "summaryArithmeticDataSource";
			this.summaryArithmeticDataSource.SelectCommand = "spSummaryArithmetic";
			this.summaryArithmeticDataSource.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.StoredProcedure;
			// 
			// TopXPrintersByJobsLayout
			// 
			this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection,
            this.detailSection,
            this.pageFooterSection});
			this.Name = "TopXPrintersByJobs";
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("ShowHeader", Telerik.Reporting.ReportParameterType.Integer, resources.GetObject("resource.Value")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Sort", Telerik.Reporting.ReportParameterType.String, "SortType.Normal"));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Store", Telerik.Reporting.ReportParameterType.Float, resources.GetObject("resource.Value3")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Print", Telerik.Reporting.ReportParameterType.Float, resources.GetObject("resource.Value5")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Copy", Telerik.Reporting.ReportParameterType.Float, resources.GetObject("resource.Value7")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Scan", Telerik.Reporting.ReportParameterType.Float, resources.GetObject("resource.Value9")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Fax", Telerik.Reporting.ReportParameterType.Float, resources.GetObject("resource.Value11")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("SubEntity", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value13")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("StartDateTime", Telerik.Reporting.ReportParameterType.DateTime, resources.GetObject("resource.Value15")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("EndDateTime", Telerik.Reporting.ReportParameterType.DateTime, resources.GetObject("resource.Value17")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("EntityIDs", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value19")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("GroupIDs", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value21")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("CategoryIDs", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value23")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("StatusIDs", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value25")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("ReportGroup", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value27")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("StatusID", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value29")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Language", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value31")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("ReportServer", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value33")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Server", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value35")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Database", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value37")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Username", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value39")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Password", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value41")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("Authentication", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value43")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("VariableValue", Telerik.Reporting.ReportParameterType.String, null));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("SessionID", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value45")));
			this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("IsApplicationReport", Telerik.Reporting.ReportParameterType.String, resources.GetObject("resource.Value47")));
			this.PageSettings.Landscape = true;
			this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Unit.Cm(0.5D), Unit.Cm(0.5D), Unit.Cm(0.5D), Unit.Cm(0.5D));
			this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
			this.Style.BackgroundColor = System.Drawing.Color.White;
			this.Width = Unit.Cm(19.15999984741211D);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
		#region Instance Fields

		/// <summary>
		/// Shared by the table and the graph, so a change to it affects both.
		/// </summary>
		private Telerik.Reporting.SqlDataSource topPrintersDataSource;
		private Telerik.Reporting.SqlDataSource caseStatusDataSource;
		private Telerik.Reporting.SqlDataSource captionConfigurationDataSource;
		private Telerik.Reporting.SqlDataSource summaryArithmeticDataSource;
		private Telerik.Reporting.PageHeaderSection pageHeaderSection;
		private Telerik.Reporting.PictureBox logoPictureBox;
		private Telerik.Reporting.TextBox titleTextBox;
		private Telerik.Reporting.DetailSection detailSection;
		private Telerik.Reporting.Table printersTable;
		private Telerik.Reporting.TextBox volumeTextBox;
		private Telerik.Reporting.TextBox variableValueTextBox;
		private Telerik.Reporting.TextBox categoryTextBox;
		private Telerik.Reporting.TextBox entityCaptionTextBox;
		private Telerik.Reporting.TextBox entityNameTextBox;
		private Telerik.Reporting.TextBox entityIdTextBox;
		private Telerik.Reporting.Graph jobsGraph;
		private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem;
		private Telerik.Reporting.GraphAxis categoryAxis;
		private Telerik.Reporting.GraphAxis valueAxis;
		/// <summary>
		/// Bar heights and bar labels both come from NumberOfJobs; since both axes are hidden, the
		/// labels are the only values shown.
		/// </summary>
		private Telerik.Reporting.BarSeries jobsBarSeries;
		private Telerik.Reporting.PageFooterSection pageFooterSection;
		private Telerik.Reporting.TextBox printedDateTextBox;
		private Telerik.Reporting.TextBox copyrightTextBox;
		private Telerik.Reporting.TextBox pageNumberTextBox;
		#endregion
	}
}
