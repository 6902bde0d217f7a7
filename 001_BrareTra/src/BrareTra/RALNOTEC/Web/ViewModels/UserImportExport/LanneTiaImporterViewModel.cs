/*
 * Describes the LanneTia user import settings screen: its constructor registers SQL database
 * connection details, and it reports SQL database as its only valid source and LanneTia as its
 * importer type.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class LanneTiaImporterViewModel : BaseUserImporterViewModel
    {
        public LanneTiaImporterViewModel() {
            this.AddConnectorDetails(PAImportSourceType.SqlDatabase, new SqlDatabaseSourceViewModel());
        }

        /// <summary>
        /// A new list is built on each read, so changing the returned list never affects later
        /// reads.
        /// </summary>
        public override List<PAImportSourceType> ValidSourceTypes =>  new List<PAImportSourceType>(new PAImportSourceType[] { PAImportSourceType.SqlDatabase });

        public override PAUserImporterTypes ImportType => PAUserImporterTypes.LanneTia;

    }
}
