/*
 * Maps the inline edit form of a user import to and from the UserImporter domain object.
 * MapToDomain rebuilds either the profile or the alert importer collection from the posted view
 * model. It then copies only the mapping option and selected columns, so the domain keeps its
 * grouping and delimiter. MapToModel does not read the domain's importer collections. Instead it
 * asks the injected profile service for an empty identifier and fills the form's set fields from
 * that, not from the stored sets.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class EditImportInlineMapper : BrareTra.RALNOTEC.Common.BaseAbstractDomainModelMapper<EditImportViewModel, BrareTra.RALNOTEC.UserImportExport.UserImporter>
    {
        /// <summary>
        /// Used only by MapToModel, to obtain the empty identifier that seeds the set fields.
        /// </summary>
        private BrareTra.RALNOTEC.DataLayer.IUserProfileService userProfileService;
        
        public EditImportInlineMapper(BrareTra.RALNOTEC.DataLayer.IUserProfileService userProfileService)
        {
            this.userProfileService = userProfileService;
        }
        
        public override void MapToDomain(BrareTra.RALNOTEC.UserImportExport.UserImporter existingDomain, EditImportViewModel model)
        {
            if (((existingDomain != null) 
                        && (model != null)))
            {
                if (((model.UserImporterType != null) 
                            && (model.UserImporterType.SelectedUserImporterType == BrareTra.RALNOTEC.UserImportExport.PAUserImporterTypes.Profile)))
                {
                    existingDomain.ProfileImporterModel.Clear();
                    foreach (var m in ((UpdateUserImporterViewModel)(model.UserImporterType)))
                    {
                        existingDomain.ProfileImporterModel.Add(m);
                    }
                    // This check runs after the entries were added, so in Simple visibility
                    // ClearWithDefaultValues acts on the freshly rebuilt collection.
                    if ((model.UserImporterType.SelectedUserImportVisibility == BrareTra.RALNOTEC.UserImportExport.PAImportVisibility.Simple))
                    {
                        existingDomain.ProfileImporterModel.ClearWithDefaultValues();
                    }
                }
                else
                {
                    existingDomain.TransAlertImporterModel.Clear();
                    foreach (var m in ((UpdateAlertImporterViewModel)(model.AlertImporterModel)))
                    {
                        existingDomain.TransAlertImporterModel.Add(m);
                    }
                }
                // GroupingOption and SelectedDelimiter are not copied here, unlike in
                // EditImportMapper.
                existingDomain.MappingOption = model.MappingOption;
                existingDomain.SelectedColumnsToImport = model.SelectedColumnsToImport;
            }
        }
        
        public override void MapToModel(EditImportViewModel existingModel, BrareTra.RALNOTEC.UserImportExport.UserImporter domainModel)
        {
            if (((domainModel != null) 
                        && (existingModel != null)))
            {
                if (domainModel.HasProfileImportType)
                {
                    var idSet = this.userProfileService.GetEmptyIdentifier();
                    // One list of sets feeds the ids, items and names below, so the three fields
                    // stay consistent. It is built from a FullIdentifier of the empty identifier
                    // and the UserProfile set type.
                    var sets = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedProfilesFullIdentifier(new BrareTra.RALNOTEC.IDUtility.FullIdentifier(idSet, BrareTra.RALNOTEC.Models.PASetTypes.UserProfile));
                    // UserImporterType must already be non-null on the passed model, since it is
                    // dereferenced without a check.
                    existingModel.UserImporterType.SelectedUserSetIds = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedProfilesSetIds(sets);
                    existingModel.UserImporterType.SetItems = sets;
                    existingModel.UserImporterType.NameSet = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedProfilesNames(sets);
                    existingModel.UserImporterType.USet = idSet;
                    existingModel.UserImporterType.SelectedUserImporterType = BrareTra.RALNOTEC.UserImportExport.PAUserImporterTypes.Profile;
                }
                else
                {
                    var idSet = this.userProfileService.GetEmptyIdentifier();
                    // This is the same derivation as the profile branch but with the Transaction
                    // set type, and AlertImporterModel must be non-null.
                    var sets = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedProfilesFullIdentifier(new BrareTra.RALNOTEC.IDUtility.FullIdentifier(idSet, BrareTra.RALNOTEC.Models.PASetTypes.Transaction));
                    existingModel.AlertImporterModel.SelectedAlertSetIds = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedAlertSetIds(sets);
                    existingModel.AlertImporterModel.SetItems = sets;
                    existingModel.AlertImporterModel.AlertsName = BrareTra.RALNOTEC.Models.PAUserSetsModel.GetCSVDelimitedProfilesNames(sets);
                    existingModel.AlertImporterModel.AlertsSet = idSet;
                }
                existingModel.MappingOption = domainModel.MappingOption;
                existingModel.SelectedColumnsToImport = domainModel.SelectedColumnsToImport;
            }
        }
    }
}
