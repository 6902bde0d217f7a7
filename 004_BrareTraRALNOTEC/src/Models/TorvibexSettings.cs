namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Settings settings.
    /// </summary>
    public class TorvibexSettings : SettingsBlob<TorvibexSettings>
    {
        /// <summary>
        /// Gets or sets a value indicating whether the integration is enabled
        /// </summary>
        /// <value><c>true</c> if integration is enabled; otherwise, <c>false</c>.</value>
        public bool IntegrationEnabled { get; set; }

        /// <summary>
        /// Gets or sets the filter to specify which printers we won't process into BrareTra
        /// </summary>
        /// <value>The filter to specify which printers we won't process into BrareTra.</value>
        public string Filter { get; set; }

        /// <summary>
        /// Specifies our client key so we know which cloud printers belong to us.
        /// </summary>
        /// <value>Our client key that specifies which cloud printers belong to us.</value>
        public string TorvibexKey { get; set; }

        /// <summary>
        /// The address of the Torvibex hub this server registered with (it is unregistered there).
        /// </summary>
        public string ServerUrl { get; set; }

    }


}
