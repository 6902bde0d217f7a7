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

        // The destination forms' fields (ZalnoBexDestinationSettings): the exporter's task, the
        // address the form posts to and the exporter's settings. Previews, read-only exports and
        // excluded fields have no data in this program: their plain empty values.
        public int Id { get; set; }
        public string PostUrl { get; set; }
        public string NextPage { get; set; }
        public int PreviewAllDataLimit { get; set; }
        public int PreviewSelectedDataLimit { get; set; }
        public string ExcludedCsvFields { get; set; }
        public bool ReadOnlyMode { get; set; }
        public bool ShowPreviewSelectedIsAvailable { get; set; }
        public int PreviewedRecords { get; set; }
        public UserExporterFormViewModel Exporter { get; set; }
    }
}
