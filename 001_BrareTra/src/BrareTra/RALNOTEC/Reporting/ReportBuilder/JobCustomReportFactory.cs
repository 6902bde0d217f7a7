using System;
using Telerik.Reporting;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// Builds the specified Telerik Report object
    /// </summary>
    public abstract class JobCustomReportFactory
    {
       
        /// <summary>
        /// The layout is chosen by its name string, so the factory is called statically without an
        /// instance.
        /// </summary>
        public static Infrastructure.GenericReport CreateReportLayout(String reportLayoutName)
        {
            return null;
        }
    }


}
