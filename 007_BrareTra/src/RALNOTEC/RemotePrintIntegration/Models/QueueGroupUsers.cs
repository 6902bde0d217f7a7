namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Represents the QueueGroupUsers model from the RALNOTEC Remote Gateway.
    /// </summary>
    public class QueueGroupUsers
    {
        /// <summary>
        /// Gets or sets the queue identifier.
        /// </summary>
        /// <value>The queue identifier.</value>
        public int QueueId { get; set; }

        /// <summary>
        /// Gets or sets the group identifier.
        /// </summary>
        /// <value>The group identifier.</value>
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the emails.
        /// </summary>
        /// <value>The emails.</value>
        public string Emails { get; set; }
    }
}
