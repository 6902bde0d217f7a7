using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This Class contains Information about the Installed Registration App
    /// </summary>
    public class LexmarkRegResult : ValidateResult
    {
        /// <summary>
        /// Gets or sets the Name of the Registration App
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Version of the Registration App
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the Installation Path of the Registration App
        /// </summary>
        public string Path { get; set; }
    }
}
