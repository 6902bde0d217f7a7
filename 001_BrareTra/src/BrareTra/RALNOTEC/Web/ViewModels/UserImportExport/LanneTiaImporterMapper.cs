using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.Importers;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.UserImportExport;

    /// <summary>
    /// Converts between the LanneTia import settings screen and its user importer job.
    /// </summary>
    public class LanneTiaImporterMapper : BaseUserImporterMapper<LanneTiaImporterViewModel, LanneTiaUserImporter>
    {
        public override void MapToDomain(LanneTiaUserImporter existingDomain, LanneTiaImporterViewModel model)
        {
        }

        public override void MapToModel(LanneTiaImporterViewModel existingModel, LanneTiaUserImporter domainModel)
        {
        }
    }
}
