using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This Class contains Information of the Device and Session
    /// </summary>
    public class RicohInfoResult : ValidateResult
    {
        /// <summary>
        /// Gets or sets the Printer Serial Number
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
