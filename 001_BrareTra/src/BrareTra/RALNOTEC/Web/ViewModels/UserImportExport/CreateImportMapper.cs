/*
 * Copies a user import's settings between the create-import view model and the UserImporter domain
 * object, in both directions. MapToModel carries only the four shared settings back to the form.
 * MapToDomain first rebuilds one of the domain's two importer collections, chosen by the selected
 * importer type, and then copies those same four settings.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class CreateImportMapper : BrareTra.RALNOTEC.Common.BaseModelMapper<CreateImportViewModel, BrareTra.RALNOTEC.UserImportExport.UserImporter>
    {
        public override void MapToModel(CreateImportViewModel existingModel, BrareTra.RALNOTEC.UserImportExport.UserImporter domainModel)
        {
            if (((domainModel != null) && (existingModel != null)))
            {
                existingModel.GroupingOption = domainModel.GroupingOption;
                existingModel.SelectedDelimiter = domainModel.SelectedDelimiter;
                existingModel.MappingOption = domainModel.MappingOption;
                existingModel.SelectedColumnsToImport = domainModel.SelectedColumnsToImport;
            }
        }
        
        public override void MapToDomain(BrareTra.RALNOTEC.UserImportExport.UserImporter existingDomain, CreateImportViewModel model)
        {
            if (((existingDomain != null) && (model != null)))
            {
                // Only a present importer type set to Profile takes the profile path; a null type
                // or any other value falls through to the alert collection.
                if (((model.UserImporterType != null) 
                            && (model.UserImporterType.SelectedUserImporterType == BrareTra.RALNOTEC.UserImportExport.PAUserImporterTypes.Profile)))
                {
                    // Clearing first means the collection holds only the entries enumerated from
                    // the posted model, not leftovers from an earlier mapping.
                    existingDomain.ProfileImporterModel.Clear();
                    // The explicit cast throws at run time if the importer type is not a
                    // BaseUserImporterViewModel.
                    foreach (var m in ((BaseUserImporterViewModel)(model.UserImporterType)))
                    {
                        existingDomain.ProfileImporterModel.Add(m);
                    }
                }
                else
                {
                    existingDomain.TransAlertImporterModel.Clear();
                    foreach (var m in ((BaseAlertViewModel)(model.AlertImporterModel)))
                    {
                        existingDomain.TransAlertImporterModel.Add(m);
                    }
                }
                existingDomain.GroupingOption = model.GroupingOption;
                existingDomain.SelectedDelimiter = model.SelectedDelimiter;
                existingDomain.MappingOption = model.MappingOption;
                existingDomain.SelectedColumnsToImport = model.SelectedColumnsToImport;
            }
        }
    }
}
