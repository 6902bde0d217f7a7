using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.Importers;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.UserImportExport;

    /// <summary>
    /// Converts between the ZalnoBex import settings screen and its user importer job.
    /// </summary>
    public class ZalnoBexImporterMapper : BaseUserImporterMapper<ZalnoBexImporterViewModel, ZalnoBexUserImporter>
    {
        public override void MapToDomain(ZalnoBexUserImporter existingDomain, ZalnoBexImporterViewModel model)
        {
        }

        public override void MapToModel(ZalnoBexImporterViewModel existingModel, ZalnoBexUserImporter domainModel)
        {
        }
    }
}
