namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice.HP
{
    /// <summary>
    /// Messages of the HP device forms (the validation attributes of its view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string HPServerIPOrHostRequired { get { return "The HP server's IP address or host name is required."; } }
        public static string HPCardVendorIdRequired { get { return "The card reader's vendor id is required."; } }
        public static string HPCardProductIdRequired { get { return "The card reader's product id is required."; } }
    }
}
