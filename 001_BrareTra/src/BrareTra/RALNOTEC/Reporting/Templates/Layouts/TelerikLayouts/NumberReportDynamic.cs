/*
 * Declares the layout of a Telerik report built on ReportBase: a page header with a text box and a
 * picture, a detail section with two bar graphs on polar coordinate systems plus two tables, a
 * page footer, and two SQL data sources. The fields are only declared here, and the constructor's
 * InitializeComponent call is the one place this code sets them up.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using Telerik.Reporting;

    /// <summary>
    /// Summary description for NumberReport.
    /// </summary>
    public partial class NumberReportDynamic : BrareTra.RALNOTEC.Reporting.Infrastructure.ReportBase
    {
        /// <summary>
        /// Each field is declared without an initializer, so it holds null until
        /// InitializeComponent assigns it.
        /// </summary>
        private PageHeaderSection pageHeaderSection1;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private DetailSection detail;
        private Graph graph1;
        private PolarCoordinateSystem polarCoordinateSystem1;
        private GraphAxis graphAxis1;
        private GraphAxis graphAxis2;
        private BarSeries barSeries1;
        private Graph graph2;
        private PolarCoordinateSystem polarCoordinateSystem2;
        private GraphAxis graphAxis3;
        private GraphAxis graphAxis4;
        private BarSeries barSeries2;
        private Table table1;
        private TextBox textBox2;
        private Table table2;
        private TextBox textBox3;
        private PageFooterSection pageFooterSection1;
        private SqlDataSource sqlDataSource1;
        private SqlDataSource sqlDataSource2;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox textBox6;

        /// <summary>
        /// The constructor does nothing but call InitializeComponent, so every element above stays
        /// null if that call is removed.
        /// </summary>
        public NumberReportDynamic()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
    }
}
