/*
 * Declares a Telerik report layout, built on AnalysisReportLayoutBase, with four SQL data sources,
 * a page header with a title text box, a detail section holding a bar-series graph on a Cartesian
 * coordinate system with two axes, and a page footer with three text boxes and a picture box. The
 * constructor calls InitializeComponent, then ConfigureComponent.
 */
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
	/// <summary>
	/// Summary description for QuarterlyPrinterVolumeTrendLayout.
	/// </summary>
	public partial class QuarterlyPrinterVolumeTrendLayout : BrareTra.RALNOTEC.Reporting.Infrastructure.AnalysisReportLayoutBase
	{
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.SqlDataSource sqlDataSource2;
        private Telerik.Reporting.SqlDataSource sqlDataSource3;
        private Telerik.Reporting.SqlDataSource sqlDataSource4;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.DetailSection detailSection1;
        /// <summary>
        /// The graph, its coordinate system, both axes and the bar series are kept as separate
        /// fields, so each can be reached on its own.
        /// </summary>
        private Telerik.Reporting.Graph graph1;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis graphAxis1;
        private Telerik.Reporting.GraphAxis graphAxis2;
        private Telerik.Reporting.BarSeries barSeries1;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox footerTextBox1;
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.TextBox footerTextBox2;
        private Telerik.Reporting.TextBox footerTextBox3;

        public QuarterlyPrinterVolumeTrendLayout()
		{
			//
			// Required for telerik Reporting designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent, so it sees the layout once designer setup has
            // finished.
            ConfigureComponent();
		}
    }
}
