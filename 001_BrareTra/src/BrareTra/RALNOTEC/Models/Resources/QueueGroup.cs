namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the queue group's validation (the queue group forms' attributes).
    /// </summary>
    public class QueueGroup
    {
        internal QueueGroup() { }

        public static string ValidName { get { return "A group name is required."; } }
        public static string ValidNameLength { get { return "A group name has at most 50 characters."; } }
    }
}
