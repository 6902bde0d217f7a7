using System.Collections.Generic;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Settings form for ZalnoBex exporters; it only fixes the type and the allowed destinations.
    /// </summary>
    public class ZalnoBexUserExportViewModel : BaseUserExporterViewModel
    {
        public override PAUserExporterTypes ExporterType
        {
            get { return PAUserExporterTypes.ZalnoBex; }
        }

        /// <summary>
        /// A new list on each read, holding only the network folder destination, so callers changing
        /// it never affect later reads.
        /// </summary>
        public override List<PAExportDestinationType> ValidDestinationTypes
        {
            get
            {
                return new List<PAExportDestinationType>() { PAExportDestinationType.NetworkFolder };
            }
        }
    }
}
