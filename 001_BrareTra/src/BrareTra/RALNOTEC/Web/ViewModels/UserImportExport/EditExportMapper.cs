/*
 * Maps an existing exporter to the edit form and back, carrying the id along with name and type.
 * It hands the type-specific settings to the mapper the factory returns for the exporter type,
 * bound at run time through dynamic.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class EditExportMapper : BaseModelMapper<EditExportViewModel, BaseUserExporter>
    {
        public override void MapToModel(EditExportViewModel existingModel, BaseUserExporter domainModel)
        {
            existingModel.ViewModelId = domainModel.Id;
            existingModel.ViewModelName = domainModel.Name;
            existingModel.ViewModelExporterType = domainModel.ExporterType;
            // The nested view model is always rebuilt fresh for the domain's type, so an earlier
            // one is dropped.
            existingModel.ViewModelExporterViewModel =
                UserExportFactory.CreateViewModel(domainModel.ExporterType);
            UserExportFactory.GetMapper(domainModel.ExporterType).MapToModel(
                UserExportFactory.ToDerived(domainModel.ExporterType, existingModel.ViewModelExporterViewModel),
                UserExportFactory.ToDerived(domainModel.ExporterType, domainModel));
        }

        public override void MapToDomain(BaseUserExporter existingDomain, EditExportViewModel model)
        {
            // The id from the form is written onto the existing domain object, which is then cast
            // to the form's exporter type, so the two types must agree.
            existingDomain.Id = model.ViewModelId;
            existingDomain.Name = model.ViewModelName;
            existingDomain.ExporterType = model.ViewModelExporterType;
            UserExportFactory.GetMapper(model.ViewModelExporterType).MapToDomain(
                UserExportFactory.ToDerived(model.ViewModelExporterType, existingDomain),
                UserExportFactory.ToDerived(model.ViewModelExporterType, model.ViewModelExporterViewModel));
        }
    }
}
