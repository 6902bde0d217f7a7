using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Form state shared by user exporter kinds. Each subclass fixes its exporter type and the
    /// destinations it offers.
    /// </summary>
    public abstract class BaseUserExporterViewModel
    {
        public BaseUserExporterViewModel()
        {
        }

        public abstract PAUserExporterTypes ExporterType { get; }
        /// <summary>
        /// Lists the destination types this exporter can choose from.
        /// </summary>
        public abstract List<PAExportDestinationType> ValidDestinationTypes { get; }

        public PAExportDestinationType DestinationType { get; set; }
        public BaseExportDestinationViewModel DestinationViewModel { get; set; }
    }
}
