/*
 * Copies the settings every export shares between the edit form model and a
 * BaseCustomFieldExporter, in both directions. It leaves type-specific settings alone. MapToDomain
 * first checks that the form belongs to this exporter. MapToModel writes the exporter's Id into
 * the form, which gives that check its value.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.CustomFieldImportExport.DTO;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class EditExportInlineMapper : BaseAbstractDomainModelMapper<EditExportViewModel, BaseCustomFieldExporter>
    {
        public override void MapToDomain(BaseCustomFieldExporter existingDomain, EditExportViewModel model)
        {
            // The ID check comes before any assignment, so on a mismatch nothing on the domain
            // object has been changed when the exception is thrown.
            if (existingDomain.Id != model.ExportId) throw new InvalidOperationException("Exporter ID does not match export Id");
            existingDomain.Name = model.Name;
            existingDomain.SendEmailNotification = model.SendEmailNotification;
            existingDomain.ConfirmationRequired = model.ConfirmationRequired;
            // IsSchedulable is fixed by this version's exporter (always true).
        }

        public override void MapToModel(EditExportViewModel existingModel, BaseCustomFieldExporter domainModel)
        {
            existingModel.Name = domainModel.Name;
            existingModel.SendEmailNotification = domainModel.SendEmailNotification;
            existingModel.ConfirmationRequired = domainModel.ConfirmationRequired;
            existingModel.IsSchedulable = domainModel.IsSchedulable;
            // The ExportId set here is the value MapToDomain later compares against the exporter's
            // Id.
            existingModel.ExportId = domainModel.Id;
        }
    }
}
