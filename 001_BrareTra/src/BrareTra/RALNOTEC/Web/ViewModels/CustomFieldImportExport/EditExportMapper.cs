/*
 * Extends the inline mapper so that an edit also covers each exporter type's own settings. Both
 * directions run the shared base mapping first. They then get a type-specific mapper from
 * ExporterFactory by export type and pass it dynamic-typed objects, so the matching overload is
 * bound at runtime from the objects' actual types.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.CustomFieldImportExport.DTO;
using BrareTra.RALNOTEC.Framework;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class EditExportMapper : EditExportInlineMapper
    {
        public override void MapToDomain(BaseCustomFieldExporter existingDomain, EditExportViewModel model)
        {
            // This type check runs before the base mapping, so a mismatch throws before any field
            // is written.
            if (model.ExporterType != existingDomain.ExportType) throw new InvalidOperationException("Exporter types do not match");
            // Both arguments are typed dynamic so the mapper call below is resolved against the
            // concrete view model and exporter types.
            dynamic viewModel = model.ExporterViewModel;
            dynamic ourDomain = existingDomain;
            base.MapToDomain(existingDomain, model);
            var mapper = ExporterFactory.GetMapper(model.ExporterType);
            mapper.MapToDomain(ourDomain, viewModel);
        }

        public override void MapToModel(EditExportViewModel existingModel, BaseCustomFieldExporter domainModel)
        {
            dynamic ourDomain = domainModel;
            base.MapToModel(existingModel, domainModel);
            //Create the view models
            dynamic mappingModel = ExporterFactory.CreateViewModel(domainModel.ExportType);
            var mapper = ExporterFactory.GetMapper(domainModel.ExportType);
            mapper.MapToModel(mappingModel, ourDomain);
            // ExporterType on the form reads through this property, so it only has a value after
            // this assignment.
            existingModel.ExporterViewModel = mappingModel;
        }
    }
}
