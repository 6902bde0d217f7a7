/*
 * Provides the user import form's validation messages as constant English texts: the PIN length of
 * 3 to 15 digits, the money and page balance ranges, and the grouping fields that must be filled
 * in. The numbers in these texts only describe the rules.
 */
namespace BrareTra.RALNOTEC.WebResources.UserImportExport
{
    /// <summary>
    /// Messages of the user import edit form (the validation attributes of EditImportViewModel).
    /// </summary>
    public class EditImport
    {
        internal EditImport() { }

        public static string PinLengthError { get { return "A PIN has 3 to 15 digits."; } }
        public static string BalanceCostRangeError { get { return "The balance lies between 0 and 99999.99."; } }
        public static string BalancePageRangeError { get { return "The page balance lies between 0 and 99999."; } }
        public static string GroupginAttributeNameError { get { return "The directory attribute that names the group is required."; } }
        public static string GroupingUserGroupsError { get { return "Select the groups the users are put in."; } }
    }
}
