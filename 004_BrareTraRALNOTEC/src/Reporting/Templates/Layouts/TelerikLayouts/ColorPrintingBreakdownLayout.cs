/*
 * Declares a Telerik report layout built on AnalysisReportLayoutBase: a page header with a title
 * and logo, a detail section holding two graphs and two tables, a footer of three text boxes, and
 * two SQL data sources. The constructor only runs InitializeComponent, through which these items
 * are built.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Color printing breakdown report layout.
    /// </summary>
    public partial class ColorPrintingBreakdownLayout : BrareTra.RALNOTEC.Reporting.Infrastructure.AnalysisReportLayoutBase
    {
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.DetailSection detailSection;
        /// <summary>
        /// Each graph pairs its own polar coordinate system, X and Y axes and one bar series, so
        /// its bars are plotted by angle and radius rather than upright.
        /// </summary>
        private Telerik.Reporting.Graph firstGraph;
        private Telerik.Reporting.PolarCoordinateSystem firstPolarCoordinateSystem;
        private Telerik.Reporting.GraphAxis firstGraphAxisX;
        private Telerik.Reporting.GraphAxis firstGraphAxisY;
        private Telerik.Reporting.BarSeries firstBarSeries;
        private Telerik.Reporting.Graph secondGraph;
        private Telerik.Reporting.PolarCoordinateSystem secondPolarCoordinateSystem;
        private Telerik.Reporting.GraphAxis secondGraphAxisX;
        private Telerik.Reporting.GraphAxis secondGraphAxisY;
        private Telerik.Reporting.BarSeries secondBarSeries;
        private Telerik.Reporting.Table firstTable;
        private Telerik.Reporting.TextBox firstTableTextBox;
        private Telerik.Reporting.Table secondTable;
        private Telerik.Reporting.TextBox secondTableTextBox;
        private Telerik.Reporting.PageFooterSection pageFooterSection;
        private Telerik.Reporting.SqlDataSource firstSqlDataSource;
        private Telerik.Reporting.SqlDataSource secondSqlDataSource;
        private Telerik.Reporting.TextBox firstFooterTextBox;
        private Telerik.Reporting.TextBox secondFooterTextBox;
        private Telerik.Reporting.TextBox thirdFooterTextBox;

        /// <summary>
        /// The fields start as null, so any setup that touches them has to follow the
        /// InitializeComponent call.
        /// </summary>
        public ColorPrintingBreakdownLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }
    }
}
