/*
 * Copies an import's shared settings between the edit form and the importer domain object, and in
 * the full mapper its type-specific settings as well. EditImportInlineMapper moves only the name
 * and the four flags. EditImportMapper runs that first, then passes the type-specific part to the
 * mapper ImporterFactory returns for the importer's type. On load, the domain's ImportType decides
 * which importer view model is created and filled. On save, the type is read from the view model
 * already attached to the form.
 */
using BrareTra.RALNOTEC.Resources;
using BrareTra.RALNOTEC.ViewModels.CustomField;
using Ninject;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.Enumerations;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Permissions;
using BrareTra.RALNOTEC.Models;
using BrareTra.SELVIVO.EntityFramework;
using BrareTra.RALNOTEC.Infrastructure;
using BrareTra.RALNOTEC.CustomFieldImportExport.FieldFinders;
using BrareTra.RALNOTEC.CustomFieldImportExport.Validation;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.CustomFieldImportExport.SimpleTableDbFieldFinders;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using System.Net.Sockets;
using BrareTra.RALNOTEC.CustomFieldImportExport.AccountingFieldFinders;
using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
using System.ComponentModel.DataAnnotations;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class EditImportInlineMapper : BaseAbstractDomainModelMapper<EditImportViewModel, BaseCustomFieldImporter>
    {
        /// <summary>
        /// Only the name and the four flags are written; the domain's Id is left unchanged.
        /// </summary>
        public override void MapToDomain(BaseCustomFieldImporter existingDomain, EditImportViewModel model)
        {
            existingDomain.Name = model.Name;
            existingDomain.SendEmailNotification = model.SendEmailNotification;
            existingDomain.SetMissingInactive = model.SetMissingInactive;
            existingDomain.ConfirmationRequired = model.ConfirmationRequired;
            existingDomain.OverrideExisting = model.OverrideExisting;
            // IsSchedulable is fixed by this version's importer (always true).
        }

        public override void MapToModel(EditImportViewModel existingModel, BaseCustomFieldImporter domainModel)
        {
            // ImportId and IsSchedulable go only from domain to form, since MapToDomain reads
            // neither of them.
            existingModel.ImportId = domainModel.Id;
            existingModel.Name = domainModel.Name;
            existingModel.SendEmailNotification = domainModel.SendEmailNotification;
            existingModel.SetMissingInactive = domainModel.SetMissingInactive;
            existingModel.ConfirmationRequired = domainModel.ConfirmationRequired;
            existingModel.OverrideExisting = domainModel.OverrideExisting;
            existingModel.IsSchedulable = domainModel.IsSchedulable;
        }
    }

    public class EditImportMapper : EditImportInlineMapper
    {
        /// <summary>
        /// ImporterViewModel must be set before this runs, because ImporterType reads it. The
        /// dynamic casts make the runtime pick the mapper's MapToDomain overload from the actual
        /// importer and view model types. If they don't match, the call fails at runtime with a
        /// binder exception, not at compile time.
        /// </summary>
        public override void MapToDomain(BaseCustomFieldImporter existingDomain, EditImportViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            // The importer's type is its class here (ChangeImporterConfig changes it through
            // UpdateImportImporter); the type's mapper puts the importer's own settings on the
            // same importer the flags were just copied to.
            ImporterFactory.GetMapper(model.ImporterType).MapToDomain((dynamic)existingDomain, (dynamic)model.ImporterViewModel);
        }

        public override void MapToModel(EditImportViewModel existingModel, BaseCustomFieldImporter domainModel)
        {
            // The shared fields are filled first. ImporterViewModel is then reassigned to whatever
            // CreateViewModel returns, so any view model already on the form is replaced.
            base.MapToModel(existingModel, domainModel);

            // The importer's type gives its view model, filled by the type's mapper.
            existingModel.ImporterViewModel = ImporterFactory.CreateViewModel(domainModel.ImportType);
            ImporterFactory.GetMapper(domainModel.ImportType).MapToModel((dynamic)existingModel.ImporterViewModel, (dynamic)domainModel);
        }
    }

    public class EditImportViewModel
    {
        public EditImportViewModel()
        {
        }

        /// <summary>
        /// Not stored: the value follows the attached importer view model, and reading it while
        /// ImporterViewModel is null throws.
        /// </summary>
        public PACustomFieldImporterType ImporterType
        {
            get
            {
                return ImporterViewModel.ImporterType;
            }
        }

        public BaseCustomFieldImporterViewModel ImporterViewModel { get; set; }

        public int ImportId { get; set; }

        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.CustomFieldImportExport.EditImport), ErrorMessageResourceName = "NameMissingError")]
        public string Name { get; set; }

        public bool OverrideExisting { get; set; }

        public bool SendEmailNotification { get; set; }

        public bool SetMissingInactive { get; set; }

        public bool ConfirmationRequired { get; set; }

        public bool IsSchedulable { get; set; }
    }
}
