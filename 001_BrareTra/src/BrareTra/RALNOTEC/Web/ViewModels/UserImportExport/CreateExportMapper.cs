/*
 * Copies an exporter's name and type between the create form and the domain exporter, then passes
 * the type-specific settings to the mapper the factory picks for that type. The casts and the
 * mapper come back as dynamic, so the derived overload is bound at run time.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Validation;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class CreateExportMapper : BaseModelMapper<CreateExportViewModel, BaseUserExporter>
    {
        public override void MapToModel(CreateExportViewModel existingModel, BaseUserExporter domainModel)
        {
            existingModel.ViewModelName = domainModel.Name;
            existingModel.ViewModelExporterType = domainModel.ExporterType;
            // A new nested view model of the matching class replaces any earlier one before the
            // type mapper fills it.
            existingModel.ViewModelExporterViewModel =
                UserExportFactory.CreateViewModel(domainModel.ExporterType);
            UserExportFactory.GetMapper(domainModel.ExporterType).MapToModel(
                UserExportFactory.ToDerived(domainModel.ExporterType, existingModel.ViewModelExporterViewModel),
                UserExportFactory.ToDerived(domainModel.ExporterType, domainModel));
        }

        public override void MapToDomain(BaseUserExporter existingDomain, CreateExportViewModel model)
        {
            existingDomain.Name = model.ViewModelName;
            existingDomain.ExporterType = model.ViewModelExporterType;
            // The type is taken from the form, so existingDomain must already be that type's
            // exporter class or the cast throws.
            UserExportFactory.GetMapper(model.ViewModelExporterType).MapToDomain(
                UserExportFactory.ToDerived(model.ViewModelExporterType, existingDomain),
                UserExportFactory.ToDerived(model.ViewModelExporterType, model.ViewModelExporterViewModel));
        }
    }
}
