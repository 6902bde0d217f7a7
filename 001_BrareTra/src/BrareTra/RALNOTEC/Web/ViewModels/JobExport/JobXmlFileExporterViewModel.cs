/*
 * A view model for XML job exporters that adds no fields and reports the Xml exporter kind.
 */
using BrareTra.RALNOTEC.JobExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class JobXmlFileExporterViewModel : BaseJobExporterViewModel
    {
        public override PAJobExporterType ExporterType
        {
            get { return PAJobExporterType.Xml; }
        }
    }
}
