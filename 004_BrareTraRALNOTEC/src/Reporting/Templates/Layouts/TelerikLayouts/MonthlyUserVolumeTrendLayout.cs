/*
 * Declares a Telerik Reporting layout based on AnalysisReportLayoutBase, holding SQL data sources,
 * header, detail and footer sections, and a bar chart; the constructor builds it through
 * InitializeComponent.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    #region Imports

    using BrareTra.RALNOTEC.Reporting.Infrastructure;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;


    #endregion

    /// <summary>
    /// MonthlyUserVolumeTrendLayout report layout
    /// </summary>
    public partial class MonthlyUserVolumeTrendLayout : AnalysisReportLayoutBase
    {
        #region Fields
        /// <summary>
        /// Four SQL data sources are declared in this class.
        /// </summary>
        private SqlDataSource sqlDataSource1;
        private SqlDataSource sqlDataSource2;
        private SqlDataSource sqlDataSource3;
        private SqlDataSource sqlDataSource4;
        private PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox textBox1;
        private DetailSection detailSection1;
        /// <summary>
        /// The graph is drawn on a Cartesian coordinate system with two axes and a single bar
        /// series.
        /// </summary>
        private Graph graph1;
        private CartesianCoordinateSystem cartesianCoordinateSystem1;
        private GraphAxis graphAxis1;
        private GraphAxis graphAxis2;
        private BarSeries barSeries1;
        /// <summary>
        /// The footer holds text boxes and a picture box.
        /// </summary>
        private PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.PictureBox pictureBox1;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox4;
        #endregion

        #region Constructors
        /// <summary>
        /// All setup runs inside InitializeComponent; the constructor adds no other logic.
        /// </summary>
        public MonthlyUserVolumeTrendLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
        #endregion
    }
}
