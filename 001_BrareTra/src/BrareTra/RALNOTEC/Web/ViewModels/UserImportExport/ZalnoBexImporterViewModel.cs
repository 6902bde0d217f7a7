using System.Collections.Generic;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Settings screen for ZalnoBex user imports, which offers no import source types.
    /// </summary>
    public class ZalnoBexImporterViewModel : BaseUserImporterViewModel
    {
        /// <summary>
        /// A new empty list is built on every read, so changes a caller makes to it are not kept.
        /// </summary>
        public override List<PAImportSourceType> ValidSourceTypes =>  new List<PAImportSourceType>(new PAImportSourceType[] { });

        public override PAUserImporterTypes ImportType => PAUserImporterTypes.ZalnoBex;

    }
}
