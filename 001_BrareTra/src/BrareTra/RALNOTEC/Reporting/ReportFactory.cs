namespace BrareTra.RALNOTEC.Reporting
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// Encapsulates functionality for generating specific <see cref="ReportParameter"/>-derived objects.
    /// </summary>
    public abstract class ReportFactory
    {
        #region Conversion methods
        /// <summary>
        /// Produces a specific <see cref="ReportParameter"/> implementation from the source <see cref="ReportParameter"/> object.
        /// </summary>
        /// <param name="source">The source <see cref="ReportParameter"/> object to convert.</param>
        /// <returns></returns>
        public static object ToDerived(ReportParameter source) { return null; }

        /// <summary>
        /// Produces a specific <see cref="ReportParameter"/> implementation of the provided type from the source <see cref="ReportParameter"/> object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source <see cref="ReportParameter"/> object to convert.</param>
        /// <returns></returns>
        public static T ToDerived<T>(ReportParameter source)
            where T : ReportParameter
        {
            return null;
        }
        #endregion
    }
}
