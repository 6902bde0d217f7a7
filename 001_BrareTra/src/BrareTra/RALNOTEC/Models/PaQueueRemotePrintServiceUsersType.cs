namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Selects whether remote print creates one print job per user or a single job per group.
    /// </summary>
    public enum PaQueueRemotePrintServiceUsersType
    {
        /// <summary>
        /// A print job per user
        /// </summary>
        User,

        /// <summary>
        /// A single job per group
        /// </summary>
        Group,

        /// <summary>
        /// The users of a domain, an e-mail address, and any other entry the remote print service
        /// names (RemotePrintServiceUserViewModel.DisplayType).
        /// </summary>
        Domain,
        Email,
        Any,

        /// <summary>
        /// The users who may correct a remote print job's print settings (the one type the bulk
        /// edit of queues offers).
        /// </summary>
        [System.ComponentModel.Description("May correct the print settings")]
        AllowsCorrectPrintSettings
    }
}
