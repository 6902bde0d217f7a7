/*
 * Defines a cover-page report layout on Telerik Reporting whose sections and items are held as
 * fields, with the constructor building the layout through InitializeComponent.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using Telerik.Reporting;

#pragma warning disable 1591

    public partial class CoverPage : global::BrareTra.RALNOTEC.Reporting.Infrastructure.AnalysisReportLayoutBase
    {
        /// <summary>
        /// Three section fields, a table of contents among them; the fields after them are one
        /// picture box, seven text boxes and three panels.
        /// </summary>
        private Telerik.Reporting.DetailSection detailSection;
        private Telerik.Reporting.TocSection tocSection;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection;
        private Telerik.Reporting.PictureBox pictureBox;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.Panel panel3;

        public CoverPage()
        {
            // Private fields start as null in C#, and this call is the constructor's only step.
            InitializeComponent();
        }

#pragma warning restore 1591
    }
}
