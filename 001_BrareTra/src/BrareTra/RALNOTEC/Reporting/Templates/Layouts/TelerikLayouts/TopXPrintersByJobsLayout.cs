/*
 * Declares a Telerik Reporting layout, derived from AnalysisReportLayoutBase, whose fields hold
 * four SQL data sources, a page header with a picture and a text box, a detail section with a
 * table and a bar chart, and a page footer with three text boxes. The constructor's only step is a
 * call to InitializeComponent, whose body is empty.
 */
using System.ComponentModel;
using BrareTra.RALNOTEC.Reporting.Infrastructure;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;



using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    public class TopXPrintersByJobsLayout : AnalysisReportLayoutBase
    {
        private SqlDataSource sqlDataSource1;

        private SqlDataSource sqlDataSource2;

        private SqlDataSource sqlDataSource3;

        private SqlDataSource sqlDataSource4;

        private PageHeaderSection pageHeaderSection1;

        private PictureBox pictureBox1;

        private TextBox textBox1;

        private DetailSection detail;

        private Table table1;

        private TextBox textBox6;

        private TextBox textBox7;

        private TextBox textBox8;

        private TextBox textBox9;

        private TextBox textBox10;

        private TextBox textBox11;

        /// <summary>
        /// The bar chart draws its series on a Cartesian coordinate system with a category axis and
        /// a value axis.
        /// </summary>
        private Graph graph1;

        private CartesianCoordinateSystem cartesianCoordinateSystem1;

        private GraphAxis categoryAxis1;

        private GraphAxis valueAxis1;

        private BarSeries barSeries1;

        private PageFooterSection pageFooterSection1;

        private TextBox textBox12;

        /// <summary>
        /// The footer shows the current page number here, next to the powered-by text box.
        /// </summary>
        private TextBox thisPageNumberTextBox;

        private TextBox txtPoweredBy;

        /// <summary>
        /// NoInlining keeps the constructor and InitializeComponent as separate frames in stack
        /// traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TopXPrintersByJobsLayout()
        {
            //
            //Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }
        /// <summary>
        ///Component designer generated code
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
    }
}
