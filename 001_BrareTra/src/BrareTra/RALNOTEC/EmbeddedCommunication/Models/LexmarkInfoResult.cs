using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This Class contains Information of the Device and Session
    /// </summary>
    public class LexmarkInfoResult : BrareTra.RALNOTEC.Models.ValidateResult
    {
        /// <summary>
        /// Gets or sets the Printer Serial Number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the  GraniteId of the Device
        /// </summary>
        public string GraniteId { get; set; }

        /// <summary>
        /// Gets or sets the Rip of the Device
        /// </summary>
        public string Rip { get; set; }

        /// <summary>
        /// Gets or sets the Engine of the Device
        /// </summary>
        public string Engine { get; set; }

        /// <summary>
        /// Gets or sets the Panel of the Device
        /// </summary>
        public string Panel { get; set; }

        /// <summary>
        /// Gets or sets the FamilyId od the Device
        /// </summary>
        public string FamilyId { get; set; }

        /// <summary>
        /// Gets or sets the LDDFamilyId
        /// </summary>
        public string LDDFamilyId { get; set; }

        /// <summary>
        /// Gets or sets the ModelType of the Device
        /// </summary>
        public string ModelType { get; set; }

        /// <summary>
        /// Gets or sets the ModelName of the Device
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the SeriesName of the Device
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// Gets or sets the PlatformLevel of the Device
        /// </summary>
        public PlatformLevel PlatformLevel { get; set; }

        /// <summary>
        /// Gets or sets the Session Cookie of the Device
        /// </summary>
        public SessionCookie SessionCookie { get; set; }

        /// <summary>
        /// Gets or sets the ESFVersion Version number
        /// </summary>
        public string ESFVersion { get; set; }

        /// <summary>
        /// The device's answer (a failed one is this result's error) and what it told of itself.
        /// </summary>
        public BrareTra.RALNOTEC.Models.InvokeResult InvokeResult
        {
            get { return _invokeResult; }
            set { _invokeResult = value; Merge(value); }
        }
        private BrareTra.RALNOTEC.Models.InvokeResult _invokeResult;

        public FLSInformation Identity { get; set; }

        /// <summary>
        /// How the lookup ended, the device's registration it found (the cloud's or the device's own),
        /// and the host the device was reached at.
        /// </summary>
        public LexmarkInfoResultCode ResultCode { get; set; }
        public LexmarkRegInfo RegistrationInfo { get; set; }
        public string MfpHostName { get; set; }
    }

    public enum LexmarkInfoResultCode
    {
        Success,
        NotFound,
        Failed
    }
}
