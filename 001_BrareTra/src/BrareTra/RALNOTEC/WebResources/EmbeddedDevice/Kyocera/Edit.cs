namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera
{
    /// <summary>
    /// Messages of the Kyocera device's edit forms (the validation attributes of its view models).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string LogHostOrIPRequired { get { return "The log server's IP address or host name is required."; } }
    }
}
