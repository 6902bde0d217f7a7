// The designer halves of the layouts whose designer files are in no part (see Infrastructure.LayoutDesigner).
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using BrareTra.RALNOTEC.Reporting.Infrastructure;

    public partial class BWPrintingBreakdownLayout
    {
        /// <summary>
        /// Each layout's InitializeComponent hands its own instance to LayoutDesigner.Create, so
        /// all layouts here are set up by that one shared call rather than by per-layout code.
        /// </summary>
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

    public partial class NumberReportDynamic
    {
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

    public partial class QuarterlyPrinterVolumeTrendLayout
    {
        private void InitializeComponent() => LayoutDesigner.Create(this);

        private void ConfigureComponent() { }
    }

    public partial class MonthlyUserVolumeTrendLayout
    {
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

    public partial class TopXUsersCostAndVolumeLayout
    {
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

    public partial class ColorPrintingBreakdownLayout
    {
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

    public partial class CoverPage
    {
        /// <summary>
        /// CoverPage goes through the same shared call as the report layouts above.
        /// </summary>
        private void InitializeComponent() => LayoutDesigner.Create(this);
    }

}
