using BrareTra.RALNOTEC.Reporting.Infrastructure;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
	/// <summary>
	/// Summary description for BWPrintingBreakdownLayout.
	/// </summary>
	public partial class BWPrintingBreakdownLayout : AnalysisReportLayoutBase
	{
		#region Fields

		/// <summary>
		/// Two separate data sources back this layout, each feeding its own chart and table, so
		/// renaming or dropping one breaks the designer bindings set up in InitializeComponent.
		/// </summary>
		private SqlDataSource sqlDataSource1;
		private SqlDataSource sqlDataSource2;
		private PageHeaderSection pageHeaderSection1;
		private PictureBox pictureBox1;
		private DetailSection detailSection1;
		private Graph graph1;
		/// <summary>
		/// Bar series are plotted on polar coordinate systems, so each graph's two axes are angular
		/// and radial rather than X and Y.
		/// </summary>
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
		private TextBox textBox1;
		private Table table2;
		private TextBox textBox2;
		private PageFooterSection pageFooterSection1;
		private TextBox textBox3;
		private TextBox textBox4;
		private TextBox textBox5;
		private TextBox textBox6;
		private Panel panel1;
		private Panel panel2;
		
		// NOTE: The following variable is a temporary hack to fix the report client issue. It stores a static reference to the instance of the
		// generated report most recently created. This avoids an issue in the report client whereby the client doesn't return a reference to the report.
		internal static BWPrintingBreakdownLayout lastInstance;
		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// The constructor only builds the designer layout; all data comes from the two queries at
		/// render time.
		/// </summary>
		public BWPrintingBreakdownLayout()
		{
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
		}
        #endregion
	}
}
