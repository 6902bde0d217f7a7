using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Form state shared by importer kinds. Subclasses fix the import type and which source types
    /// are allowed.
    /// </summary>
    public abstract class BaseUserImporterViewModel
    {
        public abstract PAUserImporterTypes ImportType { get; }
        public abstract List<PAImportSourceType> ValidSourceTypes { get; }
        public PAImportSourceType SourceType { get; set; }
        public BaseImportSourceViewModel SourceViewModel { get; set; }

        // The source settings pages (ZalnoBexSourceSettings, ...Edit): the source kind by its number
        // and the importer's task; UID, of a source editor no page here opens, stays empty.
        public int ImportSourceTypeId => (int)SourceType;
        public int TaskID { get; set; }
        public string UID { get; set; }
    }
}
