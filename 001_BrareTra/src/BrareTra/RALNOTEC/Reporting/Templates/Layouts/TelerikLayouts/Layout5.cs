/*
 * Declares the controls of a Telerik report whose layout is built by InitializeComponent in the
 * partial class's designer file. The constructor calls InitializeComponent, which creates these
 * fields and wires them into a header, detail and footer section. Two SQL data sources each feed
 * one polar bar graph and one hidden table.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.Infrastructure;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    public partial class Layout5 : BrareTra.RALNOTEC.Reporting.Infrastructure.TelerikCompatibleReport
    {
        /// <summary>
        /// Every field below stays null until InitializeComponent runs, so it must be called before
        /// anything touches them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Layout5()
        {
            //Required for telerik Reporting designer support
            InitializeComponent();
        }

        #region Component Designer generated code

	    private Telerik.Reporting.PageHeaderSection pageHeaderSection2;
	    private Telerik.Reporting.DetailSection detailSection1;
	    private Telerik.Reporting.PageFooterSection pageFooterSection1;
	    /// <summary>
	    /// Feeds chartUser and byUserTable, which group rows by Fields.User.
	    /// </summary>
	    private Telerik.Reporting.SqlDataSource theUserData;
	    private Telerik.Reporting.TextBox txtDateRange;
		private Telerik.Reporting.TextBox txtReportTitle;
		private Telerik.Reporting.PictureBox printerSilentAuditReportLogo;
		/// <summary>
		/// Groups series by Fields.PrinterName; each bar is Sum(Fields.Jobs), stacked to 100%.
		/// </summary>
		private Telerik.Reporting.Graph printer;
		private Telerik.Reporting.PolarCoordinateSystem polarCoordinateSystem1;
		private Telerik.Reporting.GraphAxis graphAxis1;
		private Telerik.Reporting.GraphAxis graphAxis2;
		private Telerik.Reporting.BarSeries barSeries1;
		private Telerik.Reporting.Graph chartUser;
		private Telerik.Reporting.PolarCoordinateSystem polarCoordinateSystem2;
		private Telerik.Reporting.GraphAxis graphAxis3;
		private Telerik.Reporting.GraphAxis graphAxis4;
		private Telerik.Reporting.BarSeries barSeries2;
		private Telerik.Reporting.Table byPrinterTable;
		private Telerik.Reporting.TextBox textBox5;
		private Telerik.Reporting.Table byUserTable;
		private Telerik.Reporting.TextBox textBox9;
		private Telerik.Reporting.TextBox txtPageNumber;
		private Telerik.Reporting.TextBox txtGenNetPrint;
		/// <summary>
		/// Runs the same query as theUserData, but feeds the printer graph and byPrinterTable.
		/// </summary>
		private Telerik.Reporting.SqlDataSource thePrinterSilentData;

        #endregion
    }
}
