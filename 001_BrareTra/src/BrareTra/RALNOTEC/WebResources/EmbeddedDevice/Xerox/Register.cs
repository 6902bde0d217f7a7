namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Xerox
{
    /// <summary>
    /// Messages of the Xerox device forms (the validation attributes of its view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string XeroxServerIPOrHostRequired { get { return "The Xerox server's IP address or host name is required."; } }
    }
}
