namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Lexmark
{
    /// <summary>
    /// Messages of the Lexmark device forms (the validation attributes of its view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string ClientServicesUrlRequired { get { return "The client services URL is required."; } }
    }

    public class Configure
    {
        internal Configure() { }

        public static string ClientServicesUrlRequired { get { return "The client services URL is required."; } }
    }
}
