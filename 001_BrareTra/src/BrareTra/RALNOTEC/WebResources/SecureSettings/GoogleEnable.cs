namespace BrareTra.RALNOTEC.WebResources.SecureSettings
{
    /// <summary>
    /// Messages of the Google sign-in form of the secure settings (GoogleEnableViewModel).
    /// </summary>
    public class GoogleEnable
    {
        internal GoogleEnable() { }

        public static string GoogleAuthCodeError { get { return "Enter the authorization code Google showed."; } }
    }
}
