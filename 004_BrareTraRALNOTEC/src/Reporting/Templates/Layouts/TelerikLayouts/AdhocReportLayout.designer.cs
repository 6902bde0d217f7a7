namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    partial class AdhocReportLayout
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        internal void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdhocReportLayout));
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule6 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule7 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule8 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule9 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule10 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule11 = new Telerik.Reporting.Drawing.StyleRule();
            this.reportDataSource = new Telerik.Reporting.SqlDataSource();
            this.emptyDataSource = new Telerik.Reporting.SqlDataSource();
            this.parameterDataSource = new Telerik.Reporting.SqlDataSource();
            this.nowDataSource = new Telerik.Reporting.SqlDataSource();
            this.pageHeaderSection = new Telerik.Reporting.PageHeaderSection();
            this.logoPictureBox = new Telerik.Reporting.PictureBox();
            this.detailSection = new Telerik.Reporting.DetailSection();
            this.pageFooterSection = new Telerik.Reporting.PageFooterSection();
            this.pageTextBox = new Telerik.Reporting.TextBox();
            this.footerTextBox = new Telerik.Reporting.TextBox();
            this.dateTimeTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // emptyDataSource
            // 
            this.emptyDataSource.ConnectionString = "PaTaskRunWinServiceDB";
            this.emptyDataSource.Name = "emptyDataSource";
            this.emptyDataSource.SelectCommand = "SELECT     NULL AS Body,  NULL as Name, NULL AS ReportKey,  NULL AS ReportInstanceKey" +
"\r\nWHERE 1=0";
            // 
            // parameterDataSource
            // 
            this.parameterDataSource.ConnectionString = "PaTaskRunWinServiceDB";
            this.parameterDataSource.Name = "parameterDataSource";
            this.parameterDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@RepParam0", System.Data.DbType.Int32, null)});
            this.parameterDataSource.SelectCommand = resources.GetString("parameterDataSource.SelectCommand");
            // 
            // nowDataSource
            // 
            this.nowDataSource.ConnectionString = "PaTaskRunWinServiceDB";
            this.nowDataSource.Name = "nowDataSource";
            this.nowDataSource.Parameters.AddRange(new Telerik.Reporting.SqlDataSourceParameter[] {
            new Telerik.Reporting.SqlDataSourceParameter("@RepParamTime", System.Data.DbType.Int64, null)});
            this.nowDataSource.SelectCommand = "SELECT getdate() now";
            // 
            // pageHeaderSection
            // 
            this.pageHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.3500003814697266);
            this.pageHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageTextBox,
            this.logoPictureBox});
            this.pageHeaderSection.Name = "pageHeaderSection";
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.PageHeaderSection))});
            styleRule1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.65), Telerik.Reporting.Drawing.Unit.Inch(-0.025));
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.6), Telerik.Reporting.Drawing.Unit.Inch(0.4));
            this.logoPictureBox.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.AutoSize;
            this.logoPictureBox.Value = ((object)(resources.GetObject("logoPictureBox.Value")));
            this.logoPictureBox.StyleName = "FileName.PictureBox.RichText";
            // 
            // detailSection
            // 
            this.detailSection.Height = Telerik.Reporting.Drawing.Unit.Inch(8.1000003814697266);
            this.detailSection.Name = "detailSection";
            // 
            // pageFooterSection
            // 
            this.pageFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.3000018596649172);
            this.pageFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.footerTextBox,
            this.dateTimeTextBox});
            this.pageFooterSection.Name = "pageFooterSection";
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.PageFooterSection))});
            styleRule2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule2.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.None;
            styleRule2.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.None;
            styleRule2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.None;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule2});
            // 
            // pageTextBox
            // 
            this.pageTextBox.Format = "{0}";
            this.pageTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.6999998092651367), Telerik.Reporting.Drawing.Unit.Inch(0.050000011920928955));
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.85000002384185791), Telerik.Reporting.Drawing.Unit.Inch(0.19999998807907104));
            this.pageTextBox.Value = "=Page";
            this.pageTextBox.StyleName = "Caption.TextBox.RichText";
            // 
            // footerTextBox
            // 
            this.footerTextBox.Format = resources.GetString("footerTextBox.Format");
            this.footerTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.15000026822089052), Telerik.Reporting.Drawing.Unit.Inch(0.07500024139881134));
            this.footerTextBox.Name = "footerTextBox";
            this.footerTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(5.3499999046325684), Telerik.Reporting.Drawing.Unit.Inch(0.19999998807907104));
            this.footerTextBox.Style.Font.Bold = false;
            this.footerTextBox.StyleName = "Caption.TextBox.RichText";
            // 
            // dateTimeTextBox
            // 
            this.dateTimeTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.4), Telerik.Reporting.Drawing.Unit.Inch(0.025000006312131882));
            this.dateTimeTextBox.Name = "dateTimeTextBox";
            this.dateTimeTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.1999995708465576), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552));
            this.dateTimeTextBox.Value = "{=Now()}";
            this.dateTimeTextBox.StyleName = "Caption.TextBox.RichText";
            // 
            // AdhocReportLayout
            // 
            this.DataSource = this.reportDataSource;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection,
            this.detailSection,
            this.pageFooterSection});
            this.Name = "AdhocReportLayout";
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.5), Telerik.Reporting.Drawing.Unit.Inch(0.5));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Sortings.AddRange(new Telerik.Reporting.Sorting[] {
            new Telerik.Reporting.Sorting("=Fields.ID", Telerik.Reporting.SortDirection.Asc)});
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase))});
            styleRule3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule3.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.None;
            styleRule3.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.None;
            styleRule3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.None;
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule3.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.DescendantSelector(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TableHeader)),
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase))})});
            styleRule4.Style.Color = System.Drawing.Color.White;
            styleRule4.Style.Font.Bold = true;
            styleRule4.Style.Font.Italic = false;
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule4.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.DescendantSelector(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
                        new Telerik.Reporting.Drawing.StyleSelector("Odd Rows")})});
            styleRule5.Style.Color = System.Drawing.Color.Black;
            styleRule5.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            styleRule6.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.DescendantSelector(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
                        new Telerik.Reporting.Drawing.StyleSelector("Even Rows")})});
            styleRule6.Style.Color = System.Drawing.Color.Black;
            styleRule6.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            styleRule7.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.PageHeaderSection))});
            styleRule7.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule8.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextBox))});
            styleRule8.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule9.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption.TextBox.RichText")});
            styleRule9.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule9.Style.Font.Bold = true;
            styleRule9.Style.Font.Name = "Tahoma";
            styleRule9.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule9.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule9.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule9.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            styleRule10.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption.TextBox.RichText"),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.PictureBox))});
            styleRule10.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule11.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Header.TextBox.RichText")});
            styleRule11.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            styleRule11.Style.Color = System.Drawing.Color.White;
            styleRule11.Style.Font.Name = "Tahoma";
            styleRule11.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule3,
            styleRule4,
            styleRule5,
            styleRule6,
            styleRule7,
            styleRule8,
            styleRule9,
            styleRule10,
            styleRule11});
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
        private Telerik.Reporting.SqlDataSource reportDataSource;
        private Telerik.Reporting.SqlDataSource emptyDataSource;
        private Telerik.Reporting.SqlDataSource parameterDataSource;
        private Telerik.Reporting.SqlDataSource nowDataSource;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.DetailSection detailSection;
        private Telerik.Reporting.PageFooterSection pageFooterSection;
        private Telerik.Reporting.TextBox pageTextBox;
        private Telerik.Reporting.TextBox footerTextBox;
        private Telerik.Reporting.TextBox dateTimeTextBox;
    }
}
