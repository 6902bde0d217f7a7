namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the IDM integration settings' validation (IntegrationSettingsViewModel's attributes).
    /// </summary>
    public class IDMIntegrationSettings
    {
        internal IDMIntegrationSettings() { }

        public static string InvalidUploadFrequency { get { return "The upload frequency is between 60 and 2880 minutes."; } }
    }
}
