/*
 * Fixed English messages for security profile deletion and name validation, read through static
 * properties.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Messages of the data layer's services.
    /// </summary>
    internal static class __PAResources
    {
        public static string _SecurityProfile_CouldNotDelete => "The security profile has users and could not be deleted.";
        public static string _SecurityProfile_NameRequired => "Enter the security profile's name.";
        public static string _SecurityProfile_NameTaken => "Another security profile has this name.";
    }
}
