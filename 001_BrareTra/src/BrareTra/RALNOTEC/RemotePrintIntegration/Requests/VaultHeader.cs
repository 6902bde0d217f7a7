using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// Header carrying the device's region and sub-region.
    /// </summary>
    public class VaultHeader : BaseHeader
    {
        /// <summary>
        /// {Can be null} The name of the geographic region this device is in
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// {Can be null} The name of the sub-region this device is in
        /// </summary>
        public string SubRegion { get; set; }

        /// <summary>
        /// Default settings are used, so a null Region or SubRegion is written as JSON null rather
        /// than omitted.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
