using System.Linq;
using System.Xml.Linq;

namespace BrareTra.Common.Extensions
{
    /// <summary>
    /// Reading canned report templates (XML report definitions).
    /// </summary>
    public static class ReportXmlExtensions
    {
        /// <summary>
        /// The report element of a template: the document's root, or the first element named
        /// Report below it when the root wraps the definition.
        /// </summary>
        public static XElement ToReportXE(this XDocument document)
        {
            var root = document.Root;
            if (root == null || root.Name.LocalName == "Report")
                return root;
            return root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Report") ?? root;
        }
    }
}
