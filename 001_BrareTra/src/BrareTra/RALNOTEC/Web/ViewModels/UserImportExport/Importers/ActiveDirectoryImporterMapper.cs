/*
 * Copies Active Directory importer settings between its view model and the domain importer, on top
 * of the shared importer fields the base mapper handles.
 */
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.Importers
{
    public class ActiveDirectoryImporterMapper : BaseUserImporterMapper<ActiveDirectoryImporterViewModel,
        BrareTra.RALNOTEC.UserImportExport.ActiveDirectoryUserImporter>
    {
        public override void MapToDomain(ActiveDirectoryUserImporter existingDomain, ActiveDirectoryImporterViewModel model)
        {
            // The base mapping runs first, so the fields set after it win if the base also sets
            // any of them.
            base.MapToDomain(existingDomain, model);
            existingDomain.ValidSettings = model.ValidSettings;
            existingDomain.Domain = model.ViewModelDomain;
            existingDomain.LdapFilter = model.ViewModelLDAPFilter;
            existingDomain.SourceFilterType = model.ViewModelSourceFilterType;
            existingDomain.CanImport = model.ViewModelCanImport;
            existingDomain.CanExport = model.ViewModelCanExport;
        }

        public override void MapToModel(ActiveDirectoryImporterViewModel existingModel, ActiveDirectoryUserImporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.ValidSettings = domainModel.ValidSettings;
            existingModel.ViewModelDomain = domainModel.Domain;
            existingModel.ViewModelLDAPFilter = domainModel.LdapFilter;
            existingModel.ViewModelSourceFilterType = domainModel.SourceFilterType;
            existingModel.ViewModelCanImport = domainModel.CanImport;
            existingModel.ViewModelCanExport = domainModel.CanExport;
            // The importer type is copied only toward the view model; MapToDomain does not write
            // it back.
            existingModel.ViewModelImporterType = domainModel.ImporterType;
        }
    }
}
