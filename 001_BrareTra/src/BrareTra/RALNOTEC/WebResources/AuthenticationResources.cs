/*
 * Provides fixed English texts for the login page as read-only static properties.
 */
namespace BrareTra.RALNOTEC.WebResources
{
    /// <summary>
    /// Texts of the login page.
    /// </summary>
    public static class AuthenticationResources
    {
        /// <summary>
        /// The instructions, label and placeholder all allow either a user name or a PIN.
        /// </summary>
        public static string LoginInstructions => "Sign in with your user name or PIN and your password.";
        public static string LoginNameOrPIN => "User name or PIN";
        public static string LoginNamePlaceholder => "User name or PIN";
        public static string LoginPINLoginLink => "Sign in with a PIN";
        public static string LoginPassword => "Password";
        public static string LoginPasswordPlaceholder => "Password";
    }
}
