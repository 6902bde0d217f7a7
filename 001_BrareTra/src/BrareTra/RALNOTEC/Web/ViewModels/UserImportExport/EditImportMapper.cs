/*
 * Maps the full edit form of a user import to and from the UserImporter domain object. MapToModel
 * copies the four shared settings. Then, depending on HasProfileImportType, it fills either the
 * profile fields of UserImporterType or the alert fields of AlertImporterModel from the matching
 * domain importer. MapToDomain works the other way. It rebuilds one domain importer collection
 * from the posted form, optionally resets it for Simple visibility, records which template screen
 * the form belongs to, and then copies the four shared settings.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class EditImportMapper : BrareTra.RALNOTEC.Common.BaseModelMapper<EditImportViewModel, BrareTra.RALNOTEC.UserImportExport.UserImporter>
    {
        private BrareTra.RALNOTEC.DataLayer.IUserProfileService userProfileService;
        
        public EditImportMapper(BrareTra.RALNOTEC.DataLayer.IUserProfileService userProfileService)
        {
            this.userProfileService = userProfileService;
        }
        
        public override void MapToModel(EditImportViewModel existingModel, BrareTra.RALNOTEC.UserImportExport.UserImporter domainModel)
        {
            if (((domainModel != null) && (existingModel != null)))
            {
                existingModel.GroupingOption = domainModel.GroupingOption;
                existingModel.SelectedDelimiter = domainModel.SelectedDelimiter;
                existingModel.MappingOption = domainModel.MappingOption;
                existingModel.SelectedColumnsToImport = domainModel.SelectedColumnsToImport;
                // Only one branch runs, so the view model part for the other importer type is left
                // as it was. The chosen part must be non-null because it is written without a
                // check.
                if (domainModel.HasProfileImportType)
                {
                    // The explicit cast to IPASet throws at run time if the profile importer's Set
                    // does not implement that interface.
                    existingModel.UserImporterType.USetName = ((BrareTra.RALNOTEC.Models.IPASet)(domainModel.ProfileImporterModel.Set)).Name;
                    existingModel.UserImporterType.SelectedUserImporterType = BrareTra.RALNOTEC.UserImportExport.PAUserImporterTypes.Profile;
                    // The following assignments copy each profile importer setting one to one onto
                    // the U-prefixed form fields, with no conversion.
                    existingModel.UserImporterType.UPINOptions = domainModel.ProfileImporterModel.PINOptions;
                    existingModel.UserImporterType.UIsICEnabled = domainModel.ProfileImporterModel.Enabled;
                    existingModel.UserImporterType.UPINLength = domainModel.ProfileImporterModel.PINLength;
                    existingModel.UserImporterType.UPassword = domainModel.ProfileImporterModel.Password;
                    existingModel.UserImporterType.URecordNumberIsMandatory = domainModel.ProfileImporterModel.RecordNumRequired;
                    existingModel.UserImporterType.UCardOptions = domainModel.ProfileImporterModel.CardOptions;
                    existingModel.UserImporterType.UColumnIndexOfPrimaryCard = domainModel.ProfileImporterModel.CardColumnIndex;
                    existingModel.UserImporterType.UColumnIndexOfSecondaryCard = domainModel.ProfileImporterModel.Card2ColumnIndex;
                    existingModel.UserImporterType.UReassignProfileOptions = domainModel.ProfileImporterModel.ReassignOption;
                    existingModel.UserImporterType.UAllowanceType = domainModel.ProfileImporterModel.AllowanceType;
                    existingModel.UserImporterType.UColumnIndexOfAllowance = domainModel.ProfileImporterModel.AllowanceColumnIndex;
                    existingModel.UserImporterType.USpending = domainModel.ProfileImporterModel.Spending;
                    existingModel.UserImporterType.UBalanceOption = domainModel.ProfileImporterModel.BalanceOptions;
                    existingModel.UserImporterType.UExternalBalanceColIndex = domainModel.ProfileImporterModel.ExternalBalanceColIndex;
                    existingModel.UserImporterType.UInhibitUser = domainModel.ProfileImporterModel.Inhibit;
                    existingModel.UserImporterType.UIsMembershipProvider = domainModel.ProfileImporterModel.MembershipAccount;
                    existingModel.UserImporterType.UIsWindows = domainModel.ProfileImporterModel.Windows;
                }
                else
                {
                    // As in the profile branch, the set's display name comes through a cast to
                    // IPASet, which throws if AlertsSet does not implement it.
                    existingModel.AlertImporterModel.AlertsName = ((BrareTra.RALNOTEC.Models.IPASet)(domainModel.TransAlertImporterModel.AlertsSet)).Name;
                    existingModel.AlertImporterModel.Grouping = domainModel.TransAlertImporterModel.GroupingOption;
                    // The grouping value is stored twice: once as the raw option on the alert
                    // model and once as a select list built from it for the form.
                    existingModel.SelectedGroupingOption = domainModel.TransAlertImporterModel.GroupingOption.ToSelectList(null, null);
                    existingModel.AlertImporterModel.GenericEmailMessageId = domainModel.TransAlertImporterModel.GenericEmailMessageId;
                    existingModel.AlertImporterModel.GenericSmsMessageId = domainModel.TransAlertImporterModel.GenericSmsMessageId;
                    existingModel.AlertImporterModel.GenericEmailSubject = domainModel.TransAlertImporterModel.GenericEmailSubject;
                }
            }
        }
        
        public override void MapToDomain(BrareTra.RALNOTEC.UserImportExport.UserImporter existingDomain, EditImportViewModel model)
        {
            if (((existingDomain != null) 
                        && (model != null)))
            {
                // A null importer type sends the edit to the alert branch, where UserImporterType
                // is only read when it is present.
                if (((model.UserImporterType != null) 
                            && (model.UserImporterType.SelectedUserImporterType == BrareTra.RALNOTEC.UserImportExport.PAUserImporterTypes.Profile)))
                {
                    // Clearing before adding keeps entries from an earlier mapping out of the
                    // rebuilt profile collection.
                    existingDomain.ProfileImporterModel.Clear();
                    foreach (var m in ((UpdateUserImporterViewModel)(model.UserImporterType)))
                    {
                        existingDomain.ProfileImporterModel.Add(m);
                    }
                    // The Simple check comes after the adds, so ClearWithDefaultValues acts on the
                    // collection just rebuilt from the form.
                    if ((model.UserImporterType.SelectedUserImportVisibility == BrareTra.RALNOTEC.UserImportExport.PAImportVisibility.Simple))
                    {
                        existingDomain.ProfileImporterModel.ClearWithDefaultValues();
                    }
                    // Mapping to the domain also writes back to the view model. Any code that
                    // reads this model after the call sees the profile import screen name in
                    // TemplateScreen.
                    model.UserImporterType.TemplateScreen = BrareTra.RALNOTEC.UserImportExport.PAUserImporterConstants.UImportScreenName;
                }
                else
                {
                    existingDomain.TransAlertImporterModel.Clear();
                    foreach (var m in ((UpdateAlertImporterViewModel)(model.AlertImporterModel)))
                    {
                        existingDomain.TransAlertImporterModel.Add(m);
                    }
                    // In the alert branch UserImporterType may be null, so both the Simple reset
                    // and the screen name depend on its presence; with a null type neither
                    // happens.
                    if (((model.UserImporterType != null) 
                                && (model.UserImporterType.SelectedUserImportVisibility == BrareTra.RALNOTEC.UserImportExport.PAImportVisibility.Simple)))
                    {
                        existingDomain.TransAlertImporterModel.ClearWithDefaultValues();
                    }
                    if ((model.UserImporterType != null))
                    {
                        model.UserImporterType.TemplateScreen = BrareTra.RALNOTEC.UserImportExport.PAUserImporterConstants.AImportScreenName;
                    }
                }
                // All four shared settings are copied whichever branch ran, unlike the inline edit
                // mapper, which copies only the last two.
                existingDomain.GroupingOption = model.GroupingOption;
                existingDomain.SelectedDelimiter = model.SelectedDelimiter;
                existingDomain.MappingOption = model.MappingOption;
                existingDomain.SelectedColumnsToImport = model.SelectedColumnsToImport;
            }
        }
    }
}
