using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Reporting.Infrastructure;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// Factory class for generating layout based on the specified
    /// report layout name.
    /// </summary>
    public abstract class ReportLayoutFactory
    {
        /// <summary>
        /// Maps a layout name to a layout object.
        /// </summary>
        public static AnalysisReportLayoutBase CreateReportLayout(string reportLayoutName)
        {
            return null;
        }
    }
}
