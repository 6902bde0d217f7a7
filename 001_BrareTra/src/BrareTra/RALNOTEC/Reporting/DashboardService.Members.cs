using System;
using System.Resources;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// A failure of DashboardService reading or writing the Dashboard table or its templates.
    /// </summary>
    public class DashboardException : Exception
    {
        public DashboardException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }

    /// <summary>
    /// The dashboard's component templates (Reporting/ReportResources.resx): each entry's name is a
    /// template schema and its value the template's markup.
    /// </summary>
    internal static class ReportResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("BrareTra.RALNOTEC.Reporting.ReportResources", typeof(ReportResources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The schema of the graph template the default dashboard's components use.
        /// </summary>
        internal static string graphTemplateResourceName
        {
            get { return "graphTemplate"; }
        }
    }

    public partial class ReportTemplate
    {
        /// <summary>
        /// The dashboard template's schema (its resource name in ReportResources).
        /// </summary>
        public string Schema { get; set; }

        /// <summary>
        /// The dashboard template's markup.
        /// </summary>
        public string Markup { get; set; }
    }
}
