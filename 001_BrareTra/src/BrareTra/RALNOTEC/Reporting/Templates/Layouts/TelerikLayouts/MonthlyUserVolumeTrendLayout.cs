/*
 * Declares a Telerik report layout that derives from AnalysisReportLayoutBase and whose
 * constructor runs the designer's InitializeComponent method; it holds fields for SQL data
 * sources, page sections, text boxes and a bar-series graph.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using RALNOTEC.Reporting.Infrastructure;

    using System.ComponentModel;

    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Summary description for MonthlyUserVolumeTrendLayout.
    /// </summary>
    public class MonthlyUserVolumeTrendLayout : AnalysisReportLayoutBase
    {
        /// <summary>
        /// InitializeComponent is the method the Telerik designer regenerates, so calling it here
        /// sets up whatever items it defines whenever the layout is created.
        /// </summary>
        public MonthlyUserVolumeTrendLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Four SqlDataSource fields are declared: one for the report data and three for global
        /// colors, global settings and the user image.
        /// </summary>
        private Telerik.Reporting.SqlDataSource reportDataSource;
        private Telerik.Reporting.SqlDataSource globalColorsDataSource;
        private Telerik.Reporting.SqlDataSource globalSettingsDataSource;
        private Telerik.Reporting.SqlDataSource userImageDataSource;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.DetailSection detailSection;
        /// <summary>
        /// The graph field goes with a Cartesian coordinate system, a category axis, a value axis
        /// and a bar series.
        /// </summary>
        private Telerik.Reporting.Graph volumeGraph;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem;
        private Telerik.Reporting.GraphAxis categoryAxis;
        private Telerik.Reporting.GraphAxis valueAxis;
        private Telerik.Reporting.BarSeries barSeries;
        /// <summary>
        /// The footer fields are a page number, a logo picture box, a render time and a footer
        /// title.
        /// </summary>
        private Telerik.Reporting.PageFooterSection pageFooterSection;
        private Telerik.Reporting.TextBox pageNumberTextBox;
        private Telerik.Reporting.PictureBox logoPictureBox;
        private Telerik.Reporting.TextBox renderTimeTextBox;
        private Telerik.Reporting.TextBox footerTitleTextBox;
    }
}
