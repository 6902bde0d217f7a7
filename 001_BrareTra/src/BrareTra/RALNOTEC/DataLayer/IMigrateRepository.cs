/*
 * Translates an oldId into its mapped int id, with one lookup per kind of record, from companies,
 * custom fields and devices through rules, users and user profiles.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IMigrateRepository
    {
        int GetMappedCompanyId(int oldId);
        int GetMappedCustomFieldId(int oldId);
        int GetMappedCustomFieldValueId(int oldId);
        int GetMappedDeviceId(int oldId);
        int GetMappedGroupId(int oldId);
        int GetMappedPaperSizeId(int oldId);
        int GetMappedPrintProfileId(int oldId);
        int GetMappedRuleId(int oldId);
        int GetMappedSecurityProfileId(int oldId);
        int GetMappedUserId(int oldId);
        int GetMappedUserProfileId(int oldId);
    }
}
