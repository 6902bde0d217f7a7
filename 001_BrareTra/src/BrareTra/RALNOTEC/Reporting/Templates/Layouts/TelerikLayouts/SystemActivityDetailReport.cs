/*
 * Builds a Telerik report layout that calls a stored procedure through a SQL data source and
 * prints one two-row table per returned record in the detail section. The procedure gets its
 * dates, user or group, printer or group, tag lists, time zone offset, user-mapping flag and page
 * multiplier from report parameters. The page header holds a logo, fixed titles and a small
 * summary table. InitializeComponent, which the constructor calls, creates every item, parameter
 * and style rule.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using System.Drawing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;


    /// <summary>
    /// Summary description for SystemActivityDetailReport.
    /// </summary>
    public partial class SystemActivityDetailReport : BrareTra.RALNOTEC.Reporting.Infrastructure.BrareTraReport
    {
        private Telerik.Reporting.SqlDataSource DataSource1;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportFooterSection reportFooter;
        private Telerik.Reporting.SqlDataSource GetDailyHardDiskActivityPage;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PictureBox pictureBoxLogo;
        private Telerik.Reporting.TextBox txtReportTitle;
        private Telerik.Reporting.TextBox txtSubTitle;
        /// <summary>
        /// Three-by-three grid in the page header, whose third row is txtFilters spanning all three
        /// columns.
        /// </summary>
        private Telerik.Reporting.Table table;
        private Telerik.Reporting.TextBox txtReportName;
        private Telerik.Reporting.TextBox txtDate;
        private Telerik.Reporting.TextBox txtMessage;
        private Telerik.Reporting.TextBox txtRecFrom;
        private Telerik.Reporting.TextBox txtResultCount;
        private Telerik.Reporting.TextBox txtPages;
        private Telerik.Reporting.TextBox txtFilters;
        private Telerik.Reporting.TextBox txtDomain;
        private Telerik.Reporting.Panel panel;
        /// <summary>
        /// Two rows by five columns of record fields, placed inside panel in the detail section.
        /// </summary>
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox txtUser;
        private Telerik.Reporting.TextBox txtJobDate;
        private Telerik.Reporting.TextBox txtJobTime;
        private Telerik.Reporting.TextBox txtJobHostHeader;
        private Telerik.Reporting.TextBox txtDiskSpaceUsed;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox txtDiskSpaceFree;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox txtAudits;
        private Telerik.Reporting.TextBox txtFineUsed;
        private Telerik.Reporting.TextBox txtFineCounted;
        private Telerik.Reporting.TextBox txtFineUncounted;
        private Telerik.Reporting.TextBox textBox9;

        public SystemActivityDetailReport()
        {
            this.InitializeComponent();
        }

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
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule6 = new Telerik.Reporting.Drawing.StyleRule();
            this.DataSource1 = new Telerik.Reporting.SqlDataSource();
            this.detail = new Telerik.Reporting.DetailSection();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.reportFooter = new Telerik.Reporting.ReportFooterSection();
            this.GetDailyHardDiskActivityPage = new Telerik.Reporting.SqlDataSource();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.pictureBoxLogo = new Telerik.Reporting.PictureBox();
            this.txtReportTitle = new Telerik.Reporting.TextBox();
            this.txtSubTitle = new Telerik.Reporting.TextBox();
            this.table = new Telerik.Reporting.Table();
            this.txtReportName = new Telerik.Reporting.TextBox();
            this.txtDate = new Telerik.Reporting.TextBox();
            this.txtMessage = new Telerik.Reporting.TextBox();
            this.txtRecFrom = new Telerik.Reporting.TextBox();
            this.txtResultCount = new Telerik.Reporting.TextBox();
            this.txtPages = new Telerik.Reporting.TextBox();
            this.txtFilters = new Telerik.Reporting.TextBox();
            this.txtDomain = new Telerik.Reporting.TextBox();
            this.panel = new Telerik.Reporting.Panel();
            this.table1 = new Telerik.Reporting.Table();
            this.txtUser = new Telerik.Reporting.TextBox();
            this.txtJobDate = new Telerik.Reporting.TextBox();
            this.txtJobTime = new Telerik.Reporting.TextBox();
            this.txtJobHostHeader = new Telerik.Reporting.TextBox();
            this.txtDiskSpaceUsed = new Telerik.Reporting.TextBox();
            this.textBox12 = new Telerik.Reporting.TextBox();
            this.txtDiskSpaceFree = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.txtAudits = new Telerik.Reporting.TextBox();
            this.txtFineUsed = new Telerik.Reporting.TextBox();
            this.txtFineCounted = new Telerik.Reporting.TextBox();
            this.txtFineUncounted = new Telerik.Reporting.TextBox();
            this.textBox9 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.table1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DataSource1
            // 
            this.DataSource1.ConnectionString = "server={Server};user id={SqlUser};password={SqlPassword};persistsecurityinfo=Fals" +
                "e;connect timeout=3000000;database={ReportingDatabase}";
            this.DataSource1.Name = "DataSource1";
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@StartDate", System.Data.DbType.DateTime, "=Parameters.StartDate.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@FinishDate", System.Data.DbType.DateTime, "=Parameters.EndDate.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@Users", System.Data.DbType.String, "= iif(Parameters.UserSelectionType.Value == 1, Parameters.Users.Value, Parameter" +
                        "s.Groups.Value)"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@Printers", System.Data.DbType.String, "=iif(Parameters.PrinterSelectionType.Value == 1, Parameters.Printers.Value, Par" +
                        "ameters.PrinterGroups.Value)"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@LocationTagXML", System.Data.DbType.String, "=Parameters.LocationTagIDs.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@UserTagXML", System.Data.DbType.String, "=Parameters.UserTagIDs.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@TimeZoneOffset", System.Data.DbType.Int32, "=Parameters.TimeZoneOffset.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@MapUserToPrintJob", System.Data.DbType.Boolean, "=Parameters.MapUserToPrintJob.Value"));
            this.DataSource1.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@PageCountMultiplier", System.Data.DbType.Double, "=Parameters.PageMulti.Value"));
            this.DataSource1.SelectCommand = "CALL [dbo].[{StoredProcedureName}] (@StartDate, @FinishDate, @Users, @Printers, " +
                "@LocationTagXML, @UserTagXML, @TimeZoneOffset, @MapUserToPrintJob, @PageCountMul" +
                "tiplier);";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(11.1D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.panel});
            this.detail.Name = "detail";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(4.2D);
            this.pageFooter.Name = "pageFooter";
            // 
            // reportFooter
            // 
            this.reportFooter.Name = "reportFooter";
            // 
            // GetDailyHardDiskActivityPage
            // 
            this.GetDailyHardDiskActivityPage.ConnectionString = "server={Server};user id={SqlUser};password={SqlPassword};persistsecurityinfo=Fals" +
                "e;connect timeout=3000000;database={ReportingDatabase}";
            this.GetDailyHardDiskActivityPage.Name = "GetDailyHardDiskActivityPage";
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@StartDate", System.Data.DbType.DateTime, "=Parameters.StartDate.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@FinishDate", System.Data.DbType.DateTime, "=Parameters.EndDate.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@Users", System.Data.DbType.String, "= iif(Parameters.UserSelectionType.Value == 1, Parameters.Users.Value, Parameter" +
                        "s.Groups.Value)"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@Printers", System.Data.DbType.String, "=iif(Parameters.PrinterSelectionType.Value == 1, Parameters.Printers.Value, Par" +
                        "ameters.PrinterGroups.Value)"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@LocationTagXML", System.Data.DbType.String, "=Parameters.LocationTagIDs.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@UserTagXML", System.Data.DbType.String, "=Parameters.UserTagIDs.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@TimeZoneOffset", System.Data.DbType.Int32, "=Parameters.TimeZoneOffset.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@MapUserToPrintJob", System.Data.DbType.Boolean, "=Parameters.MapUserToPrintJob.Value"));
            this.GetDailyHardDiskActivityPage.Parameters.Add(new Telerik.Reporting.SqlDataSourceParameter("@PageCountMultiplier", System.Data.DbType.Double, "=Parameters.PageMulti.Value"));
            this.GetDailyHardDiskActivityPage.SelectCommand = "CALL [dbo].[{StoredProcedureName}] (@StartDate, @FinishDate, @Users, @Printers, " +
                "@LocationTagXML, @UserTagXML, @TimeZoneOffset, @MapUserToPrintJob, @PageCountMul" +
                "tiplier);";
            // 
            // pageHeader
            // 
            this.pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(3.3D);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pictureBoxLogo,
            this.txtReportTitle,
            this.txtSubTitle,
            this.table});
            this.pageHeader.Name = "pageHeader";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.MimeType = "image/png";
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            // 
            // txtReportTitle
            // 
            this.txtReportTitle.Name = "txtReportTitle";
            this.txtReportTitle.Style.Font.Name = "Tahoma";
            this.txtReportTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtReportTitle.Style.Font.Strikethrough = false;
            this.txtReportTitle.Style.Font.Underline = false;
            this.txtReportTitle.Value = "System Activity Detail";
            // 
            // txtSubTitle
            // 
            this.txtSubTitle.Name = "txtSubTitle";
            this.txtSubTitle.Style.Font.Name = "Tahoma";
            this.txtSubTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.txtSubTitle.Style.Font.Strikethrough = false;
            this.txtSubTitle.Style.Font.Underline = false;
            this.txtSubTitle.Value = "MyOwner";
            // 
            // table
            // 
            this.table.Body.SetCellContent(0, 0, this.txtReportName);
            this.table.Body.SetCellContent(0, 1, this.txtDate);
            this.table.Body.SetCellContent(0, 2, this.txtMessage);
            this.table.Body.SetCellContent(1, 0, this.txtRecFrom);
            this.table.Body.SetCellContent(1, 1, this.txtResultCount);
            this.table.Body.SetCellContent(1, 2, this.txtPages);
            this.table.Body.SetCellContent(2, 0, this.txtFilters, 1, 3);
            tableGroup1.Name = "TableGroup";
            tableGroup2.Name = "TableGroup1";
            tableGroup3.Name = "TableGroup2";
            this.table.ColumnGroups.Add(tableGroup1);
            this.table.ColumnGroups.Add(tableGroup2);
            this.table.ColumnGroups.Add(tableGroup3);
            this.table.Name = "table";
            tableGroup4.Name = "TableGroup3";
            tableGroup5.Name = "TableGroup4";
            tableGroup6.Name = "TableGroup5";
            this.table.RowGroups.Add(tableGroup4);
            this.table.RowGroups.Add(tableGroup5);
            this.table.RowGroups.Add(tableGroup6);
            this.table.Style.Font.Name = "Tahoma";
            this.table.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.table.Style.Font.Strikethrough = false;
            this.table.Style.Font.Underline = false;
            // 
            // txtReportName
            // 
            this.txtReportName.Name = "txtReportName";
            this.txtReportName.Value = "= Fields.ReportTitle + \" \" + Fields.ReportTimestamp";
            this.txtReportName.Visible = false;
            // 
            // txtDate
            // 
            this.txtDate.CanShrink = true;
            this.txtDate.Name = "txtDate";
            this.txtDate.Value = "";
            // 
            // txtMessage
            // 
            this.txtMessage.CanShrink = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Value = "";
            // 
            // txtRecFrom
            // 
            this.txtRecFrom.CanShrink = true;
            this.txtRecFrom.Name = "txtRecFrom";
            this.txtRecFrom.Value = "";
            this.txtRecFrom.Visible = false;
            // 
            // txtResultCount
            // 
            this.txtResultCount.CanShrink = true;
            this.txtResultCount.Name = "txtResultCount";
            this.txtResultCount.Value = "";
            // 
            // txtPages
            // 
            this.txtPages.CanShrink = true;
            this.txtPages.Name = "txtPages";
            this.txtPages.Value = "";
            // 
            // txtFilters
            // 
            this.txtFilters.CanShrink = true;
            this.txtFilters.Name = "txtFilters";
            this.txtFilters.Value = "";
            this.txtFilters.Visible = false;
            // 
            // txtDomain
            // 
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Value = "= Fields.Domain";
            // 
            // txtUser
            // 
            this.txtUser.Name = "txtUser";
            this.txtUser.Value = "= Fields.UserName";
            // 
            // txtJobDate
            // 
            this.txtJobDate.Name = "txtJobDate";
            this.txtJobDate.Value = "= Fields.JobDate_Formatted";
            // 
            // txtJobTime
            // 
            this.txtJobTime.Name = "txtJobTime";
            this.txtJobTime.Value = "= Fields.JobTime_Formatted";
            // 
            // txtJobHostHeader
            // 
            this.txtJobHostHeader.Name = "txtJobHostHeader";
            this.txtJobHostHeader.Value = "= Fields.JobHostHeading";
            // 
            // txtDiskSpaceUsed
            // 
            this.txtDiskSpaceUsed.Name = "txtDiskSpaceUsed";
            this.txtDiskSpaceUsed.Value = "= Fields.DiskSpaceConsumed";
            // 
            // textBox12
            // 
            this.textBox12.Name = "textBox12";
            // 
            // txtDiskSpaceFree
            // 
            this.txtDiskSpaceFree.Name = "txtDiskSpaceFree";
            this.txtDiskSpaceFree.Value = "= Fields.DiskSpaceRemaining";
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            // 
            // textBox6
            // 
            this.textBox6.Name = "textBox6";
            // 
            // txtAudits
            // 
            this.txtAudits.Name = "txtAudits";
            // 
            // txtFineUsed
            // 
            this.txtFineUsed.Name = "txtFineUsed";
            this.txtFineUsed.Value = "= Fields.FineUsed";
            // 
            // txtFineCounted
            // 
            this.txtFineCounted.Name = "txtFineCounted";
            this.txtFineCounted.Value = "= Fields.FineCounted";
            // 
            // txtFineUncounted
            // 
            this.txtFineUncounted.Name = "txtFineUncounted";
            this.txtFineUncounted.Value = "= Fields.FineUncounted";
            // 
            // textBox9
            // 
            this.textBox9.Name = "textBox9";
            // 
            // panel
            // 
            this.panel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.table1});
            this.panel.Name = "panel";
            // 
            // table1
            // 
            this.table1.Body.SetCellContent(0, 0, this.txtDomain);
            this.table1.Body.SetCellContent(0, 1, this.txtUser);
            this.table1.Body.SetCellContent(0, 2, this.txtJobDate);
            this.table1.Body.SetCellContent(0, 3, this.txtJobTime);
            this.table1.Body.SetCellContent(0, 4, this.txtJobHostHeader);
            this.table1.Body.SetCellContent(1, 0, this.txtDiskSpaceUsed);
            this.table1.Body.SetCellContent(1, 1, this.txtDiskSpaceFree);
            this.table1.Body.SetCellContent(1, 2, this.txtFineUsed);
            this.table1.Body.SetCellContent(1, 3, this.txtFineCounted);
            this.table1.Body.SetCellContent(1, 4, this.txtFineUncounted);
            tableGroup7.Name = "detailTableGroup";
            tableGroup8.Name = "detailTableGroup1";
            tableGroup9.Name = "detailTableGroup2";
            tableGroup10.Name = "detailTableGroup3";
            tableGroup11.Name = "detailTableGroup4";
            this.table1.ColumnGroups.Add(tableGroup7);
            this.table1.ColumnGroups.Add(tableGroup8);
            this.table1.ColumnGroups.Add(tableGroup9);
            this.table1.ColumnGroups.Add(tableGroup10);
            this.table1.ColumnGroups.Add(tableGroup11);
            this.table1.Name = "table1";
            // 
            // detailTableGroup7
            // 
            tableGroup12.Name = "detailTableGroup7";
            // 
            // detailTableGroup8
            // 
            tableGroup13.Name = "detailTableGroup8";
            this.table1.RowGroups.Add(tableGroup12);
            this.table1.RowGroups.Add(tableGroup13);
            // 
            // SystemActivityDetailReport
            // 
            this.DataSource = this.DataSource1;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail,
            this.pageFooter,
            this.reportFooter,
            this.pageHeader});
            this.Name = "DailyHardDiskActivityDetail";
            reportParameter1.Name = "Domain";
            reportParameter2.Name = "FilterField";
            reportParameter2.Type = Telerik.Reporting.ReportParameterType.String;
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Panel))});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Name = "Segoe UI";
            styleRule1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(6.75D);
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table))});
            styleRule2.Style.BorderColor.Default = System.Drawing.Color.Black;
            styleRule2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            styleRule2.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(2D);
            styleRule2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(2D);
            styleRule2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(2D);
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Shape))});
            styleRule3.Style.BorderColor.Default = System.Drawing.Color.Black;
            styleRule3.Style.BorderColor.Left = System.Drawing.Color.Black;
            styleRule3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(3D);
            styleRule3.Style.BorderWidth.Left = Telerik.Reporting.Drawing.Unit.Pixel(3D);
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Shape))});
            styleRule4.Style.BorderColor.Left = System.Drawing.Color.White;
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase))});
            styleRule5.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule6.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.StyleSelector("Sign")});
            styleRule6.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule6.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule6.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule6.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule6.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4,
            styleRule5,
            styleRule6});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19.15D);
            ((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.table1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
