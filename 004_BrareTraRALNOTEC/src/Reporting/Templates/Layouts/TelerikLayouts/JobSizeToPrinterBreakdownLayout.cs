#pragma warning disable 1591

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using BrareTra.RALNOTEC.Reporting.Infrastructure;
    using Telerik.Reporting;

    public class JobSizeToPrinterBreakdownLayout : AnalysisReportLayoutBase
    {
        private PageHeaderSection pageHeaderSection1;
        private PictureBox pictureBox1;
        private DetailSection detail;
        private PageFooterSection pageFooterSection1;
        private TextBox textBox1;
        private TextBox textBox2;
        /// <summary>
        /// In Telerik Reporting, a SqlDataSource supplies rows from a SQL query to the items bound
        /// to it.
        /// </summary>
        private SqlDataSource sqlDataSource1;
        private TextBox textBox3;
        private TextBox textBox4;
        /// <summary>
        /// Group header and footer sections frame each group of detail rows.
        /// </summary>
        private GroupHeaderSection groupHeaderSection1;
        private TextBox textBox5;
        private GroupFooterSection groupFooterSection1;
        private Table table1;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox9;
        private TextBox textBox10;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox16;
        private TextBox textBox17;
        /// <summary>
        /// The report footer section prints once, after all the data.
        /// </summary>
        private ReportFooterSection reportFooterSection1;
        private Table table2;
        private TextBox textBox18;
        private TextBox textBox19;
        private TextBox textBox20;
        private TextBox textBox21;
        private TextBox textBox22;
        private TextBox textBox23;
    }
}

#pragma warning restore 1591
