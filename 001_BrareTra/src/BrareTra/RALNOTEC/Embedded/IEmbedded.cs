namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// An interface for all embedded product (ex. Lexmark, Xerox, etc) assignments.
    /// Assignments are added to devices to apply configurations.
    /// </summary>
    public interface IEmbedded : RALNOTEC.Models.IModelValidate
    {
        /// <summary>
        /// The embedded ID.
        /// </summary>
        /// <value>
        /// The embedded ID.
        /// </value>
        int EmbeddedId { get; }

        /// <summary>
        /// Gets or sets the embedded name. Required, max char count is 255.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        EmbeddedConfiguration Configuration { get; }


    }
}
