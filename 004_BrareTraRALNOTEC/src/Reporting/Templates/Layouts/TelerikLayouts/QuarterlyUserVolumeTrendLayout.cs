/*
 * Declares the item fields of a Telerik report layout built on AnalysisReportLayoutBase, and a
 * constructor that calls InitializeComponent when the layout is created. The fields cover SQL data
 * sources, page header, detail and page footer sections, and a bar-series graph with its
 * coordinate system and axes.
 */
using Telerik.Reporting;
using BrareTra.RALNOTEC.Reporting.Infrastructure;
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    /// <summary>
    /// Quarterly User Volume Trend Layout.
    /// </summary>
    public partial class QuarterlyUserVolumeTrendLayout : AnalysisReportLayoutBase
    {
        #region Fields

        /// <summary>
        /// The four SqlDataSource fields are declared with no initializers, so each stays null
        /// unless InitializeComponent assigns it.
        /// </summary>
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.SqlDataSource sqlDataSource2;
        private Telerik.Reporting.SqlDataSource sqlDataSource3;
        private Telerik.Reporting.SqlDataSource sqlDataSource4;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.PictureBox pictureBox1;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// Graph, coordinate system, two axes and bar series are separate fields, one field per
        /// chart element.
        /// </summary>
        private Telerik.Reporting.Graph graph1;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis categoricalAxis1;
        private Telerik.Reporting.GraphAxis numericalAxis1;
        private Telerik.Reporting.BarSeries barSeries1;
        /// <summary>
        /// Page footer section, followed by the footer's three text box fields.
        /// </summary>
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox9;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuarterlyUserVolumeTrendLayout"/> class.
        /// </summary>
        public QuarterlyUserVolumeTrendLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }

        #endregion
    }
}
