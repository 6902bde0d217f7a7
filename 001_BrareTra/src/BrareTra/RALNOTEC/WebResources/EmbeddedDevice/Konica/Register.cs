namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica
{
    /// <summary>
    /// Messages of the Konica Minolta device forms (the validation attributes of its view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string KonicaServerIPOrHostRequired { get { return "The Konica server's IP address or host name is required."; } }
    }
}
