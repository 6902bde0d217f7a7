namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the queue's validation (the queue edit form's attributes).
    /// </summary>
    public class Queue
    {
        internal Queue() { }

        public static string ValidFriendlyName { get { return "A queue name is required."; } }
        public static string ValidReaderIPAddress { get { return "The card reader address is not a valid IP address."; } }
        public static string ValidReaderIPPort { get { return "The card reader port is between 1 and 65535."; } }
    }
}
