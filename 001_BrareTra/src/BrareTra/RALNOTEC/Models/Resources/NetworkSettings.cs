namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the network settings' validation (the network settings form's attributes).
    /// </summary>
    public class NetworkSettings
    {
        internal NetworkSettings() { }

        public static string InvalidTokenExpiry { get { return "A login token lasts 1 to 24 hours."; } }
        public static string InvalidPINLabelLength { get { return "The PIN label has at most 15 characters."; } }
        public static string InvalidPINPasswordLabelLength { get { return "The PIN password label has at most 15 characters."; } }
    }
}
