using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.Infrastructure;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
	public partial class Layout5 : BrareTra.RALNOTEC.Reporting.Infrastructure.TelerikCompatibleReport
	{
		#region Component Designer generated code
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.NumericalScale numericalScale2 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.CategoryScale categoryScale2 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.TextBox textBox6;
            Telerik.Reporting.TextBox textBox7;
            Telerik.Reporting.TextBox DestinationDate;
            Telerik.Reporting.TextBox txtPageInfo;
            Telerik.Reporting.TextBox txtCostCenter;
            Telerik.Reporting.TextBox cProject;
            Telerik.Reporting.TextBox txtClientName;
            Telerik.Reporting.TextBox txtTimeZone;
            Telerik.Reporting.TextBox txtConvertTime;
            Telerik.Reporting.TextBox txtCostCenterName;
            Telerik.Reporting.TextBox cProjectValue;
            Telerik.Reporting.ReportParameter reportParameter5 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter7 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter8 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            textBox6 = new Telerik.Reporting.TextBox();
            textBox7 = new Telerik.Reporting.TextBox();
            this.pageHeaderSection2 = new Telerik.Reporting.PageHeaderSection();
            this.txtDateRange = new Telerik.Reporting.TextBox();
            this.txtReportTitle = new Telerik.Reporting.TextBox();
            this.printerSilentAuditReportLogo = new Telerik.Reporting.PictureBox();
            this.detailSection1 = new Telerik.Reporting.DetailSection();
            this.printer = new Telerik.Reporting.Graph();
            this.chartUser = new Telerik.Reporting.Graph();
            this.byPrinterTable = new Telerik.Reporting.Table();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.byUserTable = new Telerik.Reporting.Table();
            this.textBox9 = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtPageNumber = new Telerik.Reporting.TextBox();
            this.txtGenNetPrint = new Telerik.Reporting.TextBox();
            this.theUserData = new Telerik.Reporting.SqlDataSource();
            this.thePrinterSilentData = new Telerik.Reporting.SqlDataSource();
            this.polarCoordinateSystem1 = new Telerik.Reporting.PolarCoordinateSystem();
            this.graphAxis1 = new Telerik.Reporting.GraphAxis();
            this.graphAxis2 = new Telerik.Reporting.GraphAxis();
            this.barSeries1 = new Telerik.Reporting.BarSeries();
            this.polarCoordinateSystem2 = new Telerik.Reporting.PolarCoordinateSystem();
            this.graphAxis3 = new Telerik.Reporting.GraphAxis();
            this.graphAxis4 = new Telerik.Reporting.GraphAxis();
            this.barSeries2 = new Telerik.Reporting.BarSeries();
            DestinationDate = new Telerik.Reporting.TextBox();
            txtPageInfo = new Telerik.Reporting.TextBox();
            txtCostCenter = new Telerik.Reporting.TextBox();
            cProject = new Telerik.Reporting.TextBox();
            txtClientName = new Telerik.Reporting.TextBox();
            txtTimeZone = new Telerik.Reporting.TextBox();
            txtConvertTime = new Telerik.Reporting.TextBox();
            txtCostCenterName = new Telerik.Reporting.TextBox();
            cProjectValue = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeaderSection2
            // 
            this.pageHeaderSection2.Height = Telerik.Reporting.Drawing.Unit.Cm(10.6D);
            this.pageHeaderSection2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtDateRange,
            this.txtReportTitle,
            this.printerSilentAuditReportLogo,
            DestinationDate,
            txtPageInfo,
            txtCostCenter,
            cProject,
            txtClientName,
            txtTimeZone,
            txtConvertTime,
            txtCostCenterName,
            cProjectValue});
            this.pageHeaderSection2.Name = "pageHeaderSection2";
            // 
            // txtDateRange
            // 
            this.txtDateRange.Docking = Telerik.Reporting.DockingStyle.Bottom;
            this.txtDateRange.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(81D));
            this.txtDateRange.Name = "txtDateRange";
            this.txtDateRange.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.txtDateRange.Style.Color = System.Drawing.Color.White;
            this.txtDateRange.Style.Font.Bold = false;
            this.txtDateRange.Style.Font.Name = "Segoe UI";
            this.txtDateRange.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            this.txtDateRange.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.txtDateRange.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.txtDateRange.Value = "Usage from 2005-07-01 12:00:00 to 2015-07-01 12:00:00.";
            // 
            // txtReportTitle
            // 
            this.txtReportTitle.Docking = Telerik.Reporting.DockingStyle.Bottom;
            this.txtReportTitle.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(69D));
            this.txtReportTitle.Name = "txtReportTitle";
            this.txtReportTitle.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(1.7999999523162842D));
            this.txtReportTitle.Style.Color = System.Drawing.Color.White;
            this.txtReportTitle.Style.Font.Bold = true;
            this.txtReportTitle.Style.Font.Name = "Arial";
            this.txtReportTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(21D);
            this.txtReportTitle.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.txtReportTitle.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.txtReportTitle.Value = "=Parameters.reportTitle.Value";
            // 
            // printerSilentAuditReportLogo
            // 
            this.printerSilentAuditReportLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.printerSilentAuditReportLogo.MimeType = "image/png";
            this.printerSilentAuditReportLogo.Name = "printerSilentAuditReportLogo";
            this.printerSilentAuditReportLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(5.4000000953674316D));
            this.printerSilentAuditReportLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.printerSilentAuditReportLogo.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // detailSection1
            // 
            this.detailSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(7.0999999046325684D);
            this.detailSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.printer,
            this.chartUser,
            this.byPrinterTable,
            this.byUserTable});
            this.detailSection1.Name = "detailSection1";
            // 
            // printer
            // 
            graphGroup1.Name = "printerCategoryGroup";
            this.printer.CategoryGroups.Add(graphGroup1);
            this.printer.CoordinateSystems.Add(this.polarCoordinateSystem1);
            this.printer.DataSource = this.thePrinterSilentData;
            this.printer.Legend.Position = Telerik.Reporting.GraphItemPosition.BottomCenter;
            this.printer.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14D), Telerik.Reporting.Drawing.Unit.Mm(1.3D));
            this.printer.Name = "printer";
            this.printer.Series.Add(this.barSeries1);
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.PrinterName"));
            graphGroup2.Name = "printerNameGroup";
            this.printer.SeriesGroups.Add(graphGroup2);
            this.printer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Cm(5.4000000953674316D));
            // 
            // chartUser
            // 
            graphGroup3.Name = "userCategoryGroup";
            this.chartUser.CategoryGroups.Add(graphGroup3);
            this.chartUser.CoordinateSystems.Add(this.polarCoordinateSystem2);
            this.chartUser.DataSource = this.theUserData;
            this.chartUser.Legend.Position = Telerik.Reporting.GraphItemPosition.BottomCenter;
            this.chartUser.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.5D), Telerik.Reporting.Drawing.Unit.Mm(1.3D));
            this.chartUser.Name = "chartUser";
            this.chartUser.Series.Add(this.barSeries2);
            graphGroup4.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.User"));
            graphGroup4.Name = "userGroup";
            this.chartUser.SeriesGroups.Add(graphGroup4);
            this.chartUser.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Cm(5.4000000953674316D));
            // 
            // byPrinterTable
            // 
            this.byPrinterTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(10D)));
            this.byPrinterTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(4D)));
            this.byPrinterTable.Body.SetCellContent(0, 0, this.textBox5);
            tableGroup1.Name = "PrinterName";
            tableGroup1.ReportItem = textBox6;
            this.byPrinterTable.ColumnGroups.Add(tableGroup1);
            this.byPrinterTable.DataSource = this.thePrinterSilentData;
            this.byPrinterTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox5,
            textBox6});
            this.byPrinterTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(9.5000009536743164D), Telerik.Reporting.Drawing.Unit.Mm(1.3D));
            this.byPrinterTable.Name = "byPrinterTable";
            tableGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup2.Name = "printerDetailGroup";
            this.byPrinterTable.RowGroups.Add(tableGroup2);
            this.byPrinterTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(3.7999999523162842D));
            this.byPrinterTable.Style.BackgroundColor = System.Drawing.Color.LightBlue;
            this.byPrinterTable.Style.Font.Name = "Segoe UI";
            this.byPrinterTable.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.75D);
            this.byPrinterTable.Style.Visible = false;
            // 
            // textBox6
            // 
            textBox6.Name = "textBox6";
            textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4D));
            textBox6.Value = "=Parameters.firstGridTitle.Value";
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4D));
            this.textBox5.Value = "=Fields.PrinterName";
            // 
            // byUserTable
            // 
            this.byUserTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(10D)));
            this.byUserTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(4D)));
            this.byUserTable.Body.SetCellContent(0, 0, this.textBox9);
            tableGroup3.Name = "user";
            tableGroup3.ReportItem = textBox7;
            this.byUserTable.ColumnGroups.Add(tableGroup3);
            this.byUserTable.DataSource = this.theUserData;
            this.byUserTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox9,
            textBox7});
            this.byUserTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.5D), Telerik.Reporting.Drawing.Unit.Mm(1.3D));
            this.byUserTable.Name = "byUserTable";
            tableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup4.Name = "userDetailGroup";
            this.byUserTable.RowGroups.Add(tableGroup4);
            this.byUserTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(3.7999999523162842D));
            this.byUserTable.Style.BackgroundColor = System.Drawing.Color.LightBlue;
            this.byUserTable.Style.Font.Name = "Segoe UI";
            this.byUserTable.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.75D);
            this.byUserTable.Style.Visible = false;
            // 
            // textBox7
            // 
            textBox7.Name = "textBox7";
            textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4D));
            textBox7.Value = "=Parameters.secondGridTitle.Value";
            // 
            // textBox9
            // 
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4D));
            this.textBox9.Value = "=Fields.User";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(1.3999998569488525D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtPageNumber,
            this.txtGenNetPrint});
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(1D));
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.39999994635581973D));
            this.txtPageNumber.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(78)))), ((int)(((byte)(59)))));
            this.txtPageNumber.Style.Color = System.Drawing.Color.White;
            this.txtPageNumber.Style.Font.Name = "Arial";
            this.txtPageNumber.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.75D);
            this.txtPageNumber.Style.LineColor = System.Drawing.Color.Transparent;
            this.txtPageNumber.Value = "Page {PageNumber} of {PageCount}";
            // 
            // txtGenNetPrint
            // 
            this.txtGenNetPrint.Docking = Telerik.Reporting.DockingStyle.Top;
            this.txtGenNetPrint.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.txtGenNetPrint.Name = "txtGenNetPrint";
            this.txtGenNetPrint.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.99999994039535522D));
            this.txtGenNetPrint.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(78)))), ((int)(((byte)(59)))));
            this.txtGenNetPrint.Style.Font.Bold = true;
            this.txtGenNetPrint.Style.Font.Italic = true;
            this.txtGenNetPrint.Style.Font.Name = "Segoe UI";
            this.txtGenNetPrint.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.txtGenNetPrint.Value = "BrareTra.RALNOTEC.Reporting.Reports.Strings.pageFooter_report_title";
            // 
            // theUserData
            // 
            this.theUserData.ConnectionString = "PAConnectionString";
            this.theUserData.Name = "theUserData";
            this.theUserData.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@PA_BatchJobList", System.Data.DbType.Object, "=Parameters.PA_BatchJobList.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@user", System.Data.DbType.String, "=Parameters.user.Value")});
            this.theUserData.SelectCommand = "SELECT BatchJobList.* FROM @PA_BatchJobList BatchJobList";
            this.theUserData.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.Text;
            // 
            // thePrinterSilentData
            // 
            this.thePrinterSilentData.ConnectionString = "PAConnectionString";
            this.thePrinterSilentData.Name = "thePrinterSilentData";
            this.thePrinterSilentData.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@PA_BatchJobList", System.Data.DbType.Object, "=Parameters.PA_BatchJobList.Value"),
            new Telerik.Reporting.SqlDataSourceParameter("@user", System.Data.DbType.String, "=Parameters.user.Value")});
            this.thePrinterSilentData.SelectCommand = "SELECT BatchJobList.* FROM @PA_BatchJobList BatchJobList";
            this.thePrinterSilentData.SelectCommandType = Telerik.Reporting.SqlDataSourceCommandType.Text;
            // 
            // polarCoordinateSystem1
            // 
            this.polarCoordinateSystem1.AngularAxis = this.graphAxis1;
            this.polarCoordinateSystem1.Name = "polarCoordinateSystem1";
            this.polarCoordinateSystem1.RadialAxis = this.graphAxis2;
            // 
            // graphAxis1
            // 
            this.graphAxis1.Name = "graphAxis1";
            this.graphAxis1.Scale = numericalScale1;
            // 
            // graphAxis2
            // 
            this.graphAxis2.Name = "graphAxis2";
            this.graphAxis2.Scale = categoryScale1;
            // 
            // barSeries1
            // 
            this.barSeries1.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked100;
            this.barSeries1.CategoryGroup = graphGroup1;
            this.barSeries1.CoordinateSystem = this.polarCoordinateSystem1;
            this.barSeries1.DataPointLabel = "=Sum(Fields.Jobs)";
            this.barSeries1.DataPointLabelAlignment = Telerik.Reporting.BarDataPointLabelAlignment.OutsideColumn;
            this.barSeries1.Name = "barSeries1";
            this.barSeries1.SeriesGroup = graphGroup2;
            this.barSeries1.X = "=Sum(Fields.Jobs)";
            // 
            // polarCoordinateSystem2
            // 
            this.polarCoordinateSystem2.AngularAxis = this.graphAxis3;
            this.polarCoordinateSystem2.Name = "polarCoordinateSystem2";
            this.polarCoordinateSystem2.RadialAxis = this.graphAxis4;
            // 
            // graphAxis3
            // 
            this.graphAxis3.Name = "graphAxis3";
            this.graphAxis3.Scale = numericalScale2;
            // 
            // graphAxis4
            // 
            this.graphAxis4.Name = "graphAxis4";
            this.graphAxis4.Scale = categoryScale2;
            // 
            // barSeries2
            // 
            this.barSeries2.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked100;
            this.barSeries2.CategoryGroup = graphGroup3;
            this.barSeries2.CoordinateSystem = this.polarCoordinateSystem2;
            this.barSeries2.DataPointLabel = "=Sum(Fields.Jobs)";
            this.barSeries2.DataPointLabelAlignment = Telerik.Reporting.BarDataPointLabelAlignment.OutsideColumn;
            this.barSeries2.Name = "barSeries2";
            this.barSeries2.SeriesGroup = graphGroup4;
            this.barSeries2.X = "=Sum(Fields.Jobs)";
            // 
            // DestinationDate
            // 
            DestinationDate.Docking = Telerik.Reporting.DockingStyle.Bottom;
            DestinationDate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(85D));
            DestinationDate.Name = "DestinationDate";
            DestinationDate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            DestinationDate.Style.Color = System.Drawing.Color.White;
            DestinationDate.Style.Font.Bold = false;
            DestinationDate.Style.Font.Name = "Segoe UI";
            DestinationDate.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            DestinationDate.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            DestinationDate.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            DestinationDate.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // txtPageInfo
            // 
            txtPageInfo.KeepTogether = false;
            txtPageInfo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(65D));
            txtPageInfo.Name = "txtPageInfo";
            txtPageInfo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.40000006556510925D));
            txtPageInfo.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(78)))), ((int)(((byte)(59)))));
            txtPageInfo.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(78)))), ((int)(((byte)(59)))));
            txtPageInfo.Style.Font.Name = "Arial";
            txtPageInfo.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.75D);
            txtPageInfo.Style.LineColor = System.Drawing.Color.Transparent;
            txtPageInfo.StyleName = "";
            // 
            // txtCostCenter
            // 
            txtCostCenter.Docking = Telerik.Reporting.DockingStyle.Bottom;
            txtCostCenter.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(93D));
            txtCostCenter.Name = "txtCostCenter";
            txtCostCenter.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            txtCostCenter.Style.Color = System.Drawing.Color.White;
            txtCostCenter.Style.Font.Bold = false;
            txtCostCenter.Style.Font.Name = "Segoe UI";
            txtCostCenter.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            txtCostCenter.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            txtCostCenter.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            txtCostCenter.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // cProject
            // 
            cProject.Docking = Telerik.Reporting.DockingStyle.Bottom;
            cProject.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(89D));
            cProject.Name = "cProject";
            cProject.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            cProject.Style.Color = System.Drawing.Color.White;
            cProject.Style.Font.Bold = false;
            cProject.Style.Font.Name = "Segoe UI";
            cProject.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            cProject.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            cProject.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            cProject.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // txtClientName
            // 
            txtClientName.Docking = Telerik.Reporting.DockingStyle.Bottom;
            txtClientName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(81D));
            txtClientName.Name = "txtClientName";
            txtClientName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            txtClientName.Style.Color = System.Drawing.Color.White;
            txtClientName.Style.Font.Bold = false;
            txtClientName.Style.Font.Name = "Segoe UI";
            txtClientName.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            txtClientName.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            txtClientName.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            txtClientName.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // txtTimeZone
            // 
            txtTimeZone.Docking = Telerik.Reporting.DockingStyle.Bottom;
            txtTimeZone.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(77D));
            txtTimeZone.Name = "txtTimeZone";
            txtTimeZone.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            txtTimeZone.Style.Color = System.Drawing.Color.White;
            txtTimeZone.Style.Font.Bold = false;
            txtTimeZone.Style.Font.Name = "Segoe UI";
            txtTimeZone.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            txtTimeZone.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            txtTimeZone.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            txtTimeZone.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // txtConvertTime
            // 
            txtConvertTime.Docking = Telerik.Reporting.DockingStyle.Bottom;
            txtConvertTime.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(97D));
            txtConvertTime.Name = "txtConvertTime";
            txtConvertTime.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            txtConvertTime.Style.Color = System.Drawing.Color.White;
            txtConvertTime.Style.Font.Bold = false;
            txtConvertTime.Style.Font.Name = "Segoe UI";
            txtConvertTime.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            txtConvertTime.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            txtConvertTime.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            txtConvertTime.Value = " Convert Dates to Local Time of SQL Server";
            // 
            // txtCostCenterName
            // 
            txtCostCenterName.Docking = Telerik.Reporting.DockingStyle.Bottom;
            txtCostCenterName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(105D));
            txtCostCenterName.Name = "txtCostCenterName";
            txtCostCenterName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            txtCostCenterName.Style.Color = System.Drawing.Color.White;
            txtCostCenterName.Style.Font.Bold = false;
            txtCostCenterName.Style.Font.Name = "Segoe UI";
            txtCostCenterName.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            txtCostCenterName.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            txtCostCenterName.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            txtCostCenterName.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // cProjectValue
            // 
            cProjectValue.Docking = Telerik.Reporting.DockingStyle.Bottom;
            cProjectValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(101D));
            cProjectValue.Name = "cProjectValue";
            cProjectValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            cProjectValue.Style.Color = System.Drawing.Color.White;
            cProjectValue.Style.Font.Bold = false;
            cProjectValue.Style.Font.Name = "Segoe UI";
            cProjectValue.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11.25D);
            cProjectValue.Style.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            cProjectValue.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            cProjectValue.Value = "Created on 2015-07-02 07:23:52.";
            // 
            // Layout5
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection2,
            this.detailSection1,
            this.pageFooterSection1});
            this.Name = "Layout5";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            reportParameter5.AllowBlank = true;
            reportParameter5.AllowNull = true;
            reportParameter5.AutoRefresh = true;
            reportParameter5.MultiValue = true;
            reportParameter5.Name = "PA_BatchJobList";
            reportParameter7.AllowBlank = true;
            reportParameter7.AllowNull = true;
            reportParameter7.AutoRefresh = true;
            reportParameter7.MultiValue = true;
            reportParameter7.Name = "user";
            reportParameter8.AllowBlank = true;
            reportParameter8.AutoRefresh = true;
            reportParameter8.MultiValue = true;
            reportParameter8.Name = "chartField";
            reportParameter8.Text = "Chart Type";
            this.ReportParameters.Add(reportParameter5);
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("reportTitle", Telerik.Reporting.ReportParameterType.String, "Print Jobs Distribution"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("reportPagesTitle", Telerik.Reporting.ReportParameterType.String, "Jobs by"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("batchGuid", Telerik.Reporting.ReportParameterType.String, "59b9f406-b642-451b-9466-be6724a5a5e2"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("isServerTime", Telerik.Reporting.ReportParameterType.Boolean, "True"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("isClientTime", Telerik.Reporting.ReportParameterType.Boolean, "False"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("clientTimeBias", Telerik.Reporting.ReportParameterType.Integer));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("chart_or_table", Telerik.Reporting.ReportParameterType.Integer, "2"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("customNoticeNoPrintersFound", Telerik.Reporting.ReportParameterType.String, "BrareTra.RALNOTEC.Reporting.Reports.Strings.customNotice_noPrintersFound"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("customNoticeNoUserFound", Telerik.Reporting.ReportParameterType.String, "BrareTra.RALNOTEC.Reporting.Reports.Strings.customNotice_noUserFound"));
            this.ReportParameters.Add(reportParameter7);
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("dateRange", Telerik.Reporting.ReportParameterType.String));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("titleField", Telerik.Reporting.ReportParameterType.String, "= 'Printer' "));
            this.ReportParameters.Add(reportParameter8);
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("firstGridTitle", Telerik.Reporting.ReportParameterType.String, "Jobs by Printer"));
            this.ReportParameters.Add(new Telerik.Reporting.ReportParameter("secondGridTitle", Telerik.Reporting.ReportParameterType.String, "Jobs by User"));
            this.ReportParameters[0].Visible = false;
            this.ReportParameters[1].Visible = false;
            this.ReportParameters[2].Visible = false;
            this.ReportParameters[3].Visible = false;
            this.ReportParameters[4].Visible = false;
            this.ReportParameters[5].Visible = false;
            this.ReportParameters[6].Visible = false;
            this.ReportParameters[7].Visible = false;
            this.ReportParameters[8].Visible = false;
            this.ReportParameters[9].Visible = false;
            this.ReportParameters[10].Visible = false;
            this.ReportParameters[11].Visible = false;
            this.ReportParameters[12].Visible = false;
            this.ReportParameters[14].Visible = false;
            this.ReportParameters[15].Visible = false;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.ReportItemBase)),
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox)),
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextBox))});
            styleRule1.Style.Color = System.Drawing.Color.White;
            styleRule1.Style.Font.Name = "Segoe UI";
            styleRule1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Shape))});
            styleRule2.Style.LineColor = System.Drawing.Color.White;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TableGroup))});
            styleRule3.Style.Color = System.Drawing.Color.Black;
            styleRule3.Style.LineColor = System.Drawing.Color.Gray;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19.399999618530273D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
		#endregion
	}
}
