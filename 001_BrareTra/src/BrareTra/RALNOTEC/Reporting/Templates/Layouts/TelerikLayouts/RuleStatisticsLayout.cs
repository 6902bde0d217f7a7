using System.ComponentModel;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    /// <summary>
    /// Summary description for RuleStatisticsLayout.
    /// </summary>
    public class RuleStatisticsLayout : BrareTra.RALNOTEC.Reporting.Infrastructure.AnalysisReportLayoutBase
    {
        /// <summary>
        /// Data source the report reads its rule statistics from.
        /// </summary>
        Telerik.Reporting.SqlDataSource sqlDataSource1;
        /// <summary>
        /// Page header members: two text boxes for the title and location line, and a picture box
        /// for the logo.
        /// </summary>
        Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        Telerik.Reporting.TextBox textBox1;
        Telerik.Reporting.TextBox textBox2;
        Telerik.Reporting.PictureBox pictureBox2;
        Telerik.Reporting.DetailSection detailSection1;
        Telerik.Reporting.PageFooterSection pageFooterSection1;
        /// <summary>
        /// Table in the detail section that holds the labelled values. The text boxes declared
        /// after it belong to that table layout.
        /// </summary>
        Telerik.Reporting.Table table1;
        Telerik.Reporting.TextBox textBox12;
        Telerik.Reporting.TextBox textBox13;
        Telerik.Reporting.TextBox textBox14;
        Telerik.Reporting.TextBox textBox15;
        Telerik.Reporting.TextBox textBox16;
        Telerik.Reporting.TextBox textBox17;
        Telerik.Reporting.TextBox textBox18;
        Telerik.Reporting.TextBox textBox19;
        Telerik.Reporting.TextBox textBox20;
        Telerik.Reporting.TextBox textBox21;
        Telerik.Reporting.TextBox textBox22;
        Telerik.Reporting.TextBox textBox23;
        Telerik.Reporting.TextBox textBox24;
        Telerik.Reporting.TextBox textBox25;
        Telerik.Reporting.TextBox textBox26;
        Telerik.Reporting.TextBox textBox27;
        Telerik.Reporting.TextBox textBox28;

        /// <summary>
        /// Any code added here runs after InitializeComponent, so it can rely on the designer-built
        /// layout being in place.
        /// </summary>
        public RuleStatisticsLayout()
        {
            // Required for telerik Reporting designer support
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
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
    }
}
