namespace BrareTra.RALNOTEC.WebResources.IDMIntegration
{
    /// <summary>
    /// Messages of the IDM registration form's validation (EnableIntegrationViewModel's attributes).
    /// </summary>
    public class IntegrationEnable
    {
        internal IntegrationEnable() { }

        public static string ValidIDMUserName { get { return "The IDM user name is required."; } }
        public static string ValidIDMPassword { get { return "The IDM password is required."; } }
        public static string ValidIDMActivationKey { get { return "The IDM site activation key is required."; } }
    }
}
