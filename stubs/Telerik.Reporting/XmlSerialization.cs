// Stand-in for Telerik.Reporting.XmlSerialization (not served here): reads a report definition's XML
// (its root's Name and its ReportParameter elements with their Name and Value) into a Report.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer
    {
        public object Deserialize(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            var report = new Report { Name = (string)root.Attribute("Name") };
            foreach (var parameter in root.Descendants().Where(e => e.Name.LocalName == "ReportParameter"))
                report.ReportParameters.Add(new ReportParameter((string)parameter.Attribute("Name"), ReportParameterType.String, (string)parameter.Attribute("Value")));
            return report;
        }
    }
}
