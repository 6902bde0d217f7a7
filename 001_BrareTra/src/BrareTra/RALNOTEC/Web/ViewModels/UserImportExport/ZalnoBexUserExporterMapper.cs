using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Binds the ZalnoBex exporter view model to its domain exporter so the factory can hand out a
    /// mapper for this type; it copies no fields.
    /// </summary>
    public class ZalnoBexUserExporterMapper : BaseUserExporterMapper<ZalnoBexUserExportViewModel, BrareTra.RALNOTEC.UserImportExport.ZalnoBexUserExporter>
    {
        /// <summary>
        /// Both directions leave their targets untouched.
        /// </summary>
        public override void MapToModel(ZalnoBexUserExportViewModel existingModel, BrareTra.RALNOTEC.UserImportExport.ZalnoBexUserExporter domainModel)
        {
        }

        public override void MapToDomain(BrareTra.RALNOTEC.UserImportExport.ZalnoBexUserExporter existingDomain, ZalnoBexUserExportViewModel model)
        {
        }
    }
}
