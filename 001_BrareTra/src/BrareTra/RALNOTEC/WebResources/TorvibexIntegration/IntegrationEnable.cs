namespace BrareTra.RALNOTEC.WebResources.TorvibexIntegration
{
    /// <summary>
    /// Messages of the Torvibex registration form's validation (EnableIntegrationViewModel's attributes).
    /// </summary>
    public class IntegrationEnable
    {
        internal IntegrationEnable() { }

        public static string RequiredActivationKey { get { return "The Torvibex activation key is required."; } }
        public static string RequiredDeviceFilter { get { return "The device filter is required."; } }
    }
}
