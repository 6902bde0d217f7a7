/*
 * Builds a landscape A4 report: the constructor runs InitializeComponent, which wires its SQL data
 * sources, header, table, bar graph and footer.
 */
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    public partial class ReportSummaryLayoutStandard_TEL : BrareTra.RALNOTEC.Reporting.Infrastructure.ckf
    {
        public ReportSummaryLayoutStandard_TEL()
        {
            // Without this call the report has no sections, data sources, style rules or page
            // settings.
            this.InitializeComponent();
        }
    }
}
