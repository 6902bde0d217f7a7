namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera
{
    /// <summary>
    /// Messages of the Kyocera device forms (the validation attributes of its view models).
    /// </summary>
    public class Configure
    {
        internal Configure() { }

        public static string ClientServicesUrlRequired { get { return "The client services URL is required."; } }
    }
}
