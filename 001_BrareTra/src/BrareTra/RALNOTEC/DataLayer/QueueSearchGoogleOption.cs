namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Used to limit a queue search by its Google Cloud Print registration state.
    /// </summary>
    public enum QueueSearchGoogleOption
    {
        /// <summary>
        /// Returns every queue, registered or not.
        /// </summary>
        All,
        /// <summary>
        /// Returns only queues registered with Google Cloud Print.
        /// </summary>
        RegisteredOnly,
        /// <summary>
        /// Returns only queues not registered with Google Cloud Print.
        /// </summary>
        UnRegisteredOnly
    }
}
