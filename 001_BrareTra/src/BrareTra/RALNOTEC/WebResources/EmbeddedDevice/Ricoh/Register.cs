namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Ricoh
{
    /// <summary>
    /// Messages of the Ricoh device forms (the validation attributes of its view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string ClientServicesUrlRequired { get { return "The client services URL is required."; } }
    }
}
