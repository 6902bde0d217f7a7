/*
 * Defines a Telerik Reporting layout class that derives from AnalysisReportLayoutBase and keeps
 * its SQL data sources, page sections, text boxes, picture box and bar graph parts as private
 * fields, with construction passing through InitializeComponent.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using System.ComponentModel;
    using System.Drawing.Printing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public class MonthlyPrinterVolumeTrendLayout : BrareTra.RALNOTEC.Reporting.Infrastructure.AnalysisReportLayoutBase
    {
        /// <summary>
        /// Four separate SqlDataSource fields give the report's items distinct queries to bind to.
        /// </summary>
        private SqlDataSource volumeDataSource;
        private SqlDataSource settingsDataSource;
        private SqlDataSource customerDataSource;
        private SqlDataSource graphDataSource;
        private PageHeaderSection pageHeaderSection;
        private TextBox headerTextBox;
        private DetailSection detailSection;
        private PageFooterSection pageFooterSection;
        private TextBox printedTextBox;
        private PictureBox trendPictureBox;
        /// <summary>
        /// The graph's parts go together: the bar series plots into the Cartesian coordinate
        /// system, which uses the two axes below.
        /// </summary>
        private Graph volumeGraph;
        private CartesianCoordinateSystem coordinateSystem;
        private GraphAxis xAxis;
        private GraphAxis yAxis;
        private BarSeries volumeSeries;
        private TextBox dataPointTextBox;
        private TextBox itemTextBox;

        /// <summary>
        /// Report items exist only after InitializeComponent runs.
        /// </summary>
        public MonthlyPrinterVolumeTrendLayout()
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
        }
        #endregion
    }
}
