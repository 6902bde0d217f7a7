using System.Resources;

namespace BrareTra.RALNOTEC.WebResources.Models
{
    /// <summary>
    /// The report parameter editors' resources by the path their mappers name them (Views.Report.Parameters):
    /// the report parameters' messages (WebResources/Report/Parameters).
    /// </summary>
    public static class Views
    {
        public static class Report
        {
            public static class Parameters
            {
                public static ResourceManager ResourceManager => WebResources.Report.Parameters.ResourceManager;
            }
        }
    }

    /// <summary>
    /// A number the parameter editors keep within a parameter's range.
    /// </summary>
    public static class ParameterNumberRange
    {
        /// <summary>
        /// The value, or the nearer end of min..max when outside it.
        /// </summary>
        public static double Clamp(this double value, double max, double min)
        {
            return value > max ? max : value < min ? min : value;
        }
    }
}
