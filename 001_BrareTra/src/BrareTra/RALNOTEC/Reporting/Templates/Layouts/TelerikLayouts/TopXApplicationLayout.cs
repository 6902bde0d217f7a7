/*
 * Declares a Telerik report layout on top of AnalysisReportLayoutBase; its fields hold report
 * items of several kinds (SQL data sources, page header, detail and footer sections, a table, text
 * boxes, a picture box and a bar chart), and its constructor calls InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using BrareTra.RALNOTEC.Reporting.Infrastructure;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    /// <summary>
    /// Top X Application analysis report layout
    /// </summary>
    public class TopXApplicationLayout : AnalysisReportLayoutBase
    {
        /// <summary>
        /// Two separate SQL data sources are declared, so different report items can each draw
        /// their rows from their own query.
        /// </summary>
        private SqlDataSource applicationSource;
        private SqlDataSource dataSource;
        private PageHeaderSection pageHeaderSection;
        private TextBox textBox9;
        private DetailSection detailSection;
        private Table table1;
        private TextBox textBox11;
        private TextBox textBox18;
        private TextBox textBox36;
        private TextBox textBox37;
        private TextBox textBox38;
        private TextBox textBox39;
        private TextBox textBox40;
        private TextBox textBox41;
        private TextBox textBox42;
        private TextBox textBox43;
        private TextBox textBox44;
        private TextBox textBox45;
        /// <summary>
        /// A Telerik Graph plots its series on a coordinate system, and the following fields hold
        /// that Cartesian system, its two axes and one bar series.
        /// </summary>
        private Graph Chart;
        private CartesianCoordinateSystem xySystem;
        private GraphAxis xAxis;
        private GraphAxis yAxis;
        private BarSeries pagesSeries;
        private PageFooterSection pageFooterSection;
        private PictureBox asd;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox10;
        #region Constructor

        /// <summary>
        /// Designer support relies on InitializeComponent being called from the constructor.
        /// </summary>
        public TopXApplicationLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
