using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Adds to a validation result the number of devices sent in an upload.
    /// </summary>
    public class UploadDeviceResult:ValidateResult
    {
        /// <summary>
        /// Gets or sets the total uploaded.
        /// </summary>
        /// <value>
        /// The total uploaded.
        /// </value>
        public int TotalUploaded { get; set; }
    }
}
