/*
 * Defines a Telerik Reporting layout derived from AnalysisReportLayoutBase, whose fields hold its
 * report items: four SQL data sources, page header and footer sections, a detail section, two
 * panels, two tables with their text boxes, and two bar-series graphs on Cartesian coordinate
 * systems. The constructor runs InitializeComponent before it returns.
 */
using BrareTra.RALNOTEC.Reporting.Infrastructure;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    public partial class TopXUsersCostAndVolumeLayout : AnalysisReportLayoutBase
    {
        /// <summary>
        /// The four SqlDataSource fields are separate objects, so different report items can be
        /// bound to different queries.
        /// </summary>
        private SqlDataSource sqlDataSource1;
        private SqlDataSource sqlDataSource2;
        private SqlDataSource sqlDataSource3;
        private SqlDataSource sqlDataSource4;
        private PageHeaderSection pageHeaderSection1;
        private TextBox textBox1;
        private DetailSection detail;
        private Panel panel1;
        private TextBox textBox2;
        private Table table1;
        private TextBox textBox3;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox9;
        private TextBox textBox10;
        private Panel panel2;
        private TextBox textBox11;
        private Table table2;
        private TextBox textBox12;
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox16;
        private TextBox textBox17;
        private TextBox textBox18;
        private TextBox textBox19;
        /// <summary>
        /// Each graph has its own CartesianCoordinateSystem, two GraphAxis fields and one
        /// BarSeries; graph2 repeats this set with its own fields.
        /// </summary>
        private Graph graph1;
        private CartesianCoordinateSystem cartesianCoordinateSystem1;
        private GraphAxis graphAxis1;
        private GraphAxis graphAxis2;
        private BarSeries barSeries1;
        private PageFooterSection pageFooterSection1;
        private TextBox textBox20;
        private PictureBox pictureBox1;
        private Graph graph2;
        private CartesianCoordinateSystem cartesianCoordinateSystem2;
        private GraphAxis graphAxis3;
        private GraphAxis graphAxis4;
        private BarSeries barSeries2;
        private TextBox textBox21;
        private TextBox textBox22;

        public TopXUsersCostAndVolumeLayout()
        {
            // Until this call, every field above still holds null, the default for reference
            // fields with no initializer.
            InitializeComponent();
        }
    }
}
